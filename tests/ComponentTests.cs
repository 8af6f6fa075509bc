/*
 * Drives three game scripts directly through the engine stub and checks what they print and how
 * they move objects. The store-review test zeroes a static counter by reflection, then loops game
 * over and restart four times, reading the log before each pass. The other two build their objects
 * inactive, fill the script's fields by hand and only then call SetActive(true), so the Awake and
 * OnEnable that SetActive starts see a complete object. Pointer, clicks and time come from
 * Engine.SetPointer, direct handler calls and Engine.Run.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Jobs 13 to 15. Scene 0 holds neither ImageMovement nor AnemyAI, so their tests do the host's part:
/// an object with the component and the fields that the script uses.
/// </summary>
public class ComponentTests : GameTest
{
    [Fact]
    public void StoreReviewIsAskedAtTheLoadAfterTheFourthGameOver()
    {
        // A static field keeps its value between tests in one process, so it is zeroed here before
        // counting game overs.
        typeof(destroyObject).GetField("count", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0);
        Do("level 1");
        for (int gameOvers = 1; gameOvers <= 4; gameOvers++)
        {
            // This is checked before each game over, so the prompt must stay absent through the
            // first three and appear only after the fourth restart.
            Assert.DoesNotContain("[store]", output.ToString());
            Do("fall player", "again");
        }
        Assert.Contains("[store] review requested", output.ToString());
    }

    [Fact]
    public void ImageFollowsThePointerAndFlipsOnceOnClick()
    {
        GameObject card = Inactive("card");
        card.AddComponent<Image>();
        ImageMovement image = card.AddComponent<ImageMovement>();
        GameObject face = Inactive("face");
        face.transform.parent = card.transform;
        card.SetActive(true);
        Engine.SetPointer(new Vector3(300, 200, 0), true);
        image.OnBeginDrag(new PointerEventData());
        image.OnDrag(new PointerEventData());
        Assert.Equal(new Vector3(300, 200, 0), card.transform.position);
        // The card follows the pointer on the drag and again when the drag ends, not only while
        // dragging.
        Engine.SetPointer(new Vector3(400, 250, 0), false);
        image.OnEndDrag(new PointerEventData());
        Assert.Equal(new Vector3(400, 250, 0), card.transform.position);
        image.OnPointerClick(new PointerEventData());
        Engine.Run(0.5f);
        Assert.True(face.activeSelf);
        Assert.Equal(1, (card.transform.rotation * Vector3.right).x, 3);
        // With the face hidden by hand, a second click must not show it again, because only the
        // first click flips.
        face.SetActive(false);
        image.OnPointerClick(new PointerEventData());
        Engine.Run(0.5f);
        Assert.False(face.activeSelf);
    }

    [Fact]
    public void OlderEnemyTakesTheNextSlotAndFiresArrowsAtItsTarget()
    {
        Do("level 1");
        GameObject[] slots = Enumerable.Range(0, 3).Select(i => new GameObject("slot")).ToArray();
        // The slots sit at x 4, 5 and 6, so an enemy's slot can be read back from its x alone.
        for (int i = 0; i < 3; i++)
            slots[i].transform.position = new Vector3(4 + i, -2, 0);
        AnemyAI[] enemies = Enumerable.Range(0, 3).Select(i =>
        {
            AnemyAI ai = Inactive("anemy").AddComponent<AnemyAI>();
            ai.enemyPosition = slots;
            ai.bowAnemy = new GameObject("bow");
            ai.startPosition = new GameObject("start");
            ai.gameObject.SetActive(true);
            return ai;
        }).ToArray();
        Engine.Run(0.02f);
        int[] taken = enemies.Select(ai => Array.FindIndex(slots, s => s.transform.position.x == ai.transform.position.x)).ToArray();
        // Example: if the first enemy took slot 1, the next two must take 2 and 0, wrapping round
        // by % 3.
        Assert.Equal(new[] { (taken[0] + 1) % 3, (taken[0] + 2) % 3 }, taken.Skip(1));
        // The bow is placed 1.7 left of the first enemy's slot: for slot 0 at x 4 that is 2.3.
        Assert.Equal(4 + taken[0] - 1.7f, enemies[0].bowAnemy.transform.position.x, 3);

        AnemyAI shooter = enemies[0];
        shooter.targetPosition = new Vector3(10, -5, 0);
        shooter.RealeaseBulletAI();
        Rigidbody2D arrow = shooter.currentBullet.GetComponent<Rigidbody2D>();
        Assert.Equal(RigidbodyType2D.Dynamic, arrow.bodyType);
        // Level from the start with speed v, the arrow falls 5 over 10: v = sqrt(9.81 * 10 * 10 / (2 * 5)).
        Assert.Equal(Math.Sqrt(98.1), arrow.velocity.x, 3);
        Assert.Equal(0, arrow.velocity.y, 3);
        // The arrow, not the enemy, turns onto its path, its right side pointing back as rotateArrow2 turns it.
        Assert.Equal(-1, (arrow.transform.rotation * Vector3.right).x, 3);
        Assert.Equal(Quaternion.identity, shooter.transform.rotation);

        // The start point is moved off the origin so the spawn position check below cannot pass by
        // chance.
        shooter.startPosition.transform.position = new Vector3(1, 2, 0);
        shooter.RealeaseBullet();
        Assert.Equal("Arrow2", shooter.currentBullet.tag);
        Assert.Equal(8, shooter.currentBullet.layer);
        Assert.Equal(new Vector3(1, 2, 0), shooter.currentBullet.transform.position);
    }

    static GameObject Inactive(string name)
    {
        GameObject g = new GameObject(name);
        g.SetActive(false);
        return g;
    }
}
