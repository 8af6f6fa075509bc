/*
 * Places an enemy at one of three spawn points in turn and can launch an arrow on a ballistic arc
 * toward targetPosition. Start reads the static nextSlot, so the enemies created one after another
 * take points 0, 1 and 2, then wrap. RealeaseBulletAI spawns the "arrow2" prefab at startPosition
 * and solves for the launch speed that makes an arc at angle theta pass through the target. It
 * then sets the arrow's rigidbody velocity and rotation to match that arc.
 */
using UnityEngine;

public class AnemyAI : MonoBehaviour
{
    public GameObject currentBullet;
    public GameObject startPosition;
    float cosOfTheta, sinOfTheta, distanceBetweenThem, halfOfGravity, lhs, rhs, velocityMagnitude;
    public GameObject[] enemyPosition;
    public GameObject bowAnemy;
    private Vector2 velocity;
    public Vector3 targetPosition;
    float theta;
    /// <summary>
    /// Static, so every instance shares one counter, which cycles through 0, 1 and 2.
    /// </summary>
    private static int nextSlot = 0;

    void Start()
    {
       
        // enemyPosition needs at least three entries, because nextSlot reaches index 2.
        transform.position = enemyPosition[nextSlot].transform.position;
        Vector3 temp = enemyPosition[nextSlot].transform.position;
        temp.x -= 1.7f; //in order to match the arm postion
        bowAnemy.transform.position = temp;
        nextSlot++;

        // After the third spawn the counter reaches 3 and goes back to 0.
        if (nextSlot>2)
        {
            nextSlot = 0;
        }


    }

   


    /// <summary>
    /// Loads the prefab asset itself, not an instance; callers must Instantiate it.
    /// </summary>
    public GameObject GetActiveBullet()
    {
        return Resources.Load("arrow2", typeof(GameObject)) as GameObject;
    }

    public void RealeaseBullet()
    {
        GameObject bullet = GetActiveBullet();
        this.currentBullet = Instantiate(bullet, this.startPosition.transform.position, Quaternion.identity);
        currentBullet.layer = 8;
    }

    public void RealeaseBulletAI()
    {
        print("in");
        this.currentBullet = Resources.Load("arrow2", typeof(GameObject)) as GameObject;
        currentBullet = Instantiate(currentBullet, this.startPosition.transform.position, Quaternion.identity);
        print("out");
        // theta is read as degrees and converted in place to radians.
        theta *= Mathf.Deg2Rad;
        cosOfTheta = Mathf.Cos(theta);
        sinOfTheta = Mathf.Sin(theta);

        // Only the x coordinates are compared, so this is the absolute horizontal gap d.
        distanceBetweenThem = Vector3.Distance(new Vector3(currentBullet.transform.position.x, 0, 0), new Vector3(targetPosition.x, 0, 0));
        print("distance is " + distanceBetweenThem);

        // From y = x·tanθ − g·x²/(2v²cos²θ) it follows that v² = (−g/2·d²) / (cos²θ·(dy −
        // d·tanθ)). lhs is the denominator and rhs is the numerator.
        halfOfGravity = -Physics2D.gravity.magnitude / 2;

        lhs = sinOfTheta * distanceBetweenThem;
        lhs = lhs / cosOfTheta;
        lhs = targetPosition.y - currentBullet.transform.position.y - lhs;
        lhs = Mathf.Pow(cosOfTheta, 2) * lhs;

        rhs = halfOfGravity * Mathf.Pow(distanceBetweenThem, 2);

        // Example: θ = 45°, d = 10, dy = 0, g = 9.81 gives lhs = 0.5·(0 − 10) = −5 and rhs =
        // −490.5. So v² = 98.1 and v ≈ 9.9.
        velocityMagnitude = rhs / lhs;
        // Mathf.Sqrt of a negative number gives NaN, so the ratio's absolute value is used.
        velocityMagnitude = Mathf.Sqrt(Mathf.Abs(velocityMagnitude));
        velocity = new Vector2(velocityMagnitude * cosOfTheta, velocityMagnitude * sinOfTheta);
        Rigidbody2D rb = currentBullet.GetComponent<Rigidbody2D>();
        rb.bodyType = RigidbodyType2D.Dynamic;
        rb.velocity = velocity;

        // LookRotation points the z axis along the velocity. The extra FromToRotation turns
        // forward onto right, so the sprite's x axis faces the direction of travel.
        Quaternion rotateToTraj = Quaternion.LookRotation(velocity);
        rotateToTraj *= Quaternion.FromToRotation(Vector3.forward, Vector3.right);
        currentBullet.transform.rotation = rotateToTraj;
    }

    



}
