/*
 * Drives enemy, spawner, guard and boss scripts through whole frames and checks what results:
 * velocities, spawned clones, shown objects, enabled components, animator flags and health bars.
 * Each test builds its objects with Scenes, then alternates Run with moves of a transform or
 * direct calls such as AttackedBy, and asserts after each stretch. Timings are counted in frames,
 * so most delays and cooldowns are bracketed by one assertion just before them and one just after.
 * Clones are found by the "(Clone)" suffix that instantiation gives their names.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class EnemyTests : Stage
{
    /// <summary>
    /// The slime starts at (10, 0) and stays still; between runs its transform is moved directly.
    /// The asserted velocities are unit vectors along one axis only: left at (3, 1) and up at (1,
    /// -3), the axis whose coordinate is larger in size, then zero again at (1, -5).
    /// </summary>
    [Fact]
    public void ChasesAlongTheWiderGapWhileThePlayerIsInSight()
    {
        GameObject slime = Scenes.Slime("Slime", Player(), 10, 0);
        Rigidbody2D body = slime.GetComponent<Rigidbody2D>();
        Run(2);
        Assert.Equal(Vector2.zero, body.velocity);
        slime.transform.position = new Vector3(3, 1);
        Run(1);
        Assert.Equal(Vector2.left, body.velocity);
        slime.transform.position = new Vector3(1, -3);
        Run(1);
        Assert.Equal(Vector2.up, body.velocity);
        slime.transform.position = new Vector3(1, -5);
        Run(1);
        Assert.Equal(Vector2.zero, body.velocity);
    }

    [Fact]
    public void SpawnerMakesItsCountOneEverySpawnTimeAtWholePositions()
    {
        GameObject template = Scenes.Make("Npc", 0, 0);
        // The template is kept inactive so that only the "Npc(Clone)" copies are counted.
        template.SetActive(false);
        NpcSpawn spawner = Scenes.Add<NpcSpawn>("Spawner");
        spawner.Npc = template;
        spawner.NpcCount = 3;
        spawner.SpawnTime = 1;
        spawner.XSpawnMin = 2;
        spawner.XSpawnMax = 4;
        spawner.YSpawnMin = -1;
        spawner.YSpawnMax = 0;
        // The runs add up to 49, 51, 101 and 301 frames: one clone by frame 49, the second between
        // 49 and 51, the third by 101, and no fourth, since NpcCount is 3.
        foreach ((int frames, int count) in new[] { (49, 1), (2, 2), (50, 3), (200, 3) })
        {
            Run(frames);
            Assert.Equal(count, Host.Objects.Count(g => g.name == "Npc(Clone)"));
        }
        Assert.All(Host.Objects.Where(g => g.name == "Npc(Clone)"), g =>
        {
            // x is only 2 or 3 and y only -1, so the maximums 4 and 0 are expected to be excluded
            // from the whole-number draw.
            Assert.Contains(g.transform.position.x, new[] { 2f, 3f });
            Assert.Equal(-1, g.transform.position.y);
        });
    }

    /// <summary>
    /// Words stays hidden with the guard at (3, 0), shows once it is at (2, 0), and after the guard
    /// goes back it is still shown 45 frames later and hidden by 55, which brackets YellTime.
    /// </summary>
    [Fact]
    public void YellsWhileThePlayerIsNearAndAfterwardsForYellTime()
    {
        Player();
        Npc02 guard = Scenes.Add<Npc02>("Guard", 3, 0);
        guard.EyeSight = 2;
        guard.Target = LayerMask.GetMask("Player");
        guard.YellTime = 1;
        guard.Words = Scenes.Make("Words", 3, 1);
        Run(1);
        Assert.False(guard.Words.activeSelf);
        guard.transform.position = new Vector3(2, 0);
        Run(1);
        Assert.True(guard.Words.activeSelf);
        guard.transform.position = new Vector3(3, 0);
        Run(45);
        Assert.True(guard.Words.activeSelf);
        Run(10);
        Assert.False(guard.Words.activeSelf);
    }

    /// <summary>
    /// AttackedBy(49) keeps the ranged phase; one more point, leaving 50 on the bar, swaps in the
    /// melee Boss, so the switch is at exactly half. The last 50 sets BossDie with no frame run;
    /// the object still tests true after 95 frames and false by 105.
    /// </summary>
    [Fact]
    public void BossSwitchesToMeleeAtHalfHealthAndDiesAtZero()
    {
        GameObject boss = Scenes.Boss(Player(), 20, 0);
        BossHealth health = boss.GetComponent<BossHealth>();
        Run(1);
        Assert.False(boss.GetComponent<Boss>().enabled);
        health.AttackedBy(49);
        Run(1);
        Assert.True(boss.GetComponent<BossPhaseTwo>().enabled);
        health.AttackedBy(1);
        Run(1);
        Assert.Equal(50, health.healthbar.slider.value);
        Assert.True(boss.GetComponent<Boss>().enabled);
        Assert.False(boss.GetComponent<BossPhaseTwo>().enabled);
        health.AttackedBy(50);
        Assert.Equal(0, health.healthbar.slider.value);
        Assert.True(health.boss_animator.GetBool("BossDie"));
        Run(95);
        Assert.True(boss);
        Run(10);
        Assert.False(boss);
    }

    [Fact]
    public void AoeFallsOnAPlayerInRangeOnceEveryCoolDown()
    {
        GameObject player = Player();
        GameObject boss = Scenes.Boss(player, 3, 0);
        GameObject aoe = GameObject.Find("AoE");
        // The rock is a bare collider beside the player; the final assertion checks that no
        // NullReferenceException text reached the console.
        Scenes.Body("Rock", 0.5f, 0, 0.2f);
        Run(1);
        Assert.True(boss.GetComponent<Animator>().GetBool("BossAoe"));
        Assert.False(aoe.activeSelf);
        // The AoE appears by frame 52 on the player, taking the bar from 100 to 80, is hidden by
        // frame 102 and still at 142, and the next hit lands by frame 212, leaving 60.
        Run(51);
        Assert.True(aoe.activeSelf);
        Assert.Equal(player.transform.position, aoe.transform.position);
        Assert.Equal(80, Bar(player));
        Run(50);
        Assert.False(aoe.activeSelf);
        Run(40);
        Assert.False(aoe.activeSelf);
        Run(70);
        Assert.Equal(60, Bar(player));
        Assert.DoesNotContain("NullReferenceException", log.ToString());
    }

    /// <summary>
    /// The summon effect shows on the first frame, the first ally appears at frame 51 exactly on
    /// SummonPoint, the effect is hidden by frame 101, and a second ally comes between frames 241
    /// and 311.
    /// </summary>
    [Fact]
    public void SummonsAnAllyWhenThePlayerIsOutOfRangeOnceEveryCoolDownFacingThePlayer()
    {
        GameObject player = Player();
        GameObject boss = Scenes.Boss(player, 10, 0);
        BossPhaseTwo ranged = boss.GetComponent<BossPhaseTwo>();
        Run(1);
        Assert.True(ranged.SummonThing.activeSelf);
        Assert.False(boss.GetComponent<SpriteRenderer>().flipX);
        Assert.Equal(-0.45f, ranged.SummonPoint.localPosition.x);
        Run(49);
        Assert.Null(GameObject.Find("Ally(Clone)"));
        Run(1);
        Assert.Equal(ranged.SummonPoint.position, GameObject.Find("Ally(Clone)").transform.position);
        Run(50);
        Assert.False(ranged.SummonThing.activeSelf);
        Run(140);
        Assert.Single(Host.Objects, g => g.name == "Ally(Clone)");
        Run(70);
        Assert.Equal(2, Host.Objects.Count(g => g.name == "Ally(Clone)"));
        // Moving the player past the boss's x of 10 flips the sprite and moves SummonPoint from
        // -0.45 to 0.503.
        player.transform.position = new Vector3(12, 0);
        Run(1);
        Assert.True(boss.GetComponent<SpriteRenderer>().flipX);
        Assert.Equal(0.503f, ranged.SummonPoint.localPosition.x);
    }

    [Fact]
    public void MeleeBossPatrolsAndStopsToStrikeOnceEveryAttackRate()
    {
        GameObject player = Player();
        player.transform.position = new Vector3(-20, 0);
        GameObject boss = Scenes.Boss(player, 5, 0);
        Boss melee = boss.GetComponent<Boss>();
        Rigidbody2D body = boss.GetComponent<Rigidbody2D>();
        // Phase two is turned off and 60 damage puts the boss below half, so only the melee
        // component acts.
        boss.GetComponent<BossPhaseTwo>().enabled = false;
        Run(1);
        boss.GetComponent<BossHealth>().AttackedBy(60);
        Run(3);
        int turns = 0;
        // Counts frames where the sign of the horizontal velocity changes, zero included, so two
        // turns show patrolling both ways.
        for (int i = 0; i < 600; i++)
        {
            int heading = Math.Sign(body.velocity.x);
            Run(1);
            turns += heading == Math.Sign(body.velocity.x) ? 0 : 1;
        }
        Assert.True(turns >= 2);

        player.transform.position = melee.AttackPoint.position;
        Run(1);
        Assert.True(melee.animator.GetBool("BossAttack"));
        Run(1);
        Assert.Equal(Vector2.zero, body.velocity);
        Assert.Equal(100, Bar(player));
        // Counting from placing the player on AttackPoint, the first 25 damage and the slam sound
        // come by frame 27, and the next strike lands between frames 72 and 112.
        Run(25);
        Assert.Equal(75, Bar(player));
        Assert.Contains("plays slam", log.ToString());
        Run(45);
        Assert.Equal(75, Bar(player));
        Run(40);
        Assert.Equal(50, Bar(player));
        Assert.False(boss.GetComponent<SpriteRenderer>().flipX);
        player.transform.position = boss.transform.position + new Vector3(3, 0);
        Run(1);
        Assert.True(boss.GetComponent<SpriteRenderer>().flipX);
        Assert.Equal(0.307f, melee.AttackPoint.localPosition.x);
    }
}
