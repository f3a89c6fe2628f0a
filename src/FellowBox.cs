/*
 * Toggle button for a fellow. Its active state is the frame object's own active flag, the fellow
 * shown is a sprite name, and subclasses extend FellowEvent.
 */
using UnityEngine;

public class FellowBox : BaseObject {
	[SerializeField] private UISprite fellow = default(UISprite);
	[SerializeField] private GameObject activeframe = default(GameObject);

	public bool IsFellowActive {
		get {
			return activeframe.activeSelf;
		}
		set {
			activeframe.SetActive (value);
		}
	}

	public string SpriteName {
		get {
			return fellow.spriteName;
		}
		set {
			fellow.spriteName = value;
		}
	}

	virtual protected void Awake () {
		base.Awake ();
		IsFellowActive = false;
	}

	public void OnFellow(){
		FellowEvent ();
	}

	public void SetFellow (string fellowname) {
		// A name not found in the atlas is ignored, so the current sprite stays.
		if (fellow.atlas.GetSprite (fellowname) != null) {
			SpriteName = fellowname;
		}
	}

	public void ColliderOn () {
		collider2D.enabled = true ;
	}

	virtual protected void FellowEvent(){
		AudioController.Play ("タップ");
		IsFellowActive = !IsFellowActive;
	}
}
