/*
 * Checks the edge cases behind the jobs: how often lights flicker, the shop's exact price limit,
 * that only the player sets off triggers, the health cap, and the enemy's chase and teleport
 * timing. Random behaviour is measured by counting frames over long runs and testing the count
 * against a range.
 */
using System;
using UnityEngine;
using Xunit;

// The rules and branches that the jobs rest on.
public class RuleTests : Scenes
{
    /// <summary>
    /// Runs 3000 zero-length frames and counts those in which seen holds. A range of 45 to 150
    /// means 1.5% to 5% of frames.
    /// </summary>
    static int Count(Func<bool> seen)
    {
        int n = 0;
        for (int i = 0; i < 3000; i++)
        {
            Host.Do("wait 0");
            if (seen()) n++;
        }
        return n;
    }

    [Fact]
    public void LightsFlickerAndOnlyTheBoughtOneFollowsItsNumber()
    {
        Open("Level 1");
        Assert.Contains("light 4.5 77", Host.Do("set Candle FlashNumber 1"));
        Light candle = Find<Light>();
        Assert.InRange(Count(() => !candle.enabled), 45, 150);
        Open("Level 2");
        Assert.Contains("light 4.4 79", Host.Do("set Light FlashNumber 3"));
        Light light = Find<Light>();
        Renderer flasher = Named("Flasher").GetComponent<Renderer>();
        Assert.InRange(Count(() => !light.enabled), 45, 150);
        // The bought light's flasher shows on 8 to 60 of the 3000 frames.
        Assert.InRange(Count(() => flasher.enabled), 8, 60);
    }

    [Fact]
    public void ShopIgnoresTapsOffTheHolderAndExactly20Keys()
    {
        PlayerPrefs.SetInt("Keys", 45);
        Open("MainMenu");
        Assert.Contains("Keys 45 T1 0", Host.Do("tap 10 10"));
        // A tap off the holder neither buys nor plays the sound.
        Assert.Equal(0, Find<PayForScript>().GetComponent<AudioSource>().plays);
        PlayerPrefs.SetInt("Keys", 20);
        // Exactly 20 keys is not enough: the keys stay at 20 and no torch is bought, but the sound
        // still plays.
        Assert.Contains("Keys 20 T1 0", Host.Do("tap 400 240"));
        Assert.Equal(1, Find<PayForScript>().GetComponent<AudioSource>().plays);
    }

    [Fact]
    public void OnlyThePlayerSetsOffTriggers()
    {
        Open("MainMenu");
        // The holder is moved onto Start. Since it is not the player, the menu must not load Level
        // 1.
        Named("BuyHolder").position = Named("Start").position;
        Assert.StartsWith("MainMenu", Host.Do("wait 0"));
        Open("Level 2");
        Transform enemy = Named("Enemy");
        enemy.position = Named("Key1").position;
        Assert.Contains("keys 0/6", Host.Do("wait 0"));
        Host.Do("set GameController KeyInventory 6");
        enemy.position = Named("Door").position;
        Assert.Contains("door shut", Host.Do("wait 0"));
        enemy.position = Named("Exit").position;
        Assert.StartsWith("Level 2", Host.Do("wait 0"));
    }

    [Fact]
    public void RecoveredHealthStopsAtTheStartValue()
    {
        Open("Level 2");
        Host.Do("set Player health 49.95");
        // Recovery in the same frame stops at 50 rather than going to 50.05.
        Assert.Equal(50f, Find<PlayerHealthScript>().health);
    }

    [Fact]
    public void EnemyChasesFromAfarInOrOutOfViewAndIdlesInRange()
    {
        Open("Level 2");
        Transform enemy = Named("Enemy");
        enemy.position = enemy.position + new Vector3(0, 0, -30);
        // With the enemy 30 units back and out of view, health still recovers and the enemy
        // chases.
        Assert.Contains("health 40.1 | enemy Chasing", Host.Do("set Player health 40"));
        // Seen from that far, the enemy keeps chasing and health keeps rising.
        Assert.Contains("health 40.2 | enemy Chasing", Host.Do("look Enemy"));
        Host.Do("look KeySpawn1");
        Assert.Contains("enemy Idle 2", Host.Do("wait 10"));
    }

    [Fact]
    public void EnemyTeleportsEvery15sFrom20sOutOfViewAndMovesOnlyGrounded()
    {
        Open("Level 2");
        CharacterAI ai = Find<CharacterAI>();
        Transform enemy = ai.transform, eye = Camera.main.transform;
        Vector3 start = enemy.position;
        Host.Do("wait 19.9");
        // Nothing moves the enemy before 20 s.
        Assert.Equal(start, enemy.position);
        Host.Do("wait 0.1");
        // At 20 s, out of view, it jumps to 24 units along x from the camera, on the camera's z.
        Assert.Equal(24f, Math.Abs(enemy.position.x - eye.position.x), 3);
        Assert.Equal(eye.position.z, enemy.position.z, 3);
        enemy.position = eye.position + new Vector3(0, 5, -60);
        ai.isGrounded = false;
        // Not grounded, it stays where it was put even though it is chasing.
        Assert.Contains("enemy Chasing", Host.Do("wait 14.9"));
        Assert.Equal(eye.position + new Vector3(0, 5, -60), enemy.position);
        Host.Do("wait 0.1");
        // The next jump comes 15 s after the last and puts it at height 0.25.
        Assert.Equal(0.25f, enemy.position.y, 3);
        Assert.Equal(24f, Math.Abs(enemy.position.x - eye.position.x), 3);
        Host.Do("look Enemy");
        start = enemy.position;
        // While in view, a direct teleport call leaves the enemy where it is.
        ai.TeleportEnemy();
        Assert.Equal(start, enemy.position);
    }
}
