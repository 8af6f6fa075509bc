/*
 * Runs the player's shooting and the round flow. A press marks startpos and shows ring1, dragging
 * draws a line out to ring2, and release launches the arrow held on Arm through addForce. After
 * 0.1 s addForce calls createArrow, which hangs a new arrow on Arm and sets forceApply again.
 * forceApply gates all input, rotate is read by rotateArrow, and asAI.shot is set on each press.
 * createAnemy spawns enemies and ends rounds by showing levelPanel and clearing forceApply;
 * startNextRound hides the panel and turns shooting back on.
 */
using UnityEngine;
using System.Collections.Generic; 
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

public class GameManager : MonoBehaviour {

	public GameObject health;
	private GameObject ShotArrow;
	public GameObject Arm;
	public GameObject arrow;
	public GameObject arrowPosition;
	public GameObject ring1;
	public GameObject ring2;
	private Rigidbody2D rb;
	public bool forceApply;
	private float length;
	private bool SW;
	private Vector3 final;
	static Vector2 startpos;
	static Vector2 endpos;
	static Vector2 currentpos;
	/// <summary>
	/// Start assigns a new list, and Update adds only positions that are not already in it.
	/// </summary>
	public static List<Vector2> pointsList;
	public GameObject point1;
	public GameObject point2;
	public GameObject point3;
	public GameObject point4;
	public GameObject play;
	private Vector3 rePos;
	SoundController sc;
	Vector3 screenSize;
	public Camera cam;
	public GameObject[] back;
	AnemyShootAI asAI;
	CanvasController cc;
	public int round=1;
	public bool rotate;
	private LineRenderer lr;
	private bool linedraw;
	/// <summary>
	/// Counts enemies spawned since the last round ended; createAnemy compares it with each round's
	/// target and then resets it to 0.
	/// </summary>
	int spawnedThisRound;
	public GameObject levelPanel;
	/// <summary>
	/// Holds the last spawn pick, from 0 to 2; the next pick must differ from it.
	/// </summary>
	public int positionCount;
	public GameObject hurdle;
	public GameObject StRing;
	public GameObject StRing2;
	public int enemycount;

	void Start(){
		cc = FindObjectOfType<CanvasController> ();
		linedraw = false;
		lr = GetComponent<LineRenderer>();
		pointsList = new List<Vector2>();
		health.transform.localScale=new Vector3(0,1,1);
	
		// With int arguments Random.Range excludes the upper bound, so choose is 0 to 3 and back
		// needs at least four entries.
		int choose = Random.Range (0,4);
		back [choose].transform.gameObject.SetActive (true);
		// This is the world x of the top-right screen corner. Below 7 the camera uses size 6.5 and
		// the background is enlarged; above 7 it uses size 5; at exactly 7 the camera is left
		// unchanged.
		screenSize = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width,Screen.height,0f));
		if(screenSize.x < 7f)
		{
			cam.orthographicSize=6.5f;
			if(choose==1)
				{
					back[choose].transform.localScale = new Vector3(1.25f,1.25f,1.25f);
			}
			else
				{
					back[choose].transform.localScale = new Vector3(1.1f,1.1f,1.1f);
				}
			
		}
		else if(screenSize.x > 7f)
		{
			cam.orthographicSize=5f;
		}
		// rb must point at this arrow before the first release reaches addForce.
		ShotArrow = Instantiate(Resources.Load("arrow", typeof(GameObject))) as GameObject;
		rb = ShotArrow.GetComponent<Rigidbody2D>();
		ShotArrow.transform.position = arrowPosition.transform.position;
		ShotArrow.transform.rotation = Arm.transform.rotation;
		Vector3 arrowPos=ShotArrow.transform.position;
		arrowPos.y=arrowPos.y-0.05f;
		ShotArrow.transform.position=arrowPos;
		ShotArrow.transform.parent = Arm.transform;
		ShotArrow.transform.localScale = new Vector3(1, 1, 1);
		rePos = point3.transform.position;
		sc = FindObjectOfType<SoundController> ();
		asAI = FindObjectOfType<AnemyShootAI> ();
		// Both calls set the clip on the same looping source, so backGround is the track that
		// keeps playing.
		sc.BackGround ();
		sc.BackGround2 ();
	}
	void Update () {
		// Looked up again each frame, so the reference follows whichever AnemyShootAI currently
		// exists.
		asAI = FindObjectOfType<AnemyShootAI> ();

		if (forceApply==true) {
			if (Input.GetMouseButtonDown (0)) {
				play.SetActive (false);
				asAI.shot = true;
				startpos = Camera.main.ScreenToWorldPoint (Input.mousePosition);
				Quaternion rot = arrow.transform.rotation;
				// Tilts by -10 degrees per world unit of pointer height; a press at y = -2 gives z
				// = 20.
				arrow.transform.rotation = Quaternion.Euler (rot.x, rot.y, (-startpos.y) * 10); // rotate arrow

				Vector3 ringPosition = startpos;
				ring1.transform.position=ringPosition;
				ring1.SetActive(true);

				lr.SetPosition (0, ringPosition);
				lr.SetVertexCount (1);
				lr.enabled=true;
				linedraw=true;

				rotate = false;
				StRing2.SetActive (false);
				StRing.SetActive (true);
			}
			// linedraw makes drag and release count only after a press that happened while
			// forceApply was true.
			if (Input.GetMouseButton (0)&& linedraw) {
				
				rotate = false;

				currentpos = Camera.main.ScreenToWorldPoint (Input.mousePosition);
				Quaternion rot = arrow.transform.rotation;
				arrow.transform.rotation = Quaternion.Euler (rot.x, rot.y, (-currentpos.y) * 10);
				float distance = Vector3.Distance (startpos, currentpos);
				print ("distance is " + currentpos);

				// Vertex 1 always takes the newest point, so the line runs straight from the press
				// to the pointer.
				if (!pointsList.Contains (currentpos)) {
					pointsList.Add (currentpos);
					lr.SetVertexCount (2);
						Vector3 lineEnd = pointsList [pointsList.Count - 1];
						lr.SetPosition (1, lineEnd);
					// Tiles the texture twice per unit of drag, so a 3-unit drag repeats it 6
					// times.
					lr.material.SetTextureScale ("_MainTex", new Vector2 (distance*2, 1f));

					ring2.transform.position = currentpos;
					ring2.SetActive (true);
				}
			}
			if (Input.GetMouseButtonUp (0)&&linedraw) {
				rb.isKinematic = false;
				rotate = true;
				endpos = Camera.main.ScreenToWorldPoint (Input.mousePosition);
				// length is taken from the raw drag before endpos is adjusted below, and addForce
				// turns it into launch speed.
				final = endpos - startpos;
				length = final.magnitude;
				// endpos.y becomes -1 if it is above -2 and -2 otherwise. x is clamped to -4..4,
				// and values beyond ±0.5 move 0.05 further from zero, so 1.2 becomes 1.25.
				if (endpos.y > -2) {
					endpos.y = -1;
				} else {
					endpos.y = -2;
				}
				if (endpos.x > 4) {
					endpos.x = 4;
				} else if (endpos.x < -4) {
					endpos.x = -4;
				} else {
					if (endpos.x < -0.5f)
						endpos.x = endpos.x + (-0.05f);
					else if (endpos.x > 0.5)
						endpos.x = endpos.x + (0.05f);
				}

					rb.isKinematic = false;
					lr.enabled=false;
					rb.mass = 2;
					rotate = true;
					addForce (forceApply);
					ring1.SetActive (false);
					ring2.SetActive (false);
					linedraw = false;
				StRing.SetActive (false);
				StRing2.SetActive (true);
			}
		} else {
			lr.enabled=false;
			ring1.SetActive(false);
			ring2.SetActive(false);
		}
	}
		/// <summary>
		/// The launch direction is Arm's z rotation. The speed is four times the drag length,
		/// clamped to 4..14, so a 2-unit drag gives 8 and a 5-unit drag gives 14. Velocity is set
		/// only when check is true; the body becomes Dynamic either way.
		/// </summary>
		void addForce(bool check)
		{
			rb.bodyType=RigidbodyType2D.Dynamic;
			if (check == true) {
				sc.Through ();
				Vector2 lengthVector = endpos - startpos;
				float angle;
				if (endpos.y < startpos.y) {
					angle = Vector2.Angle (Vector2.right, lengthVector) * (-1);
				} else {
					angle = Vector2.Angle (Vector2.right, lengthVector) * (1);
				}
				angle = Arm.transform.eulerAngles.z;
				Vector3 force = Quaternion.AngleAxis (angle, Vector3.forward) * Vector3.right;

				float fm = length * 4;
				if (fm > 14) {
					fm = 14;
				}
				if (fm < 4)
					fm = 4;
				rb.velocity = (Vector2)force * fm;
				// Until createArrow runs, rb still refers to the flying arrow.
				Invoke ("createArrow", 0.1f);
				forceApply = false;
			}
		}
		void SpinInAir()
		{

			float FlipAngle;

			float velX = rb.velocity.x;
			float velY = rb.velocity.y;
			float magnitude = Mathf.Sqrt (velX* velX + velY*velY);

			FlipAngle = 1+Mathf.Atan2 (velY, magnitude) * Mathf.Rad2Deg;
		}
		/// <summary>
		/// Places a new arrow on Arm 0.05 below arrowPosition, points rb at it, and sets forceApply
		/// so the next press is read. Clearing rotate leaves only arrows that have already latched
		/// in rotateArrow still turning.
		/// </summary>
		void createArrow()
		{
			rotate = false;
			ShotArrow = Instantiate(Resources.Load("arrow", typeof(GameObject))) as GameObject;
			rb = ShotArrow.GetComponent<Rigidbody2D>();
			ShotArrow.transform.position = arrowPosition.transform.position;


			Vector3 arrowPos=ShotArrow.transform.position;
			arrowPos.y=arrowPos.y-0.05f;
			ShotArrow.transform.position=arrowPos;

			ShotArrow.transform.parent = Arm.transform;
			ShotArrow.transform.localScale = new Vector3(1, 1, 1);
			ShotArrow.transform.rotation = Arm.transform.rotation;

			forceApply = true;
		}

		/// <summary>
		/// Works like createArrow but places the arrow 0.15 above arrowPosition and leaves
		/// forceApply unchanged.
		/// </summary>
		void createArrow2()
		{
			rotate = false;
			ShotArrow = Instantiate(Resources.Load("arrow", typeof(GameObject))) as GameObject;

			rb = ShotArrow.GetComponent<Rigidbody2D>();
			ShotArrow.transform.position = arrowPosition.transform.position;

			Vector3 arrowPos=ShotArrow.transform.position;
			arrowPos.y=arrowPos.y+0.15f;
			ShotArrow.transform.position=arrowPos;

			ShotArrow.transform.parent = Arm.transform;
			ShotArrow.transform.localScale = new Vector3(1, 1, 1);
			ShotArrow.transform.rotation = Arm.transform.rotation;
		}
		/// <summary>
		/// Round n ends once spawnedThisRound reaches 1, 2, 3, 5, 7, 9, 11, 12, 13, 15 for rounds
		/// 1 to 10. Rounds 6 and up also show the hurdle.
		/// </summary>
		public void createAnemy()
		{
			// Counted before any check, so calls that end a round are counted too.
			enemycount++;
			print ("enemy ahead" + spawnedThisRound);
			print ("Round is " + round);
			// Once one test matches, round has advanced and spawnedThisRound is 0, so no later
			// test in the chain can match in the same call.
			if (spawnedThisRound == 1 && round == 1) {
				levelPanel.SetActive (true);
				round++;
				spawnedThisRound = 0;
				forceApply = false;
			} 
			if (spawnedThisRound == 2 && round == 2) {
				levelPanel.SetActive (true);
				round++;
				spawnedThisRound = 0;
				forceApply = false;
			} 
			if (spawnedThisRound == 3 && round == 3) {
				levelPanel.SetActive (true);
				round++;
				spawnedThisRound = 0;
				forceApply = false;
			}
			if (spawnedThisRound == 5 && round == 4) {
				levelPanel.SetActive (true);
				round++;
				spawnedThisRound = 0;
				forceApply = false;
			} 
			if (spawnedThisRound == 7 && round == 5) {
				levelPanel.SetActive (true);
				round++;
				spawnedThisRound = 0;
				forceApply = false;
			} 
			if (spawnedThisRound == 9 && round == 6) {
				hurdle.SetActive (true);
				levelPanel.SetActive (true);
				round++;
				spawnedThisRound = 0;
				forceApply = false;
			}
			if (spawnedThisRound == 11 && round == 7) {
				hurdle.SetActive (true);
				levelPanel.SetActive (true);
				round++;
				spawnedThisRound = 0;
				forceApply = false;
			} 
			if (spawnedThisRound == 12 && round == 8) {
				hurdle.SetActive (true);
				levelPanel.SetActive (true);
				round++;
				spawnedThisRound = 0;
				forceApply = false;
			}
			if (spawnedThisRound == 13 && round == 9) {
				hurdle.SetActive (true);
				levelPanel.SetActive (true);
				round++;
				spawnedThisRound = 0;
				forceApply = false;
			}
			if (spawnedThisRound == 15 && round == 10) {
				hurdle.SetActive (true);
				levelPanel.SetActive (true);
				round++;
				spawnedThisRound = 0;
				forceApply = false;
			}

			else {
				// The else pairs only with the round 10 test. A call that ends rounds 1 to 9
				// therefore still spawns an enemy, which leaves spawnedThisRound at 1.
				int chooseNum = Random.Range(0,3);
					// Redraws until the pick differs from the last one; after 1, only 0 or 2 can
					// result.
					while (chooseNum == positionCount) {
							chooseNum = Random.Range(0,3);
					}
					positionCount = chooseNum;
					Instantiate (Resources.Load ("anemy", typeof(GameObject)));
					spawnedThisRound++;
			}

			// When round 10 ends, round becomes 11 and is set back here, so later calls keep using
			// the target of 15.
			if (round > 10) {
				round = 10;
			}
		// GetInt returns 0 for a missing key, so the first call always saves.
		int bestRound = PlayerPrefs.GetInt ("Round");
		if (bestRound < round) {
			PlayerPrefs.SetInt ("Round", round);
		}
			CanvasController.current = round;
		}
		/// <summary>
		/// Grows the x scale by val only while it is below 1, so it can overshoot once: 0.9 plus
		/// 0.3 leaves 1.2, and later calls do nothing.
		/// </summary>
		public void HealthBar(float val)
		{
			if (health.transform.localScale.x < 1) {
				Vector3 scale = health.transform.localScale;
				scale.x += val;
				health.transform.localScale = scale;
			}
		}
			/// <summary>
			/// From round 6 on, it also shows the hurdle and spawns an enemy when fewer than two
			/// have been counted.
			/// </summary>
			public void startNextRound(){
			print ("Round Number"+round);
		levelPanel.SetActive (false);
		if (round>5) {
		if (enemycount < 2) {
			createAnemy ();
		}
		hurdle.SetActive (true);
		} 
		forceApply = true;
	}
	/// <summary>
	/// Launches along Arm's z rotation at 12, 14, 16 or 18, since Random.Range(1,5) gives 1 to 4.
	/// It sets asAI.shot after 0.2 s and places a new arrow after 1 s, leaving forceApply false.
	/// </summary>
	void addForce2()
	{
		sc.Through();
		rotate=true;
		rb.bodyType=RigidbodyType2D.Dynamic;
		float angle = Arm.transform.eulerAngles.z;
		Vector3 xforce = Quaternion.AngleAxis(angle, Vector3.forward) * Vector3.right;
		float fm;
		int num= Random.Range(1,5);
		if (num == 1)
			fm=18;
		else if(num==2)
			fm=16;
		else if(num==3)
			fm=14;
		else 
			fm=12;

		rb.velocity = (Vector2)xforce * fm;
		Invoke("createArrow2",1);
		Invoke ("ForceAI", 0.2f);
		forceApply = false;

	}
	void ForceAI()
	{
		asAI.shot = true;
	}
}
