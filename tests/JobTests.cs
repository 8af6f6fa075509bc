/*
 * Each test sets any PlayerPrefs it depends on, sends typed commands through Do, then finds the
 * scene's components by type or tag and checks their fields, transforms and the printed log.
 * Pointer commands take screen pixels and waits take seconds. Waits are chosen against the enemy's
 * firing period and the one-second round start.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// One test for each of jobs 1 to 12 of the game.
/// </summary>
public class JobTests : GameTest
{
    [Fact]
    public void MenuUnlocksTheLevelsBelowTheBestRoundAndSwitchesPanels()
    {
        // Best round 3 must leave the first three level locks hidden and show the fourth; replay
        // brings up the menu that reads it.
        PlayerPrefs.SetInt("Round", 3);
        Do("replay");
        CanvasController cc = Find<CanvasController>();
        Assert.Equal(new[] { false, false, false, true }, cc.locks.Take(4).Select(l => l.activeSelf));
        Do("play");
        Assert.True(cc.levelpanel.activeSelf && !cc.mainpanel.activeSelf);
        Do("back");
        Assert.True(!cc.levelpanel.activeSelf && cc.mainpanel.activeSelf);
    }

    [Fact]
    public void LevelSpawnsAnEnemyAndTheRoundStartsASecondLater()
    {
        CanvasController cc = Find<CanvasController>();
        GameManager gm = Find<GameManager>();
        Do("play", "level 4");
        AnemyShootAI enemy = Find<AnemyShootAI>();
        Assert.False(cc.levelpanel.activeSelf || cc.mainpanel.activeSelf);
        Assert.Equal(4, gm.round);
        Assert.NotEqual(0, gm.positionCount);
        // positionCount is the slot index the enemy took, so the enemy must stand on that slot
        // with its bow one unit to the left.
        Vector3 slot = enemy.enemyPosition[gm.positionCount].transform.position;
        Assert.Equal(slot, enemy.transform.position);
        Assert.Equal(slot.x - 1, enemy.bowAnemy.transform.position.x);
        Assert.DoesNotContain("Round Number", output.ToString());
        Do("wait 1");
        Assert.Contains("Round Number4", output.ToString());
    }

    [Fact]
    public void DragAimsAndReleaseLaunchesTheHeldArrowAlongTheArm()
    {
        GameManager gm = Find<GameManager>();
        Do("level 1", "wait 1", "down 900 200");
        // The enemy's shot flag is already set once the pointer is down, which is why the tests
        // that wait for enemy arrows press first.
        Assert.True(gm.ring1.activeSelf && gm.GetComponent<LineRenderer>().enabled);
        Assert.Equal(22.2, gm.Arm.transform.eulerAngles.z, 1);
        Assert.True(Find<AnemyShootAI>().shot);
        Do("move 700 300");
        Assert.Equal(0.83, gm.ring2.transform.position.x, 2);
        Assert.Equal(-0.83, gm.ring2.transform.position.y, 2);
        Do("up 600 300");
        Rigidbody2D arrow = Flying("Arrow");
        // 14 is the upper bound of the launch speed range that RuleTests checks.
        Assert.Equal(14, arrow.velocity.magnitude, 3);
        Assert.Equal(8.3, Vector2.Angle(Vector2.right, arrow.velocity), 1);
        // The arrow's z angle matches its flight angle of 8.3 degrees, so it points along its
        // path.
        Assert.Equal(8.3, arrow.transform.eulerAngles.z, 1);
        // forceApply stays false right after the release and turns true 0.1 s later, when the
        // newest rotateArrow's body, the next held arrow, is kinematic.
        Assert.False(gm.forceApply);
        Do("wait 0.1");
        Assert.True(gm.forceApply);
        Assert.True(Object.FindObjectsOfType<rotateArrow>().Last().GetComponent<Rigidbody2D>().isKinematic);
    }

    [Theory]
    [InlineData(1, 3f, 1f)]
    [InlineData(6, 1.5f, 0.3f)]
    public void EnemyFiresItsHeldArrowOnATimerOnceShotIsSet(int level, float period, float reload)
    {
        // The waits count from the press and release: at level 1 no Arrow2 flies at 2.9 s and one
        // does at 3 s, and at level 6 the same holds at 1.4 s and 1.5 s.
        Do("level " + level, "down 640 360", "up 700 360", "wait " + (period - 0.1f));
        Assert.Null(Flying("Arrow2"));
        Do("wait 0.1");
        Rigidbody2D arrow = Flying("Arrow2");
        Assert.Contains(arrow.velocity.magnitude, new[] { 18f, 16f, 14f, 10f, 12f, 8f, 6f, 4f, 2f });
        Vector3 pointing = arrow.transform.rotation * Vector3.right;
        // The arrow's right side points against its flight: for a velocity of (-10, 0) the right
        // axis has x 1.
        Assert.Equal(-arrow.velocity.x / arrow.velocity.magnitude, pointing.x, 3);
        AnemyShootAI enemy = Find<AnemyShootAI>();
        Do("wait " + reload);
        // After the reload time the enemy holds a fresh kinematic arrow, not the one in flight.
        Assert.True(enemy.ShotArrow != arrow.gameObject && enemy.ShotArrow.GetComponent<Rigidbody2D>().isKinematic);
    }

    [Fact]
    public void TwoBodyHitsBringTheEnemyDown()
    {
        Do("level 1", "wait 1", "down 640 360", "up 700 360", "hit enemy-body");
        AnemyShootAI enemy = Find<AnemyShootAI>();
        damage body = Part<damage>("body");
        GameObject arrow = body.transform.GetChild(0).gameObject;
        GameObject blood = Object.FindObjectsOfType<Transform>().Single(t => t.gameObject.name == "blood(Clone)").gameObject;
        // The stuck arrow becomes the body's first child, and the bar fills as damage grows: 0.5
        // after one hit, 1 after the second.
        Assert.Equal("Arrow", arrow.tag);
        Assert.Equal(0.5f, enemy.health.transform.localScale.x);
        Do("wait 2");
        Gone(blood);
        Do("down 640 360", "up 700 360", "hit enemy-body");
        Assert.Equal(1f, enemy.health.transform.localScale.x);
        Assert.Matches(@"\[sound\] pain[12]", output.ToString());
        // A downed enemy stops shooting and frees its joints, and its base turns dynamic only half
        // a second later.
        Assert.False(enemy.shot || body.Base.GetComponents<FixedJoint2D>().Any(j => j.enabled));
        Do("wait 0.5");
        Assert.False(body.Base.GetComponent<Rigidbody2D>().isKinematic);
    }

    [Fact]
    public void BodyHitsCountForTheEnemyThatIsStruck()
    {
        Do("level 6", "down 640 360", "up 700 360", "hit enemy-body", "wait 1", "down 640 360", "up 700 360", "hit enemy-body");
        AnemyShootAI[] enemies = Object.FindObjectsOfType<AnemyShootAI>();
        Assert.Equal(2, enemies.Length);
        Assert.False(enemies[0].shot);
        Do("wait 0.1", "down 640 360", "up 700 360");
        damage other = Object.FindObjectsOfType<damage>().Last(d => d.gameObject.tag == "body");
        // The first enemy took both earlier hits, so the second enemy's own body is struck here
        // through Engine.Collide.
        Engine.Collide(other.gameObject, Flying("Arrow").gameObject, Vector2.right);
        Assert.Equal(0.5f, enemies[1].health.transform.localScale.x);
        // One hit must halve the second enemy's own bar and leave its joints on, not add to the
        // first enemy's count.
        Assert.True(other.Base.GetComponents<FixedJoint2D>().All(j => j.enabled));
    }

    [Fact]
    public void ThreeBodyHitsBringThePlayerDown()
    {
        GameManager gm = Find<GameManager>();
        BowMandamage body = Part<BowMandamage>("body");
        Do("level 1", "wait 1", "down 640 360", "up 700 360");
        // Each 3-second wait lets the level-1 enemy fire once, and each hit adds 0.35, giving
        // 0.35, 0.7 and 1.05.
        foreach (float bar in new[] { 0.35f, 0.7f, 1.05f })
        {
            Do("wait 3", "hit body");
            Assert.Equal(bar, gm.health.transform.localScale.x, 3);
        }
        Assert.Contains("[sound] pain3", output.ToString());
        // The third hit stops the player's aiming and frees the bow joint, and the base falls half
        // a second later.
        Assert.False(gm.forceApply || body.fj2dBow.enabled);
        Do("wait 0.5");
        Assert.False(body.Base2.GetComponent<Rigidbody2D>().isKinematic);
    }

    [Fact]
    public void FallenEnemyScoresAndFallenPlayerEndsTheGame()
    {
        // High is zeroed so one kill sets it to 1, while Total carries over between runs, so its
        // check is relative.
        PlayerPrefs.SetInt("High", 0);
        int total = PlayerPrefs.GetInt("Total");
        destroyObject kill = Find<destroyObject>();
        Do("level 2");
        AnemyShootAI first = Find<AnemyShootAI>();
        Do("fall enemy");
        Assert.Equal(total + 1, PlayerPrefs.GetInt("Total"));
        Assert.Equal(1, PlayerPrefs.GetInt("High"));
        Assert.Equal(new[] { "1", "1", (total + 1).ToString() }, new[] { kill.enemyText.text, kill.enemyTextT.text, kill.enemyTotal.text });
        Gone(first);
        AnemyShootAI next = Find<AnemyShootAI>();
        // Set by hand so the check below shows that the player's fall clears the next enemy's shot
        // flag.
        next.shot = true;
        Do("wait 0.1", "fall player");
        Assert.True(kill.GameOver.activeSelf);
        Assert.Equal(new[] { "1", "1" }, new[] { kill.CurrentScore.text, kill.BestSCore.text });
        Assert.False(next.shot);
        Assert.Contains("[ad]", output.ToString());
    }

    [Fact]
    public void RoundOneEndsAfterOneEnemyAndNextGoesOn()
    {
        GameManager gm = Find<GameManager>();
        // Round is zeroed so the saved best round after round one ends is 2, not a value left from
        // earlier.
        PlayerPrefs.SetInt("Round", 0);
        Do("level 1", "fall enemy");
        Assert.True(gm.levelPanel.activeSelf);
        Assert.Equal(2, gm.round);
        Assert.Equal(2, PlayerPrefs.GetInt("Round"));
        Assert.False(gm.forceApply);
        Do("next");
        Assert.True(!gm.levelPanel.activeSelf && gm.forceApply);
    }

    [Fact]
    public void GroundRemovesArrowsOfEitherSide()
    {
        Do("level 1", "wait 1", "down 640 360", "up 700 360");
        Rigidbody2D mine = Flying("Arrow");
        // The 3-second wait lets the enemy's first Arrow2 leave the bow before it too hits the
        // ground.
        Do("hit ground", "wait 3");
        Rigidbody2D theirs = Flying("Arrow2");
        Do("hit ground");
        Gone(mine);
        Gone(theirs);
    }

    [Fact]
    public void ReplayGoesToTheMenuAndAgainPlaysTheSameLevel()
    {
        SoundController sound = Find<SoundController>();
        Do("level 3", "fall player", "replay");
        Assert.True(Find<CanvasController>().mainpanel.activeSelf);
        Assert.Null(Find<AnemyShootAI>());
        Assert.Same(sound, Object.FindObjectsOfType<SoundController>().Single());
        Do("level 3", "fall player", "again");
        Assert.False(Find<CanvasController>().mainpanel.activeSelf);
        Assert.Equal(3, Find<GameManager>().round);
        Assert.NotNull(Find<AnemyShootAI>());
    }

    [Fact]
    public void SoundAndMusicPlayUnlessSwitchedOff()
    {
        Do("replay", "play");
        Assert.Contains("[music] backGround", output.ToString());
        Assert.Contains("[sound] btnClickSound", output.ToString());
        // 0 means on and 1 off, so with both off no bracketed line of any kind may appear after
        // the log is cleared.
        PlayerPrefs.SetInt("IsSoundOn", 1);
        PlayerPrefs.SetInt("IsMusicOn", 1);
        output.GetStringBuilder().Clear();
        Do("back", "replay");
        Assert.DoesNotContain("[", output.ToString());
    }

    [Fact]
    public void InterstitialLoadedAtStartShowsOnceAtGameOver()
    {
        Do("level 1");
        Assert.DoesNotContain("[ad]", output.ToString());
        Do("fall player");
        Assert.Single(output.ToString().Split('\n'), line => line.StartsWith("[ad] interstitial"));
    }
}
