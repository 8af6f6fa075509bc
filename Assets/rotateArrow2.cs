/*
 * Turns each enemy arrow to face along its flight path. It latches on the first frame
 * AnemyShootAI.rotate is true and follows its velocity every frame after that, mirroring
 * rotateArrow by using yRot and -angle.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class rotateArrow2 : MonoBehaviour {
	public Rigidbody2D rb;
	AnemyShootAI ai;
	public GameObject tail;
	int rotating=0;
	// Use this for initialization
	void Start () {
		ai = FindObjectOfType<AnemyShootAI> ();
	}

	// Update is called once per frame
	void Update () {
		if (ai.rotate == true && GetComponent<Rigidbody2D> () != null) {
			Vector3 velo = (Vector3)GetComponent<Rigidbody2D> ().velocity;
			float angle = Mathf.Atan2 (velo.y, velo.x) * Mathf.Rad2Deg;
			float yRot = Mathf.Atan2 (velo.z, velo.x) * Mathf.Rad2Deg;
			// A velocity of (-3, 3) gives angle 135 and yRot 180, so eulerAngles becomes (0, 180,
			// -135).
			transform.eulerAngles = new Vector3 (0, yRot, -angle);
			tail.SetActive (true);
			rotating = 1;
		} 
		
		if (rotating == 1 && GetComponent<Rigidbody2D> () != null) {
			Vector3 velo = (Vector3)GetComponent<Rigidbody2D> ().velocity;
			float angle = Mathf.Atan2 (velo.y, velo.x) * Mathf.Rad2Deg;
			float yRot = Mathf.Atan2 (velo.z, velo.x) * Mathf.Rad2Deg;
			transform.eulerAngles = new Vector3 (0, yRot, -angle);
			tail.SetActive (true);
		}
	}
}
