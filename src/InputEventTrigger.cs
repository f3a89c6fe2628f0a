/*
 * Each frame, routes touches to StageObjEvent components. A touch over a collider on one of
 * taplayers sends down, move or up according to its phase, and a touch anywhere else ends any drag
 * in progress. The drag state remembers the last object moved over, so that object is told when
 * the finger moves onto another object or off all of them.
 */
using UnityEngine;

public class InputEventTrigger : MonoBehaviour {
	[SerializeField] LayerMask taplayers;
	[SerializeField] Camera viewcamera;
	[SerializeField] GameObject tapprefab;

	private bool isdrag = false;
	private StageObjEvent pre_dragevent;

	public static Vector3 TapPoint{ 
		get;
		private set;
	}

	// Update is called once per frame
	void Update () {
		UpdateButton ();
	}
	public void TapEffect () {
	}

	private void UpdateButton () {
		DeviceTap ();
	}

	private void DeviceTap () {
		int count = Input.touches.Length;
		if (Input.touches.Length == 0) {
			return;
		}
		// Touches are handled in order, so TapPoint keeps the world position of the last one.
		for (int i = 0; i < count; i++) {
			Touch touch = Input.GetTouch (i);
			TapPoint = viewcamera.ScreenToWorldPoint (touch.position);
			var hit2d = Physics2D.OverlapPoint (TapPoint);
			if (hit2d != null) {
				// The overlap test only checks that some collider lies under the point; the object
				// used is whatever a downward ray from the point hits.
				var screen2d = Physics2D.Raycast (TapPoint, -Vector2.up, Mathf.Infinity);
				var layersobj = screen2d.collider.gameObject;
				var layerBit = 1 << layersobj.layer;
				// Matches when the object's layer is one of the layers in taplayers.
				if ((layerBit & taplayers.value) != 0) {
					// Stationary and canceled touches on a tappable object send nothing.
					if (touch.phase == TouchPhase.Began) {
						ButtonDown (screen2d.transform);
					} else if (touch.phase == TouchPhase.Moved) {
						ButtonMove (screen2d.transform);
					} else if (touch.phase == TouchPhase.Ended) {
						ButtonUp (screen2d.transform);
					}
				} else {
					ButtonMoved ();
				}
			} else {
				ButtonMoved ();
			}
		}
	}

	private void ButtonDown (Transform other) {
		StageObjEvent curevent = other.gameObject.GetComponent<StageObjEvent> ();
		if (curevent != null) {
			curevent.ButtonDown ();
		}
	}

	private void ButtonUp(Transform other)
	{
		StageObjEvent curevent = other.gameObject.GetComponent<StageObjEvent>();
		if (curevent != null) {
			curevent.ButtonUp ();
		}
	}

	private void ButtonMove (Transform other) {
		StageObjEvent curevent = other.gameObject.GetComponent<StageObjEvent> ();
		if (curevent != null) {
			// When the drag passes onto a different object, the previous one gets ButtonMoved
			// before the new one becomes the tracked object.
			if (pre_dragevent == null) {
				pre_dragevent = curevent;
			} else if (pre_dragevent != curevent) {
				pre_dragevent.ButtonMoved ();
				pre_dragevent = curevent;
			}
			if (isdrag == false) {
				isdrag = true;
			}
			curevent.ButtonMove ();
		}
	}

	private void ButtonMoved () {
		// Runs once per drag: it clears isdrag and the tracked object, so later misses do nothing
		// until a new move starts another drag.
		if (isdrag && pre_dragevent != null) {
			isdrag = false;
			pre_dragevent.ButtonMoved ();
			pre_dragevent = null;
		}
	}
}
