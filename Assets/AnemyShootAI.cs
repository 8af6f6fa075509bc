/*
 * Drives an enemy archer. Start places it at the spawn slot taken from GameManager.positionCount
 * and nocks an "arrow2" arrow that is parented to the arm. It then schedules addForce to repeat
 * every 3 s, or every 1.5 s from round 6. addForce only acts while the public shot flag is true.
 * It releases the held arrow along the arm's angle at a random speed, then schedules createArrow
 * to nock a new one. StRing and StRing2 are shown one at a time. FixedUpdate keeps the aim angle
 * fixed per slot, and HealthBar grows the bar's x scale.
 */
using System.Collections.Generic;
using UnityEngine;

public class AnemyShootAI : MonoBehaviour {
    public GameObject health;
    public GameObject ShotArrow;
    public GameObject Arm;
    public GameObject arrowPosition;
    public GameObject direction;
    private Rigidbody2D rb;
    private bool forceApply;
    private static Vector2 currentpos;
    /// <summary>
    /// Static, so all instances share one list, and each Start replaces it with an empty one.
    /// </summary>
    public static List<Vector2> pointsList;
    public GameObject point1, point2, point3, point4;
    public GameObject[] enemyPosition;
    public GameObject bowAnemy;
    /// <summary>
    /// Copied from gm.positionCount at Start. It picks both the spawn point and the aim angle used
    /// in FixedUpdate.
    /// </summary>
    private int slot;
    public bool shot;
    private SoundController sc;
    private GameManager gm;
    public bool rotate;
    public GameObject StRing;
    public GameObject StRing2;

    // Use this for initialization
    void Start () {
        gm = FindObjectOfType<GameManager>();
        // The bar starts empty at x scale 0 and grows toward 1 through HealthBar.
        health.transform.localScale = new Vector3(0f, 1f, 1f);
        // enemyPosition must contain an entry at index positionCount.
        slot = gm.positionCount;
        transform.position = enemyPosition[slot].transform.position;

        Vector3 temp = enemyPosition[slot].transform.position;
        temp.x -= 1f;//in order to match the arm postion
      
        Quaternion rot = direction.transform.rotation;
        direction.transform.rotation = Quaternion.Euler(rot.x, rot.y, -15);
        
        bowAnemy.transform.position = temp;
        pointsList = new List<Vector2>();


        forceApply = true;
        // The arrow is aligned with the arm and parented to it, so it follows the arm's aim until
        // it is released.
        ShotArrow = Instantiate(Resources.Load("arrow2", typeof(GameObject))) as GameObject;
        rb = ShotArrow.GetComponent<Rigidbody2D>();
        ShotArrow.transform.position = arrowPosition.transform.position;
        ShotArrow.transform.rotation = Arm.transform.rotation;
        ShotArrow.transform.parent = Arm.transform;
        // The scale is set after parenting, so it is 1 relative to the arm.
        ShotArrow.transform.localScale = new Vector3(1f, 1f, 1f);
        shot = false;
        if(gm.round<6)
        {
            // Invoked by string name, so renaming addForce would silently stop the shooting.
            InvokeRepeating("addForce", 3.0f, 3.0f);

        }
        else
        {
            InvokeRepeating("addForce", 1.5f, 1.5f);

        }
        sc = FindObjectOfType<SoundController>();



    }

    void FixedUpdate () {

        
        // Once the bar reaches 1, StRing is shown instead of StRing2 on every physics step.
        if(health.transform.localScale.x>=1f)
        {
            StRing2.SetActive(false);
            StRing.SetActive(true);
        }
        

        // The angle is reapplied every step: slot 2 aims at −15°, and slots 0 and 1 aim at +5°.
        if (slot == 2)
        {
            Quaternion rot = direction.transform.rotation;
            direction.transform.rotation = Quaternion.Euler(rot.x, rot.y, -15);
        }

        if (slot == 1)
        {
            Quaternion rot = direction.transform.rotation;
            direction.transform.rotation = Quaternion.Euler(rot.x, rot.y, 5);
        }

        if (slot == 0)
        {
            Quaternion rot = direction.transform.rotation;
            direction.transform.rotation = Quaternion.Euler(rot.x, rot.y, 5);
        }

    }

    void addForce()
    {
        // While shot is false, each repeating call does nothing and the arrow stays nocked.
        if(shot)
        {
            StRing2.SetActive(false);
            StRing.SetActive(true);
            sc.Through();
            rotate = true;
            rb.bodyType = RigidbodyType2D.Dynamic;

            float rotation = Arm.transform.eulerAngles.z;

            // Rotates Vector3.right by the arm's z angle. For example, 30° gives (0.866, 0.5, 0).
            Vector3 dir = Quaternion.AngleAxis(rotation, Vector3.forward) * Vector3.right;

            // The int overload excludes the maximum, so rand is 1 to 9. The chain maps these to
            // speeds of 2 to 18 in steps of 2, each with a 1 in 9 chance.
            int rand = Random.Range(1, 10);
            float force;

            if (rand == 1)
            {
                force = 18f;

            }
            else if (rand == 2)
            {
                force = 16f;

            }
            else if (rand == 3)
            {
                force = 14f;

            }
            else if (rand == 4)
            {
                force = 10f;
            }
            else if (rand == 5)
            {
                force = 12f;

            }
            else if (rand == 6)
            {
                force = 8f;

            }
            else if (rand == 7)
            {
                force = 6f;

            }

            else if (rand == 8)
            {
                force = 4f;
            }
            else if (rand == 9)
            {
                force = 2f;
            }
            else
            {
                force = 7f;
            }

            // The velocity is set directly, opposite to dir, so the chosen number is the launch
            // speed rather than an applied force.
            rb.velocity = -dir * force;


            if (gm.round < 6)
            {
                // The reload delay is 1 s before round 6 and 0.3 s from then on. It is shorter
                // than the repeat interval, so a new arrow is ready before the next shot.
                Invoke("createArrow", 1f);
            }
            else
            {
                Invoke("createArrow", 0.3f);
            }
           
            forceApply = false;
        }

     

    }


    private void SpinInAir()
    {

        float dx = rb.velocity.x;
        float dy = rb.velocity.y;
        float speed = Mathf.Sqrt(dx * dx + dy * dy);

        // speed is at least |dy|, so the atan2 term stays between −45° and 45°. For example, dx =
        // 0 and dy = 5 gives 45, so value is 46.
        float value = 1 + Mathf.Atan2(dy, speed) * Mathf.Rad2Deg;

    }


    /// <summary>
    /// Rebuilds the arrow the same way Start does. Reassigning rb makes the next addForce launch
    /// this new arrow, while the released one keeps flying under physics.
    /// </summary>
    void createArrow()
    {
        StRing.SetActive(false);
        StRing2.SetActive(true);
        rotate = false;
        ShotArrow = Instantiate(Resources.Load("arrow2", typeof(GameObject))) as GameObject;
        rb = ShotArrow.GetComponent<Rigidbody2D>();
        ShotArrow.transform.position = arrowPosition.transform.position;
        ShotArrow.transform.parent = Arm.transform;
        ShotArrow.transform.localScale = new Vector3(1f, 1f, 1f);
        ShotArrow.transform.rotation = Arm.transform.rotation;
        forceApply = true;
     
    }

    /// <summary>
    /// The check comes before the add, so the scale can pass 1. For example, 0.9 plus 0.35 gives
    /// 1.25, and after that further calls change nothing.
    /// </summary>
    public void HealthBar(float val)
    {

        if (health.transform.localScale.x<1f)
        {
            Vector3 scale = health.transform.localScale;
            scale.x += val;
            health.transform.localScale = scale;
        }
        
    }
}
