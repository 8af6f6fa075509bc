/*
 * Turns each player arrow to face along its flight path. On the first frame GameManager.rotate is
 * true, rotating latches to 1. From then on the arrow follows its velocity every frame, even after
 * createArrow clears rotate.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class rotateArrow : MonoBehaviour {
	public Rigidbody2D rb;
	GameManager gm;
	public GameObject tail;
	int rotating=0;
	// Use this for initialization
	void Start () {
		gm=FindObjectOfType<GameManager>();
	}

	// Update is called once per frame
	void Update () {
		if (gm.rotate == true && GetComponent<Rigidbody2D> () != null) {
			Vector3 velo = (Vector3)GetComponent<Rigidbody2D> ().velocity;
			// A velocity of (3, 3) gives z = 45. velo.z is 0 after the 2D cast, so yRot is 0 for
			// rightward flight and 180 for leftward flight.
			float angle = Mathf.Atan2 (velo.y, velo.x) * Mathf.Rad2Deg;
			float yRot = Mathf.Atan2 (velo.z, velo.x) * Mathf.Rad2Deg;
			transform.eulerAngles = new Vector3 (0, -yRot, angle);
			tail.SetActive (true);
			rotating = 1;
		} 
		
		if (rotating == 1 && GetComponent<Rigidbody2D> () != null) {
			Vector3 velo = (Vector3)GetComponent<Rigidbody2D> ().velocity;
			float angle = Mathf.Atan2 (velo.y, velo.x) * Mathf.Rad2Deg;
			float yRot = Mathf.Atan2 (velo.z, velo.x) * Mathf.Rad2Deg;
			transform.eulerAngles = new Vector3 (0, -yRot, angle);
			tail.SetActive (true);
		}
	}
}
