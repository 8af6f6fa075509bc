/*
 * Builds scene 0 from bare GameObjects and the game's own components, filling each component's
 * public fields with the objects its script expects; the prefabs are built the same way. Build is
 * the engine's scene builder and runs on every load, after the old root objects are gone, so it
 * makes everything anew. Program.Start calls RegisterPrefabs before the first load, and
 * registering takes each prefab's objects out of the scene. Rig, Arrow, Make and At are small
 * builders shared by both. The tags set here are what Program uses to find parts: body, head,
 * stick, Bowman, Arrow and Arrow2.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scene 0 and the prefabs that Resources.Load asks for, built from the game's own components and
/// wired as the scene would wire them. There is no art: objects are bare.
/// </summary>
public static class Scene0
{
    public static void Build()
    {
        // Tagged MainCamera because Camera.main looks the camera up by that tag. The z of -10
        // carries into ScreenToWorldPoint, which adds the camera's z.
        GameObject mainCamera = Make("Main Camera", null, "MainCamera");
        mainCamera.transform.position = new Vector3(0, 0, -10);
        Camera cam = mainCamera.AddComponent<Camera>();

        GameObject sound = Make("SoundController");
        SoundController sc = sound.AddComponent<SoundController>();
        // Every public AudioClip field of SoundController gets a clip named after the field, so
        // the script has one to play for each.
        foreach (FieldInfo clip in typeof(SoundController).GetFields().Where(f => f.FieldType == typeof(AudioClip)))
            clip.SetValue(sc, new AudioClip { name = clip.Name });
        sc.audioLoop = sound.AddComponent<AudioSource>();
        sc.audioPlayOneShoot = sound.AddComponent<AudioSource>();

        GameObject canvas = Make("Canvas");
        GameObject manager = Make("GameManager");
        GameManager gm = manager.AddComponent<GameManager>();
        manager.AddComponent<LineRenderer>().enabled = false;
        gm.health = Make("HealthBar", canvas);
        gm.Arm = At(Make("Arm"), -6, -1);
        // arrow is the same object as Arm, not a separate arrow.
        gm.arrow = gm.Arm;
        gm.arrowPosition = At(Make("ArrowPosition"), -5.5f, -1);
        gm.ring1 = Make("Ring1", null, null, false);
        gm.ring2 = Make("Ring2", null, null, false);
        gm.point1 = Make("Point1");
        gm.point2 = Make("Point2");
        gm.point3 = Make("Point3");
        gm.point4 = Make("Point4");
        gm.play = Make("PlayHint", canvas);
        gm.cam = cam;
        // Four backgrounds, Background1 to Background4, all start hidden.
        gm.back = Enumerable.Range(1, 4).Select(i => Make("Background" + i, null, null, false)).ToArray();
        gm.levelPanel = Make("RoundPanel", canvas, null, false);
        gm.hurdle = Make("Hurdle", null, null, false);
        gm.StRing = Make("String", null, null, false);
        gm.StRing2 = Make("String2");

        CanvasController cc = canvas.AddComponent<CanvasController>();
        cc.mainpanel = Make("MainPanel", canvas);
        cc.levelpanel = Make("LevelPanel", canvas, null, false);
        cc.GameOverpanel = Make("GameOverPanel", canvas, null, false);
        // Ten locks sit under the level panel. Each is active itself though the panel is hidden,
        // so Show counts all ten until a script hides them.
        cc.locks = Enumerable.Range(1, 10).Select(i => Make("Lock" + i, cc.levelpanel)).ToArray();

        // The kill zone sits at y -6, below the ground at y -3. Program.Fall delivers the
        // collision with it directly.
        destroyObject kill = At(Make("KillZone"), 0, -6).AddComponent<destroyObject>();
        kill.GameOver = cc.GameOverpanel;
        kill.enemyText = Make("KillsText", canvas).AddComponent<Text>();
        kill.enemyTextT = Make("HighText", canvas).AddComponent<Text>();
        kill.enemyTotal = Make("TotalText", canvas).AddComponent<Text>();
        kill.BestSCore = Make("BestScore", cc.GameOverpanel).AddComponent<Text>();
        kill.CurrentScore = Make("CurrentScore", cc.GameOverpanel).AddComponent<Text>();

        At(Make("Ground"), 0, -3).AddComponent<Basement>();

        GameObject player = At(Make("Player"), -6, -2);
        // The player's rig gets one fixed joint on its base; the enemy's gets two.
        Rig rig = new Rig(player, 1);
        foreach (string part in new[] { "body", "head" })
        {
            // Parts are tagged with their own names, which Program.Hit looks up. The body sits at
            // y -1.5 and the head at -0.8, both at the player's x of -6.
            GameObject g = At(Make(part, player, part), -6, part == "body" ? -1.5f : -0.8f);
            g.AddComponent<SpriteRenderer>();
            g.AddComponent<HingeJoint2D>();
            BowMandamage bd = g.AddComponent<BowMandamage>();
            // Both parts share the one rig, so a hit on either reaches the same joints; Base2 is
            // given the same base as Base.
            bd.Base = rig.Base;
            bd.Base2 = rig.Base;
            bd.fj2dBow = rig.Bow;
            bd.fj2dBowArm = rig.BowArm;
            bd.hinhJ = rig.Hinges;
        }
        // fall player finds this child by its Bowman tag.
        Make("Bowman", player, "Bowman");

        // adManager passes this id to its interstitial client.
        Make("AdManager").AddComponent<adManager>().adUnitId = "interstitial-stand-in";
        Make("ReviewRequest").AddComponent<iOSReviewRequest>();
    }

    public static void RegisterPrefabs()
    {
        GameObject arrow = Arrow("arrow", "Arrow");
        // Each arrow prefab gets its turning script, wired to its own body and to Tail, the only
        // child that Arrow makes.
        rotateArrow turn = arrow.AddComponent<rotateArrow>();
        turn.rb = arrow.GetComponent<Rigidbody2D>();
        turn.tail = arrow.transform.GetChild(0).gameObject;
        // Registered after wiring, so that hits and finds only see the copies the game makes.
        Engine.RegisterPrefab("arrow", arrow);

        GameObject arrow2 = Arrow("arrow2", "Arrow2");
        rotateArrow2 turn2 = arrow2.AddComponent<rotateArrow2>();
        turn2.rb = arrow2.GetComponent<Rigidbody2D>();
        turn2.tail = arrow2.transform.GetChild(0).gameObject;
        Engine.RegisterPrefab("arrow2", arrow2);

        Engine.RegisterPrefab("blood", new GameObject("blood"));

        GameObject anemy = new GameObject("anemy");
        AnemyShootAI ai = anemy.AddComponent<AnemyShootAI>();
        ai.health = Make("Bar", anemy);
        ai.Arm = At(Make("Arm", anemy), 6, -1);
        ai.arrowPosition = At(Make("ArrowPosition", anemy), 5.5f, -1);
        ai.direction = Make("Direction", anemy);
        ai.bowAnemy = Make("Bow", anemy);
        ai.StRing = Make("String", anemy, null, false);
        ai.StRing2 = Make("String2", anemy);
        // Three spawn points under the enemy, at x 4.5, 6 and 7.5 and y -2, travel with every copy
        // of the prefab.
        ai.enemyPosition = new[] { 4.5f, 6, 7.5f }.Select(x => At(Make("Spawn", anemy), x, -2)).ToArray();
        Rig rig = new Rig(anemy, 2);
        foreach (string part in new[] { "body", "head" })
        {
            GameObject g = At(Make(part, anemy, part), 6, part == "body" ? -1.5f : -0.8f);
            g.AddComponent<SpriteRenderer>();
            // Enemy parts carry damage instead of BowMandamage and get no hinge; the component
            // type is how Hit tells enemy-body from body.
            damage d = g.AddComponent<damage>();
            d.Base = rig.Base;
            d.fj2dBow = rig.Bow;
            d.fj2dBowArm = rig.BowArm;
            d.hinhJ = rig.Hinges;
        }
        // The lowercase tag stick is what fall enemy looks for.
        Make("Stick", anemy, "stick");
        Engine.RegisterPrefab("anemy", anemy);
    }

    /// <summary>
    /// The joints that hold an archer up: a base with its fixed joints and body, the bow's and the
    /// bow arm's joints, and four limb hinges.
    /// </summary>
    class Rig
    {
        public GameObject Base;
        public FixedJoint2D Bow, BowArm;
        public HingeJoint2D[] Hinges;

        /// <summary>
        /// baseJoints sets how many fixed joints Base gets: 1 for the player and 2 for the enemy.
        /// The base's body is kinematic and the bow's body has no gravity.
        /// </summary>
        public Rig(GameObject archer, int baseJoints)
        {
            Base = Make("Base", archer);
            for (int i = 0; i < baseJoints; i++)
                Base.AddComponent<FixedJoint2D>();
            Base.AddComponent<Rigidbody2D>().isKinematic = true;
            GameObject bow = Make("BowJoint", archer);
            Bow = bow.AddComponent<FixedJoint2D>();
            bow.AddComponent<Rigidbody2D>().gravityScale = 0;
            BowArm = Make("BowArm", archer).AddComponent<FixedJoint2D>();
            Hinges = Enumerable.Range(1, 4).Select(i => Make("Limb" + i, archer).AddComponent<HingeJoint2D>()).ToArray();
        }
    }

    /// <summary>
    /// Arrow prefabs start kinematic, which Program.Hit reads as not yet flying. Each has a
    /// collider and a hidden Tail child that the turning scripts take as GetChild(0).
    /// </summary>
    static GameObject Arrow(string name, string tag)
    {
        GameObject arrow = Make(name, null, tag);
        arrow.AddComponent<Rigidbody2D>().isKinematic = true;
        arrow.AddComponent<Collider2D>();
        Make("Tail", arrow, null, false);
        return arrow;
    }

    /// <summary>
    /// A null parent leaves a root object, which a scene load destroys along with its children. A
    /// null tag keeps the default, and active false hides the object, so Awaken skips it.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, string tag = null, bool active = true)
    {
        GameObject g = new GameObject(name);
        g.transform.parent = parent?.transform;
        g.tag = tag ?? g.tag;
        g.SetActive(active);
        return g;
    }

    /// <summary>
    /// Sets the world position and hands back the same object, so it can wrap Make.
    /// </summary>
    static GameObject At(GameObject g, float x, float y)
    {
        g.transform.position = new Vector3(x, y, 0);
        return g;
    }
}
