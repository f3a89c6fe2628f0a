/*
 * Fellow button that is clickable only while its sprite has the name checked in Awake. A press
 * calls FellowInit with Cat, toggles the frame and saves the new state in Session.
 */
using UnityEngine;

public class DogBox : FellowBox {

	protected override void Awake () {
		base.Awake();
		collider2D.enabled = SpriteName == "アイコン(チロ)";
		Session.SetBoolean("チロ押した", false);
	}

	override protected void FellowEvent () {
		Singleton<ItemManager> .Instance.FellowInit("Cat");
		base.FellowEvent ();
		Session.SetBoolean ("チロ押した",IsFellowActive);
	}
}
