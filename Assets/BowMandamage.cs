/*
 * Handles "Arrow2" arrows hitting parts of the bowman's ragdoll. Each hit turns the part red, and
 * Update fades it back to its starting colour. The arrow is embedded in the part, a "blood" prefab
 * is spawned at the contact point, and both the arrow and the blood are destroyed after 2 s. Parts
 * tagged "body" count hits in a static counter shared by all parts. The third body hit, or any hit
 * on a part not tagged "body", loosens the hinge limits, frees the bow and the base joint, fills
 * the GameManager health bar and clears gm.forceApply. changeColor later makes Base2
 * non-kinematic.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BowMandamage : MonoBehaviour {

    private SpriteRenderer spriteR;
    private Color current;
    public GameObject Base;
    public GameObject Base2;
    private float depth = 0.1f;
    private AnemyShootAI asAI;
     public static bool check = true;
    /// <summary>
    /// Static, so hits on different body parts add to one total. Each part's Start resets it to 0.
    /// </summary>
    private static int shotsCount = 0;
    private SoundController sc;
    private GameManager gm;
    public FixedJoint2D fj2dBow;
    public FixedJoint2D fj2dBowArm;
    public HingeJoint2D[] hinhJ;

    void Start () {
        spriteR = gameObject.GetComponent<SpriteRenderer>();
        current = spriteR.color;
        asAI = FindObjectOfType<AnemyShootAI>();
        sc = FindObjectOfType<SoundController>();
        gm = FindObjectOfType<GameManager>();
        shotsCount = 0;
	}
	
	// Update is called once per frame
	void Update () {

        // PingPong(t·0.1, 0.1) stays between 0 and 0.1, so each frame moves the colour at most 10%
        // toward current, and the red fades over many frames.
        spriteR.color = Color.Lerp(spriteR.color, current, Mathf.PingPong(Time.time * 0.1f, 0.1f));
    }


    private void OnCollisionEnter2D(Collision2D col)
    {
        print(" its hiting bowman");

        // GetContacts fills the contacts array and returns the contact count. Only hits that touch
        // at exactly one point are handled.
        int numContacts = col.GetContacts(col.contacts);
        if (col.gameObject.tag == "Arrow2" && numContacts == 1)
        {
            print("hit");
           
            sc.Hit();
            if (gameObject.tag == "body")
            {
                spriteR.color = Color.red;


                // Making the arrow kinematic stops physics from moving it while it is being
                // embedded.
                col.gameObject.GetComponent<Rigidbody2D>().isKinematic = true;
                col.gameObject.transform.parent = transform.parent;
                //blood


                GameObject temp = Instantiate(Resources.Load("blood", typeof(GameObject))) as GameObject;
                Vector3 pointOfCollision = col.contacts[0].point;

                temp.transform.position = pointOfCollision;
                StartCoroutine(BloodDestroy(temp));

                col.transform.parent = transform;
                // Translate works in the arrow's own space by default, so this pushes it 0.1 along
                // its local x axis, into the part.
                col.transform.Translate(depth * Vector2.right);
                transform.parent = col.transform;
                shotsCount++;
                print("hit body");
                // Removing the collider and rigidbody stops the stuck arrow from colliding or
                // falling.
                Destroy(col.gameObject.GetComponent<Collider2D>());

                Destroy(col.gameObject.GetComponent<Rigidbody2D>());
                // Each body hit adds 0.35 to the bar. After three hits the total is 1.05, and then
                // 1 more is added.
                gm.HealthBar(0.35f);
                // True from the third body hit on, because shotsCount is 3 at that point.
                if (shotsCount > 2)
                {
                    gm.HealthBar(1f);
                    print("hit shot body");
                    sc.Pain3();
                    
                    GetComponent<HingeJoint2D>().enabled = false;
                    gm.forceApply = false;

                    JointAngleLimits2D limits;
                    limits = new JointAngleLimits2D();
                    // Body kills allow hinge angles from 0 to 180°. Head kills allow 0 to 360°.
                    limits.max = 180;
                    limits.min = 0;
                    hinhJ[0].limits = limits;
                    hinhJ[1].limits = limits;
                    hinhJ[2].limits = limits;
                    hinhJ[3].limits = limits;

                    // Base needs at least one FixedJoint2D. Disabling the first one detaches the
                    // figure from its base.
                    FixedJoint2D[] baseJoints = Base.GetComponents<FixedJoint2D>();
                    baseJoints[0].enabled = false;
                    fj2dBow.enabled = false;
                    // Setting gravityScale to 1 lets the released bow fall.
                    fj2dBow.GetComponent<Rigidbody2D>().gravityScale = 1f;
                    fj2dBowArm.enabled = false;

                    Invoke("changeColor", 0.5f);



                }
              

            }
            else
            {

                // Any Arrow2 hit on a part not tagged "body" is fatal straight away, with no hit
                // counting.
                print("hit Head");


                gm.forceApply = false;
                gm.HealthBar(1f);
                sc.Pain3();
                GetComponent<HingeJoint2D>().enabled = false;
                col.gameObject.GetComponent<Rigidbody2D>().isKinematic = true;

                col.gameObject.transform.parent = transform.parent;
                spriteR.color = Color.red;


                Invoke("changeColor", 1f);

                print("First point that collided 2: " + col.contacts[0].point);
                GameObject temp = Instantiate(Resources.Load("blood", typeof(GameObject))) as GameObject;
                print("Points Are:" + col.contacts[0]);
                Vector3 pointOfCollision = col.contacts[0].point;

                temp.transform.position = pointOfCollision;
                StartCoroutine(BloodDestroy(temp));

                col.transform.parent = transform;
                col.transform.Translate(depth * Vector2.right);
                transform.parent = col.transform;

                Destroy(col.gameObject.GetComponent<Rigidbody2D>());
                Destroy(col.gameObject.GetComponent<Collider2D>());

                JointAngleLimits2D limits;
                limits = new JointAngleLimits2D();
                limits.max = 360;
                limits.min = 0;
                hinhJ[0].limits = limits;
                hinhJ[1].limits = limits;
                hinhJ[2].limits = limits;
                hinhJ[3].limits = limits;

                FixedJoint2D[] baseJoints = Base.GetComponents<FixedJoint2D>();
              
                baseJoints[0].enabled = false;
                fj2dBow.enabled = false;
                fj2dBow.GetComponent<Rigidbody2D>().gravityScale = 1f;
                fj2dBowArm.enabled = false;


                Invoke("changeColor", 0.5f);



            }

            // The arrow is destroyed 2 s after the hit, as the blood is.
            StartCoroutine(BloodDestroy(col.gameObject));

        }

     

    }

    /// <summary>
    /// Turns off Base2's isKinematic so physics can move it. It runs through Invoke after a fatal
    /// hit.
    /// </summary>
    void changeColor()
    {


       
        Base2.GetComponent<Rigidbody2D>().isKinematic = false;


    }

    void GameOver()
    {
    }

    /// <summary>
    /// Waits 2 s, then destroys the given object. It is used for both the blood and the arrow.
    /// </summary>
    IEnumerator BloodDestroy(GameObject t)
    {

        yield return new WaitForSeconds(2f);
        Destroy(t);
    }
}
