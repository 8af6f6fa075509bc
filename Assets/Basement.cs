using UnityEngine;

public class Basement : MonoBehaviour {

    // Use this for initialization

    private void Start()
    {
        
    }

    // Update is called once per frame
    void Update () {
		
	}

    /// <summary>
    /// Removes any arrow from either side that hits the ground.
    /// </summary>
    private void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.tag == "Arrow2")
        {
            Destroy(col.gameObject);
        }

        if (col.gameObject.tag == "Arrow")
        {
            Destroy(col.gameObject);

        }

    }
}
