// Stand-in for the Indie Effects image-effects package: a renderer, so it draws nothing here.
using UnityEngine;

public class IndieEffects : MonoBehaviour {
}
