/*
 * Turns a player arrow's collision with an enemy body part into damage: it grows that enemy's
 * health bar through AnemyShootAI.HealthBar, sticks the arrow into the part and spawns blood. On a
 * kill it stops the enemy's shooting, loosens its hinges and releases its fixed joints so the body
 * collapses. Each part finds its enemy in Start and keys the shared hit count by it, so Start must
 * run before any hit. Half a second after a kill, changeColor makes Base dynamic so the loosened
 * body drops.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Damage on enemy body parts from player arrows: the first body hit halves the bar, a second body
/// hit or any head hit kills.
/// </summary>
public class damage : MonoBehaviour
{


    private SpriteRenderer spriteR;
    /// <summary>
    /// Colour read in Start; Update eases the red hit flash back toward it.
    /// </summary>
    private Color current;
    public GameObject Base;
    private GameManager gm;
    /// <summary>
    /// How far the stuck arrow is pushed into the part along its own x axis.
    /// </summary>
    private float depth = 0.1f;
    private AnemyShootAI asAI;
    public static bool check = true;
    /// <summary>
    /// Body hits on each enemy, shared by all of its parts; each new part's Start resets its own
    /// enemy's count.
    /// </summary>
    private static Dictionary<AnemyShootAI, int> shotsCount = new Dictionary<AnemyShootAI, int>();
    private SoundController sc;
    public FixedJoint2D fj2dBow;
    public FixedJoint2D fj2dBowArm;
    public HingeJoint2D[] hinhJ;
    private bool sound = true;

    void Start()
    {
        spriteR = gameObject.GetComponent<SpriteRenderer>();
        current = spriteR.color;
        gm = FindObjectOfType<GameManager>();
        // The part must sit under an AnemyShootAI; a null key would make the dictionary indexer
        // below throw.
        asAI = GetComponentInParent<AnemyShootAI>();
        shotsCount[asAI] = 0;
        sc = FindObjectOfType<SoundController>();

    }

    void Update()
    {

        // The blend factor swings between 0 and 0.1, e.g. at Time.time 1.5 PingPong(0.15, 0.1)
        // gives 0.05, so the red fades a little each frame.
        spriteR.color = Color.Lerp(spriteR.color, current, Mathf.PingPong(Time.time * 0.1f, 0.1f));


    }

    private void OnCollisionEnter2D(Collision2D col)
    {
        // Any hit with at least one contact point counts, unlike the single-point rule on the
        // player's side.
        int numContacts = col.GetContacts(col.contacts);
       print(" its hiting");

        if (col.gameObject.tag == "Arrow" && numContacts > 0)
        {
            print("hit enemy");
            sc.Hit();
            if (gameObject.tag == "body")
            {



                spriteR.color = Color.red;


                // Freezing and re-parenting the arrow first keeps physics from moving it while it
                // is embedded.
                col.gameObject.GetComponent<Rigidbody2D>().isKinematic = true;
                col.gameObject.transform.parent = transform.parent;
                //blood


                GameObject temp = Instantiate(Resources.Load("blood", typeof(GameObject))) as GameObject;
                Vector3 pointOfCollision = col.contacts[0].point;

                temp.transform.position = pointOfCollision;
                StartCoroutine(BloodDestroy(temp));

                col.transform.parent = transform;
                col.transform.Translate(depth * Vector2.right);
                transform.parent = col.transform;
                shotsCount[asAI]++;
                print("hit body enemy");
                Destroy(col.gameObject.GetComponent<Collider2D>());

                Destroy(col.gameObject.GetComponent<Rigidbody2D>());
                // Worked run: bar 0, first body hit adds 0.5 to give 0.5; the second adds 0.5 to
                // give 1.0, so the later HealthBar(1f) adds nothing because the bar is no longer
                // below 1.
                asAI.HealthBar(0.5f);
                // A count of 2 or more means this enemy's second body hit, which kills.
                if (shotsCount[asAI] > 1)
                {
                    asAI.HealthBar(1f);
                    // The upper bound is exclusive, so rand is 1 or 2, an even pick between the
                    // two pain sounds.
                    int rand = Random.Range(1, 3);
                    if (sound)
                    {
                        if (rand == 1)
                        {
                            sc.Pain1();
                        }
                        else
                        {
                            sc.Pain2();
                        }

                        // Plays the pain sound only once per part.
                        sound = false;
                    }


                    print("hit shot body enemy");
                    // Stops the enemy shooting once it is dead.
                    asAI.shot = false;

                    JointAngleLimits2D limits;
                    limits = new JointAngleLimits2D();
                    // Opening the four limb hinges to 0 to 180 degrees lets the limbs swing loose.
                    limits.max = 180;
                    limits.min = 0;
                    hinhJ[0].limits = limits;
                    hinhJ[1].limits = limits;
                    hinhJ[2].limits = limits;
                    hinhJ[3].limits = limits;

                    FixedJoint2D[] baseJoints = Base.GetComponents<FixedJoint2D>();
                    baseJoints[0].enabled = false;
                    // Base needs at least two FixedJoint2D components, or this throws.
                    baseJoints[1].enabled = false;
                    fj2dBow.enabled = false;
                    fj2dBowArm.enabled = false;

                    Invoke("changeColor", 0.5f);
                }
            }
            else
            {
                // A head hit kills at once and leaves the body-hit count unchanged.
                asAI.shot = false;
     


                asAI.HealthBar(1f);
                int rand = Random.Range(1, 3);
                if (sound)
                {
                    if (rand == 1)
                    {
                        sc.Pain1();
                    }
                    else
                    {
                        sc.Pain2();
                    }

                    sound = false;
                }

                print("hit shot head enemy");
                col.gameObject.GetComponent<Rigidbody2D>().isKinematic = true;

                col.gameObject.transform.parent = transform.parent;
                spriteR.color = Color.red;


                // Gives the disabled joints a moment before Base is made dynamic.
                Invoke("changeColor", 0.5f);

                print("First point that collided 2: " + col.contacts[0].point);
                GameObject temp = Instantiate(Resources.Load("blood", typeof(GameObject))) as GameObject;
                Vector3 pointOfCollision = col.contacts[0].point;

                temp.transform.position = pointOfCollision;
                StartCoroutine(BloodDestroy(temp));

                col.transform.parent = transform;
                col.transform.Translate(depth * Vector2.right);
                transform.parent = col.transform;
                // On a head hit only the collider is removed; the kinematic body stays on the
                // arrow.
                Destroy(col.gameObject.GetComponent<Collider2D>());

                JointAngleLimits2D limits;
                limits = new JointAngleLimits2D();
                limits.max = 180;
                limits.min = 0;
                hinhJ[0].limits = limits;
                hinhJ[1].limits = limits;
                hinhJ[2].limits = limits;
                hinhJ[3].limits = limits;

                FixedJoint2D[] baseJoints = Base.GetComponents<FixedJoint2D>();
                baseJoints[0].enabled = false;
                baseJoints[1].enabled = false;
                fj2dBow.enabled = false;
                fj2dBowArm.enabled = false;


            }

            // The part was re-parented under the arrow, so destroying the arrow 2 s later also
            // removes this part and its children.
            StartCoroutine(BloodDestroy(col.gameObject));

        }
        
    }

    void changeColor()
    {

        // A non-kinematic Base falls under gravity now that its joints are off.
        Base.GetComponent<Rigidbody2D>().isKinematic = false;


    }

    void DestroyGameobject()
    {

        Destroy(this.gameObject);
    }

    void callForAnemy()
    {
        if(check)
        {
            check = false;
        }
        
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
    }

    /// <summary>
    /// Shared timer for the blood effect and the stuck arrow: it waits two seconds, then destroys
    /// the given object.
    /// </summary>
    IEnumerator BloodDestroy(GameObject t)
    {

        yield return new WaitForSeconds(2f);
        Destroy(t);
    }

}
