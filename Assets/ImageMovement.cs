/*
 * Makes a UI image draggable and flips it once when clicked. Dragging moves it to the pointer's
 * screen position. Ending a drag clears the static canDrag, which every instance shares and which
 * OnEnable sets again. A click runs FlipAnim only once per component, because isAnimPlayed is
 * never cleared. FlipAnim turns the image to 90 degrees about y in ten 9-degree steps, shows its
 * first child, then turns it back.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ImageMovement : EventTrigger
{
	public static bool canDrag;
	Image img;
	public int myNumber;
	public int myCaptionNumber;
	bool isAnimPlayed=false;
	Transform t;
	Vector3 startPos;
	bool isInCoroutine = false;
	WaitForSeconds wait = new WaitForSeconds (0.01f);

	void OnEnable()
	{
		t = GetComponent<Transform> ();
		img = GetComponent<Image> ();	
		canDrag = true;

	}


	public override void OnBeginDrag(PointerEventData data)
	{
		startPos = transform.position;

	}
	public override void OnDrag(PointerEventData data)
	{
		transform.position = Input.mousePosition;



	}

	public override void OnEndDrag(PointerEventData data)
	{

		canDrag = false;
		transform.position = Input.mousePosition;

	}

	public override void OnPointerClick (PointerEventData data)
	{
		if (!isAnimPlayed) {
			isAnimPlayed = true;
			StartCoroutine (FlipAnim ());
		}
	}
	IEnumerator FlipAnim()
	{
		isInCoroutine = true;
		for (int i = 0; i < 10; i++) {
			t.Rotate (0, 9, 0);
			yield return wait;

		}
		t.GetChild (0).gameObject.SetActive (true);
		for (int i = 0; i < 10; i++) {
			t.Rotate (0, -9, 0);
			yield return wait;

		}
		isInCoroutine = false;

	}
	/// <summary>
	/// Disabling mid-flip would leave a partial turn, so the rotation is reset here.
	/// </summary>
	void OnDisable(){
		if (isInCoroutine) {
			t.rotation = new Quaternion (0, 0, 0, 0);
			isInCoroutine = false;
		}
	}
}
