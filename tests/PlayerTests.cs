/*
 * Exercises the player's scripts and the score and dialogue UI through frames with held keys and a
 * set mouse position: movement, the crosshair, shooting, damage and invincibility, the shield,
 * pickups, score text, saving and loading, the sliding buttons and talking. Kill and pickup counts
 * are static fields of ScoreSystem, so they are read from the class itself.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayerTests : Stage
{
    [Fact]
    public void MovesAtItsSpeedAndKeepsTheLastFacing()
    {
        GameObject player = Player();
        Animator animator = player.GetComponent<Animator>();
        Run(50, KeyCode.D);
        // This frame with no key shows that Move_X keeps its last value after stopping while Speed
        // drops to 0.
        Run(1);
        Assert.Equal(5, player.transform.position.x, 3);
        Assert.Equal(1, animator.GetFloat("Move_X"));
        Assert.Equal(0, animator.GetFloat("Speed"));
        Run(50, KeyCode.UpArrow);
        Run(1);
        Assert.Equal(5, player.transform.position.y, 3);
        Assert.Equal(0, animator.GetFloat("Move_X"));
        Assert.Equal(1, animator.GetFloat("Move_Y"));
    }

    [Fact]
    public void CrosshairStandsAtTheMouse()
    {
        AimFollowMouse aim = Scenes.Crosshair(Scenes.Camera());
        Host.Mouse(1068, 324);
        Run(1);
        // Pixel (1068, 324) is expected at world (1, -2), with z set to 0.
        Assert.Equal(new Vector3(1, -2, 0), aim.transform.position);
    }

    [Fact]
    public void ShootsTowardTheMouseOncePerCoolDown()
    {
        GameObject player = Player();
        Host.Mouse(1068, 540);
        Run(1, KeyCode.Mouse1);
        Run(1);
        GameObject first = GameObject.Find("Ammo(Clone)");
        Assert.Equal(Vector2.right * 5, first.GetComponent<Rigidbody2D>().velocity);
        Assert.True(player.GetComponent<Animator>().GetBool("Attack"));
        Assert.Contains("plays shoot", log.ToString());
        // A press two frames after the first falls inside the cooldown and fires nothing; the
        // press 34 frames after the first fires.
        Run(1, KeyCode.Mouse1);
        Run(1);
        Assert.Single(Host.Objects, g => g.name == "Ammo(Clone)");
        Run(30);
        Run(1, KeyCode.Mouse1);
        Run(1);
        Assert.Equal(2, Host.Objects.Count(g => g.name == "Ammo(Clone)"));
        // The first bullet still exists at frame 102 from its press and is gone at 103.
        Run(66);
        Assert.True(first);
        Run(1);
        Assert.False(first);
        Assert.Single(Host.Objects, g => g.name == "Ammo(Clone)");
    }

    [Fact]
    public void BulletsKillEnemiesAndHurtTheBoss()
    {
        Scenes.Score();
        GameObject player = Player();
        GameObject slime = Scenes.Slime("Slime", player, 3, 0);
        Host.Mouse(1068, 540);
        Run(1, KeyCode.Mouse1);
        // One bullet kills the slime within 30 frames, counts a kill and is spent; the explosion
        // it leaves lasts past 170 more frames and is gone by 200.
        Run(30);
        Assert.False(slime);
        Assert.Equal(1, ScoreSystem.NpcSlayed);
        GameObject explosion = GameObject.Find("Explosion(Clone)");
        Assert.DoesNotContain(Host.Objects, g => g.name == "Ammo(Clone)");
        Run(170);
        Assert.True(explosion);
        Run(30);
        Assert.False(explosion);

        GameObject boss = Scenes.Boss(player, 0, -3);
        Host.Mouse(960, 432);
        Run(1, KeyCode.Mouse1);
        Run(30);
        // A bullet fired down at the boss takes 10 from its bar of 100.
        Assert.Equal(90, boss.GetComponent<BossHealth>().healthbar.slider.value);
        Assert.DoesNotContain(Host.Objects, g => g.name == "Ammo(Clone)");
    }

    [Fact]
    public void EnemyContactHurtsThePlayer()
    {
        GameObject player = Player();
        Scenes.Slime("Slime", player, 1.5f, 0);
        Run(40);
        Assert.Equal(90, Bar(player));
        Assert.Contains("Damaged : 10", log.ToString());
    }

    [Fact]
    public void HitsAreIgnoredWhileInvincibleAndALethalOneLoadsTheDeathPage()
    {
        GameObject player = Player();
        PlayerHealth health = player.GetComponent<PlayerHealth>();
        Run(1);
        health.TakingDamage(30);
        Assert.Equal(70, Bar(player));
        Assert.True(player.GetComponent<Animator>().GetBool("Hit"));
        Run(45);
        // This 30 comes 45 frames after the first and is ignored, while the 69 at 51 frames lands,
        // leaving 1; the last point then loads scene 4 one frame later.
        health.TakingDamage(30);
        Assert.Equal(70, Bar(player));
        Run(6);
        health.TakingDamage(69);
        Assert.Equal(1, Bar(player));
        Run(51);
        Assert.Equal(-1, Host.Scene);
        health.TakingDamage(1);
        Run(1);
        Assert.Equal(4, Host.Scene);
    }

    [Fact]
    public void ShieldKeepsThePlayerInvincibleWhileEnergyLasts()
    {
        GameObject player = Player();
        PlayerHealth health = player.GetComponent<PlayerHealth>();
        Run(1);
        // Thirty held frames drain some but not all energy, with the bar showing the same value;
        // 80 more empty it, ending invincibility though Space is still held.
        Run(30, KeyCode.Space);
        Assert.True(health.IsInvincible);
        Assert.InRange(health.ShieldEnergy, 0.1f, 0.9f);
        Assert.Equal(health.ShieldEnergy, health.energybar.slider.value);
        health.TakingDamage(10);
        Assert.Equal(100, Bar(player));
        Run(80, KeyCode.Space);
        Assert.False(health.IsInvincible);
        Assert.Equal(0, health.energybar.slider.value);
    }

    [Fact]
    public void HealingPickupHealsUpToTheMaximum()
    {
        Scenes.Score();
        GameObject player = Player();
        Run(1);
        player.GetComponent<PlayerHealth>().TakingDamage(25);
        // Each medkit heals 10 from 75, the last capped at 100, and is removed on touch, counting
        // one pickup.
        foreach (int expected in new[] { 85, 95, 100 })
        {
            GameObject medkit = Scenes.Body("Medkit", 0.5f, 0, 0.3f);
            medkit.AddComponent<Collectable01>();
            Run(1);
            Assert.Equal(expected, Bar(player));
            Assert.False(medkit);
        }
        Assert.Equal(3, ScoreSystem.Collected);
        Assert.Contains("plays heal", log.ToString());
    }

    [Fact]
    public void ShieldPickupSlidesGivesEnergyBelowTwoAndStopsAtTheWall()
    {
        Scenes.Score();
        PlayerHealth health = Player().GetComponent<PlayerHealth>();
        GameObject battery = Scenes.Battery(-2, 0, true);
        // The first battery slides from -2 toward x 0, about 0.6 in 31 frames, and is taken within
        // 35 more, leaving ShieldEnergy at 1.5.
        Run(31);
        Assert.Equal(-1.4f, battery.transform.position.x, 1);
        Run(35);
        Assert.False(battery);
        Assert.Equal(1.5f, health.ShieldEnergy);
        Assert.Contains("plays energy", log.ToString());
        health.ShieldEnergy = 2;
        // At energy 2 this battery adds nothing yet still counts as collected.
        Scenes.Battery(0, 0.5f, true);
        Run(2);
        Assert.Equal(2, health.ShieldEnergy);
        Assert.Equal(2, ScoreSystem.Collected);
        battery = Scenes.Battery(5, 3, false);
        // The last battery meets the wall and is removed without a pickup being counted.
        Scenes.Body("Wall", 3, 3, 0.5f);
        Run(100);
        Assert.False(battery);
        Assert.Equal(2, ScoreSystem.Collected);
    }

    [Fact]
    public void ScoreShowsKillsAndPickups()
    {
        ScoreSystem score = Scenes.Score();
        score.CountKill();
        score.CollectItem();
        score.CollectItem();
        Run(1);
        Assert.Equal("击杀数：1", score.ScoreText.text);
        Assert.Equal("拾取数：2", score.CollectedText.text);
    }

    [Fact]
    public void SavesAndLoadsTheCountsAndKeepsThemWithNoSave()
    {
        string path = Application.persistentDataPath + "/playerScore";
        File.Delete(path);
        ScoreSystem score = Scenes.Score();
        ScoreSystem.NpcSlayed = 3;
        ScoreSystem.Collected = 4;
        // With no save file LoadScore logs "File not found." and leaves the counts; the saved JSON
        // must match in field order too.
        score.LoadScore();
        Assert.Contains("File not found.", log.ToString());
        Assert.Equal(3, ScoreSystem.NpcSlayed);
        score.SaveScore();
        Assert.Equal("{\"NpcSlayed\":3,\"Collected\":4}", File.ReadAllText(path));
        ScoreSystem.NpcSlayed = 0;
        ScoreSystem.Collected = 0;
        score.LoadScore();
        Assert.Equal(3, ScoreSystem.NpcSlayed);
        Assert.Equal(4, ScoreSystem.Collected);
    }

    [Fact]
    public void SaveAndLoadButtonsSlideOutAndBack()
    {
        SaveLoadButtonMove mover = Scenes.SaveLoad(Scenes.Score());
        Run(1);
        mover.MoveButton();
        Run(50);
        Assert.Equal(-8, mover.saveButton.position.x);
        Assert.Equal(-8, mover.loadButton.position.x);
        // After the second MoveButton the buttons hold at -8 for 100 frames and are back at -12 by
        // frame 152.
        mover.MoveButton();
        Run(100);
        Assert.Equal(-8, mover.saveButton.position.x);
        Run(52);
        Assert.Equal(-12, mover.saveButton.position.x);
        Assert.Equal(-12, mover.loadButton.position.x);
    }

    [Fact]
    public void TalksToAFacedNpcWithinReach()
    {
        Player();
        DialogueManager dialogue = Scenes.DialogueBox();
        Animator box = dialogue.animator;
        GameObject npc = Scenes.Body("Villager", 1.8f, 0, 0.5f);
        npc.AddComponent<DIalogueTrigger>().dialogue = new DIalogue { name = "Ann", sentences = new[] { "Hi", "Bye" } };
        // E opens nothing while the villager is on the default layer, or on the Npc layer at 2.1,
        // and opens at 1.8, so both the layer and the reach matter.
        Run(1, KeyCode.E);
        Run(2);
        Assert.False(box.GetBool("DBIsOpen"));
        npc.layer = LayerMask.NameToLayer("Npc");
        npc.transform.position = new Vector3(2.1f, 0);
        Run(1, KeyCode.E);
        Run(2);
        Assert.False(box.GetBool("DBIsOpen"));
        npc.transform.position = new Vector3(1.8f, 0);
        Run(1, KeyCode.E);
        Run(2);
        Assert.True(box.GetBool("DBIsOpen"));
        Assert.Equal("Ann", dialogue.nameText.text);
        // The sentence is typed out: "H" after two frames, "Hi" after three.
        Assert.Equal("H", dialogue.dialogueText.text);
        Run(1);
        Assert.Equal("Hi", dialogue.dialogueText.text);
        dialogue.DisplayNextSentence();
        Run(2);
        Assert.Equal("Bye", dialogue.dialogueText.text);
        dialogue.DisplayNextSentence();
        Assert.False(box.GetBool("DBIsOpen"));
        Assert.Contains("the End", log.ToString());
        // After the dialogue ended, a frame of 0.01 still lets a fresh E press open the box again.
        Host.FrameTime = 0.01f;
        Run(1);
        Run(1, KeyCode.E);
        Run(2);
        Assert.True(box.GetBool("DBIsOpen"));
    }
}
