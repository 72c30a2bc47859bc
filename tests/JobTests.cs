/*
 * Plays each of the game's jobs through whole scenes: every test opens a scene with an empty save,
 * drives it through Host.Do commands such as wait, tap, go, look and set, and checks the text each
 * command returns together with the fields of the components found in the scene. Numbers in the
 * asserts are traced values, like the 20 keys a torch costs or the 21.14 units a key pickup puts
 * the enemy from the camera.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

// One test for each thing the game does, played through the example's scenes.
public class JobTests : Scenes
{
    [Fact]
    public void FaderLerpsToClearThenSnapsAndHides()
    {
        Open("Level 1");
        DoneSceneFadeInOut fader = Find<DoneSceneFadeInOut>();
        // After 1.94 s the fade is nearly done at alpha 0.0505. The very next frame, even a
        // zero-length one, snaps it to 0, hides the texture and ends the scene start.
        Host.Do("wait 1.94");
        Assert.Equal(0.0505f, fader.guiTexture.color.a, 4);
        Assert.True(fader.guiTexture.enabled);
        Assert.EndsWith("fader 0.00", Host.Do("wait 0"));
        Assert.False(fader.guiTexture.enabled);
        Assert.False(fader.sceneStarting);
    }

    [Fact]
    public void IntroTriggerFadesToBlackThenLoadsTheScene()
    {
        Open("Level 1");
        Host.Do("set IntroTrigger TriggerScene true");
        Assert.StartsWith("Level 2", Host.Do("wait 3"));
        Open("Level 1");
        DoneSceneFadeInOut fader = Find<DoneSceneFadeInOut>();
        IntroTrigger trigger = Find<IntroTrigger>();
        // Two seconds in, the fade-in is still under way, at alpha 0.03, when the trigger fires.
        Host.Do("wait 2");
        Assert.EndsWith("fader 0.03", Host.Do("set IntroTrigger TriggerScene true"));
        // The trigger flag is cleared as soon as it is read, and the texture is shown again to
        // fade to black.
        Assert.False(trigger.TriggerScene);
        Assert.True(fader.guiTexture.enabled);
        // From that point the fade to black takes longer than 2.5 s but no more than 2.56 s before
        // Level 2 loads.
        Assert.StartsWith("Level 1", Host.Do("wait 2.5"));
        Assert.StartsWith("Level 2", Host.Do("wait 0.06"));
    }

    [Fact]
    public void TapOnTheMessageSkipsTheIntro()
    {
        Open("Intro");
        // A tap at 10,10 misses the message, so the intro stays.
        Assert.Equal("Intro", Host.Do("tap 10 10"));
        Assert.StartsWith("MainMenu", Host.Do("tap 400 240"));
    }

    [Fact]
    public void StartScreenIsLoggedAndThePlayerStartsLevel1()
    {
        StringWriter log = new StringWriter();
        // The start screen's log line goes to the console, so the test catches the output before
        // the scene opens.
        Console.SetOut(log);
        Open("MainMenu");
        Assert.Contains("Asylum - StartScreen", log.ToString());
        Assert.StartsWith("Level 1", Host.Do("go Start"));
    }

    [Fact]
    public void MenuCounterShowsTheLastTwoDigits()
    {
        PlayerPrefs.SetInt("Keys", 147);
        // The counter shows the number modulo 100, so 147 is shown as 47.
        Assert.Contains("counter 47", Open("MainMenu"));
    }

    [Fact]
    public void ShopBuysOnceWithMoreThan20Keys()
    {
        PlayerPrefs.SetInt("Keys", 45);
        Open("MainMenu");
        PayForScript shop = Find<PayForScript>();
        Host.Do("tap 400 240");
        Assert.True(shop.GetComponent<AudioSource>().isPlaying);
        Assert.Equal("Bought Torch", shop.renderer.material.mainTexture.name);
        // 45 - 20 = 25 and one torch. A second tap leaves both unchanged, so the torch is bought
        // only once.
        Assert.Contains("Keys 25 T1 1 T2 0 T3 0", Host.Do("tap 400 240"));
        Open("MainMenu");
        // The purchase stays saved after the menu is reopened.
        Assert.Contains("Keys 25 T1 1", Host.Do("tap 400 240"));
    }

    [Theory]
    [InlineData(0, "light 4.5 77", "light 5.9 70")]
    [InlineData(1, "light 5.5 77", "light 5.5 77")]
    [InlineData(2, "light 4.6 54", "light 4.4 76")]
    [InlineData(3, "light 4.6 54", "light 4.4 79")]
    public void LightsTakeTheSavedFlashNumber(int number, string candle, string bought)
    {
        // The saved key is spelled FlasNumber, as the lights read it.
        PlayerPrefs.SetInt("FlasNumber", number);
        Assert.Contains(candle, Open("Level 1"));
        Assert.Contains(bought, Open("MainMenu"));
    }

    [Fact]
    public void KeysTakeDistinctSpawnsAndPlayerAndEnemyOnePair()
    {
        // Spawn points are picked at random, so 20 fresh loads try to catch a repeated or
        // mismatched pick.
        for (int run = 0; run < 20; run++)
        {
            Open("Level 2");
            List<Vector3> spawns = new List<Vector3>();
            for (int i = 1; i <= 8; i++) spawns.Add(Named("KeySpawn" + i).position);
            for (int i = 1; i <= 6; i++)
            {
                Vector3 key = Named("Key" + i).position;
                Assert.Equal(1.5f, key.y);
                // Spawns sit at height 0 and keys are raised to 1.5. Remove returns false once a
                // spawn has been taken, so two keys on one spawn fail here.
                Assert.True(spawns.Remove(new Vector3(key.x, 0, key.z)));
            }
            Vector3 player = Named("Player").position, enemy = Named("Enemy").position;
            // Whichever player spawn matched, the enemy must stand on the enemy spawn with the
            // same number.
            string pair = player.x == Named("Spawn1").position.x ? "1" : "2";
            Assert.Equal(Named("Spawn" + pair).position.z, player.z);
            Assert.Equal(Named("EnemySpawn" + pair).position, new Vector3(enemy.x, 0, enemy.z));
        }
    }

    [Fact]
    public void LevelCounterStartsAtZeroAndStopsAt6()
    {
        Host.Load("Level 2");
        // Only Host.Load runs here, with no first frame. The expected output still reads 0/6 after
        // the inventory is set to 3, and 9 is capped to 6/6.
        Assert.Contains("keys 0/6", Host.Do("set GameController KeyInventory 3"));
        Assert.Contains("keys 6/6", Host.Do("set GameController KeyInventory 9"));
    }

    [Fact]
    public void KeyPickupBringsTheEnemyCloserAndFaster()
    {
        Open("Level 2");
        CharacterAI ai = Find<CharacterAI>();
        Assert.Contains("keys 1/6", Host.Do("go Key1"));
        Assert.Equal(21.14f, ai.minimumRange, 2);
        Assert.Equal(6.2f, ai.moveSpeed, 4);
        Assert.Equal(4.9f, Find<PlayerHealthScript>().healthDecayRate, 4);
        Vector3 eye = Camera.main.transform.position, enemy = ai.transform.position;
        // The enemy is put 21.14 units along x from the camera, on the camera's z.
        Assert.Equal(21.14f, Math.Abs(enemy.x - eye.x), 2);
        Assert.Equal(eye.z, enemy.z, 3);
        Assert.False(Named("Key1").GetComponent<Renderer>().enabled);
        // The key is hidden at once but is only destroyed a second later.
        Host.Do("wait 1");
        Assert.Null(GameObject.Find("Key1"));
    }

    [Fact]
    public void EnemyInSightIdlesDrainsPicksAnAnimationEvery3sAndPlaysItsSoundOncePerSighting()
    {
        Open("Level 2");
        CharacterAI ai = Find<CharacterAI>();
        Assert.Contains("enemy Idle", Host.Do("look Enemy"));
        int first = ai.anim.GetInteger("Rand");
        // The look plus these 49 zero-length frames make 50 frames in sight. Over them the random
        // pick does not change, and health falls to 40.
        for (int i = 0; i < 49; i++)
        {
            Assert.Contains("enemy Idle", Host.Do("wait 0"));
            Assert.Equal(first, ai.anim.GetInteger("Rand"));
        }
        Assert.Equal(40f, Find<PlayerHealthScript>().health, 3);
        Assert.Equal(1, ai.audio.plays);
        // Looking away and back counts as a new sighting, so the sound plays a second time.
        Host.Do("look KeySpawn1");
        Host.Do("look Enemy");
        Assert.Equal(2, ai.audio.plays);
        // High health keeps the player alive through the 90 s of waiting below.
        Host.Do("set Player health 1000");
        HashSet<int> picked = new HashSet<int>();
        // A new pick comes every 3 s, and 30 of them are expected to cover all of 0, 1 and 2.
        for (int i = 0; i < 30; i++)
        {
            Host.Do("wait 3");
            picked.Add(ai.anim.GetInteger("Rand"));
        }
        Assert.Equal(new HashSet<int> { 0, 1, 2 }, picked);
    }

    [Theory]
    [InlineData(true, 30, "Chasing")]
    [InlineData(true, 22, "Chasing")]
    [InlineData(true, 10, "Idle")]
    [InlineData(false, 30, "FreeRoam")]
    [InlineData(false, 22, "RunningAway")]
    [InlineData(false, 10, "RunningAway")]
    public void OtherNpcsPickTheirStateByRange(bool chasing, float distance, string state)
    {
        Host.Load("Level 2");
        CharacterAI ai = Find<CharacterAI>();
        ai.isSlender = false;
        ai.isNpcChasing = chasing;
        ai.target = Named("Player");
        // One frame runs with the new flags and target before the enemy is placed distance units
        // behind the player and 0.75 lower.
        Host.Do("wait 0");
        ai.transform.position = ai.target.position + new Vector3(0, -0.75f, -distance);
        Assert.Contains("enemy " + state, Host.Do("wait 0"));
    }

    [Fact]
    public void HealthDrainsInSightRecoversAndBanksTheKeysAtZero()
    {
        PlayerPrefs.SetInt("Keys", 3);
        Open("Level 2");
        PlayerHealthScript ph = Find<PlayerHealthScript>();
        // On death the saved 3 keys plus the run's 2 are banked as 5.
        Host.Do("set GameController KeyInventory 2");
        Host.Do("look Enemy");
        Assert.Contains("health 39.8", Host.Do("wait 1"));
        Assert.Equal(0.204f, ph.staticRenderer.material.color.a, 3);
        Host.Do("look KeySpawn1");
        // A second out of sight takes health from 39.8 to 44.9.
        Assert.Contains("health 44.9", Host.Do("wait 1"));
        Host.Do("look Enemy");
        // Within five more seconds in sight, health reaches zero, which returns to the menu.
        Assert.StartsWith("MainMenu | Keys 5", Host.Do("wait 5"));
    }

    [Fact]
    public void DoorOpensOnlyWithExactly6Keys()
    {
        Open("Level 2");
        Host.Do("set GameController KeyInventory 5");
        Assert.Contains("door shut", Host.Do("go Door"));
        // Stepping away from the door lets the next go Door set off its trigger again.
        Host.Do("go Spawn1");
        Host.Do("set GameController KeyInventory 6");
        Assert.Contains("door open", Host.Do("go Door"));
    }

    [Fact]
    public void ExitBanksTheRunsKeys()
    {
        PlayerPrefs.SetInt("Keys", 4);
        Open("Level 2");
        Host.Do("set GameController KeyInventory 3");
        // 4 saved keys plus 3 from the run give 7.
        Assert.StartsWith("MainMenu | Keys 7", Host.Do("go Exit"));
    }

    [Fact]
    public void CrosshairSeesWhatThePlayerTurnsTo()
    {
        Open("Level 2");
        PlayerSighting sight = Find<PlayerSighting>();
        Transform enemy = Named("Enemy");
        // The enemy stands 10 units to the side of the player, so it is out of the crosshair until
        // the player turns.
        enemy.position = Named("Player").position + new Vector3(10, -0.75f, 0);
        Host.Do("wait 0");
        Assert.False(sight.icanSeeyou);
        Host.Do("look Enemy");
        Assert.True(sight.icanSeeyou);
        Assert.Same(enemy.GetComponent<Collider>(), PlayerSighting.collider1);
    }
}
