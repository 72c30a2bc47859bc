using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The engine's state is static, as the real one's is: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from a scene it builds, with nothing saved.
public abstract class Scenes
{
    protected Scenes()
    {
        PlayerPrefs.DeleteAll();
    }

    // builds the scene as the start does and runs its first frame
    protected static string Open(string scene)
    {
        Host.Load(scene);
        return Host.Do("wait 0");
    }

    protected static T Find<T>() where T : Object
    {
        return Object.FindObjectOfType(typeof(T)) as T;
    }

    protected static Transform Named(string name)
    {
        return GameObject.Find(name).transform;
    }
}
