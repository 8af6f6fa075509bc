using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The start: does the engine's part for scene 0, one command a line from standard input. Touches
/// and buttons take one step of 0.02 s; the physics engine's reports are typed as hit and fall.
/// </summary>
public static class Program
{
    const string Help = @"commands:
  play | back | level N | next | replay | again   the buttons
  down X Y | move X Y | up X Y                     a touch at screen pixel X, Y (1280 x 720)
  wait S                                           S seconds go by
  hit enemy-body | enemy-head | body | head | ground   the newest flying arrow strikes that part
  fall enemy | fall player                         the enemy's stick or the Bowman reaches the kill zone
  show                                             what the screen shows";

    public static void Main()
    {
        Start();
        Console.WriteLine(Help);
        // The loop ends when ReadLine gives null at the end of input.
        for (string line; (line = Console.ReadLine()) != null;)
            Command(line);
    }

    /// <summary>
    /// Registers the prefabs and loads scene 0, then runs the step in which its objects start; a
    /// button that reloads the scene does the same.
    /// </summary>
    public static void Start()
    {
        Scene0.RegisterPrefabs();
        Engine.SceneBuilder = Scene0.Build;
        SceneManager.LoadScene(0);
        // Two steps are needed. The load happens in the first step's Flush, which builds and
        // awakens the scene. Only the second step calls Start on the new behaviours, ahead of
        // their first FixedUpdate.
        Engine.Run(2 * Engine.StepTime);
    }

    public static void Command(string line)
    {
        // Repeated spaces give no empty words, and a blank line gives no words at all, so
        // FirstOrDefault yields null and falls to the help.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        CanvasController cc = UnityEngine.Object.FindObjectOfType<CanvasController>();
        GameManager gm = UnityEngine.Object.FindObjectOfType<GameManager>();
        try
        {
            switch (words.FirstOrDefault())
            {
                case "play": cc.playGame(); break;
                case "back": cc.Back(); break;
                case "level": cc.LevelGame(int.Parse(words[1])); break;
                case "next": gm.startNextRound(); break;
                case "replay": cc.replay(); break;
                case "again": cc.PlayCurrent(); break;
                case "down":
                case "move":
                case "up":
                    // A move with no button held counts as a fresh press, because SetPointer
                    // raises down whenever a press is new. So down then move gives a press and
                    // then a drag, and up releases it.
                    Engine.SetPointer(new Vector3(float.Parse(words[1]), float.Parse(words[2]), 0), words[0] != "up");
                    break;
                // wait runs its own steps and skips the single step at the end. Run rounds S /
                // 0.02 and runs at least one step, so wait 1 gives 50 steps and wait 0 gives one.
                case "wait": Engine.Run(float.Parse(words[1])); return;
                case "hit": Hit(words[1]); break;
                case "fall": Fall(words[1]); break;
                case "show": Show(cc, gm); return;
                default: Console.WriteLine(Help); return;
            }
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
        {
            // Bad numbers and missing arguments print the help, while the ArgumentException that
            // Hit and Fall throw prints its own message. Either way no time passes.
            Console.WriteLine(e is ArgumentException ? e.Message : Help);
            return;
        }
        // Every other command is followed by one step so its effects play out. replay and again
        // get two steps, matching the load-then-start pattern of Start.
        Engine.Run(words[0] == "replay" || words[0] == "again" ? 2 * Engine.StepTime : Engine.StepTime);
    }

    /// <summary>
    /// The newest flying arrow of the side that shoots at the part strikes it: the player's at the
    /// enemy (the first one), the enemy's at the player, either at the ground.
    /// </summary>
    static void Hit(string part)
    {
        // The player's arrows carry the tag Arrow and the enemy's Arrow2, as Scene0 tags the
        // prefabs; the ground accepts either.
        string[] sides = part == "ground" ? new[] { "Arrow", "Arrow2" } : part.StartsWith("enemy-") ? new[] { "Arrow" } : new[] { "Arrow2" };
        // For enemy-body the six-letter prefix is cut off, leaving body, the tag of a damage part.
        // Player parts share those tags but carry BowMandamage instead. An unknown word finds
        // nothing and gives "no such part".
        GameObject target = part == "ground" ? FindObject<Basement>(null)
            : part.StartsWith("enemy-") ? FindObject<damage>(part.Substring(6)) : FindObject<BowMandamage>(part);
        // A kinematic body counts as not flying, since arrow prefabs start kinematic. The last
        // match in FindObjectsOfType's order is taken.
        Rigidbody2D arrow = UnityEngine.Object.FindObjectsOfType<Rigidbody2D>()
            .LastOrDefault(rb => !rb.isKinematic && sides.Contains(rb.gameObject.tag));
        if (target == null || arrow == null)
            throw new ArgumentException(target == null ? "no such part" : "no arrow in flight");
        Engine.Collide(target, arrow.gameObject, target.transform.position);
    }

    static void Fall(string who)
    {
        // stick is the tag of the enemy prefab's Stick child, and Bowman the tag of the player's
        // child.
        string tag = who == "enemy" ? "stick" : who == "player" ? "Bowman" : throw new ArgumentException("fall enemy or fall player");
        // Every GameObject has a Transform, so asking for Transform finds any object with the tag.
        GameObject fallen = FindObject<Transform>(tag) ?? throw new ArgumentException("no " + who + " to fall");
        Engine.Collide(FindObject<destroyObject>(null), fallen, fallen.transform.position);
    }

    static GameObject FindObject<T>(string tag) where T : Component
    {
        // Returns the first object that has a T and, unless tag is null, that tag; it gives null
        // when nothing matches.
        return UnityEngine.Object.FindObjectsOfType<T>().Select(c => c.gameObject).FirstOrDefault(g => tag == null || g.tag == tag);
    }

    static void Show(CanvasController cc, GameManager gm)
    {
        destroyObject kill = UnityEngine.Object.FindObjectOfType<destroyObject>();
        AnemyShootAI enemy = UnityEngine.Object.FindObjectOfType<AnemyShootAI>();
        GameObject[] panels = { cc.mainpanel, cc.levelpanel, gm.levelPanel, cc.GameOverpanel };
        // Active panels are named in the array's order. Locks are counted by activeSelf, so locks
        // under the hidden level panel still count.
        Console.WriteLine("panels: " + string.Join(", ", panels.Where(p => p.activeInHierarchy).Select(p => p.name))
            + "; levels locked: " + cc.locks.Count(l => l.activeSelf));
        Console.WriteLine("kills " + kill.enemyText.text + ", high " + kill.enemyTextT.text + ", total " + kill.enemyTotal.text
            + "; game over: score " + kill.CurrentScore.text + ", best " + kill.BestSCore.text);
        // Bars show their x scale to two decimals; the enemy's bar is a dash while no enemy
        // exists.
        Console.WriteLine("player bar " + gm.health.transform.localScale.x.ToString("F2") + ", enemy bar "
            + (enemy == null ? "-" : enemy.health.transform.localScale.x.ToString("F2")) + "; round " + gm.round);
    }
}
