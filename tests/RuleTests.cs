/*
 * Checks the numeric rules under the jobs through the same typed commands. These cover the launch
 * speed range, the enemy count per round, the best-round and high-score records, head hits, and
 * which arrows count against which side.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// The rules that the jobs rest on.
/// </summary>
public class RuleTests : GameTest
{
    [Theory]
    [InlineData(650, 4)]
    [InlineData(784, 8)]
    [InlineData(1280, 14)]
    public void LaunchSpeedIsFourTimesTheDragKeptWithinFourAndFourteen(int releaseX, float speed)
    {
        // Going by the rule in the name, the 144-pixel drag to 784 gives speed 8, so it counts as
        // a drag of 2. The 10-pixel drag to 650 falls under the floor of 4, and the 640-pixel drag
        // to 1280 goes over the cap of 14.
        Do("level 1", "down 640 360", "up " + releaseX + " 360");
        Assert.Equal(speed, Flying("Arrow").velocity.magnitude, 2);
    }

    [Fact]
    public void RoundsEndAfterTheirEnemyCountsAndTheBestRoundIsSaved()
    {
        GameManager gm = Find<GameManager>();
        PlayerPrefs.SetInt("Round", 0);
        var seen = new HashSet<AnemyShootAI>(ReferenceEqualityComparer.Instance);
        var counts = new List<int>();
        Do("level 1");
        for (int round = 1; round <= 10; round++)
        {
            for (int kills = 0; !gm.levelPanel.activeSelf; kills++)
            {
                // Fails a round that never ends after 20 kills instead of looping forever.
                Assert.True(kills < 20, "round " + round + " does not end");
                seen.UnionWith(Object.FindObjectsOfType<AnemyShootAI>());
                Do("fall enemy");
            }
            seen.UnionWith(Object.FindObjectsOfType<AnemyShootAI>());
            // The call that ends a round below 10 also spawns the next round's first enemy.
            counts.Add(seen.Count - (round < 10 ? 1 : 0) - counts.Sum());
            // The saved best round is the next round, capped at 10.
            Assert.Equal(System.Math.Min(round + 1, 10), PlayerPrefs.GetInt("Round"));
            Do("next");
        }
        // Example: after round 1, seen holds the killed enemy and round 2's first, so 2 - 1 - 0
        // gives 1.
        Assert.Equal(new[] { 1, 2, 3, 5, 7, 9, 11, 12, 13, 15 }, counts);
        Assert.Equal(10, gm.round);
    }

    [Fact]
    public void LevelSixKeepsTwoEnemiesAndShowsTheHurdle()
    {
        Do("level 6");
        // The second enemy arrives a second after the first.
        Assert.Single(Object.FindObjectsOfType<AnemyShootAI>());
        Do("wait 1");
        Assert.Equal(2, Object.FindObjectsOfType<AnemyShootAI>().Length);
        Assert.True(Find<GameManager>().hurdle.activeSelf);
    }

    [Fact]
    public void HighIsKeptWhenARunScoresLess()
    {
        PlayerPrefs.SetInt("High", 100);
        destroyObject kill = Find<destroyObject>();
        Do("level 2", "fall enemy", "wait 0.1", "fall player");
        Assert.Equal(100, PlayerPrefs.GetInt("High"));
        Assert.Equal(new[] { "100", "100", "1" }, new[] { kill.enemyTextT.text, kill.BestSCore.text, kill.CurrentScore.text });
    }

    [Fact]
    public void HeadHitsFellEitherArcherAtOnce()
    {
        GameManager gm = Find<GameManager>();
        Do("level 1", "wait 1", "down 640 360", "up 700 360", "wait 3", "hit head", "hit enemy-head");
        AnemyShootAI enemy = Find<AnemyShootAI>();
        // A single head hit fills either bar at once, where body hits take two or three.
        Assert.Equal(1f, gm.health.transform.localScale.x);
        Assert.Equal(1f, enemy.health.transform.localScale.x);
        Assert.False(gm.forceApply || enemy.shot);
    }

    [Fact]
    public void ArrowOfTheWrongSideIsIgnored()
    {
        Do("level 1", "wait 1", "down 640 360", "up 700 360", "wait 3");
        Rigidbody2D mine = Flying("Arrow"), theirs = Flying("Arrow2");
        Engine.Collide(Part<BowMandamage>("body").gameObject, mine.gameObject, Vector2.right);
        Engine.Collide(Part<damage>("head").gameObject, theirs.gameObject, Vector2.right);
        Do("wait 0.1");
        // Both bars stay at 0 and neither arrow sticks: the player's own arrow on the player's
        // body and the enemy's arrow on the enemy's head do nothing.
        Assert.Equal(0f, Find<GameManager>().health.transform.localScale.x);
        Assert.Equal(0f, Find<AnemyShootAI>().health.transform.localScale.x);
        Assert.False(mine.isKinematic || theirs.isKinematic);
    }
}
