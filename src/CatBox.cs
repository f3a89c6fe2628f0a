/*
 * Fellow button that is clickable only while its sprite has the name checked in Awake. A press
 * calls FellowInit with Dog, toggles the frame and saves the new state in Session.
 */
using UnityEngine;

public class CatBox : FellowBox {

	protected override void Awake() {
		base.Awake ();
		collider2D.enabled = SpriteName == "アイコン(チレット)";
		Session.SetBoolean ("チレット押した", false);
	}

	protected override void FellowEvent() {
		Singleton<ItemManager> .Instance.FellowInit("Dog");
		base.FellowEvent ();
		Session.SetBoolean ("チレット押した", IsFellowActive);
	}
}
