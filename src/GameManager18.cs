/*
 * Runs a shrine stage with two chains on Session flags. The first Ayaka talk enables the album's
 * collider and swaps ayaka for ayaka1. The right drawer then starts a stored text coroutine that
 * OnAlbum stops when the album is taken. Tapping Ayaka with the album item active runs
 * IStageClear, ending in GetStageClear. Separately, OnPamphlet gives the pamphlet only after the
 * parent and child were spoken to, and using it on them saves a PlayerPrefs closeness value that
 * Init reads back.
 */
using UnityEngine;
using System.Collections;

public class GameManager18 : BaseGameManager {

	bool closeness;
	GameObject ayaka;
	GameObject ayaka1;

	protected override IEnumerator Init () {
		// ステージをゲット
		GetStageGroup.SetLocation("神社");		// 現在地
		GetStageGroup.ActiveStage("境内");	// ステージ

		// ツールバー調整(無)
		GetUI.GetToolBar.IsToolBarInActive(ToolBar.Type.Bottom);

		// Read from PlayerPrefs, not Session, so a saved 1 holds on later loads; any other value
		// counts as false.
		closeness = PlayerPrefs.GetInt ("なおくんママの親密度", 0) == 1;

		album = UpScreenGroup.GetUpObject ("Album");
		// Stays disabled until the first-talk branch of OnAyaka enables it.
		album.collider2D.enabled = false;
		drawerright = StageGroup.GetStageObject ("DrawerRight");
		ayaka = StageGroup.GetStageObject ("Ayaka");
		ayaka1 = StageGroup.GetStageObject ("Ayaka1");

		yield return null;
	}
		
	protected override IEnumerator IFade() {

		// マップアイコン
		GetUI.GetMenu.MapIconActive();

		yield return StartCoroutine(base.IFade());

		if(Singleton<AdManager>.Instance != null) {
			Singleton<AdManager>.Instance.BannerShow("上段バナー");
			Singleton<AdManager>.Instance.BannerShow("下段バナー");
		}

		StartCoroutine(EventStrat());
	}

	protected override void SetText() {
	}

	IEnumerator EventStrat() {
		GetTextWindow.IsUICollid = true;
		GetTextWindow.IsObjCollid = true;

		yield return StartCoroutine(GetStageTextSend("ステージ開始イベント"));

		GetUI.GetToolBar.IsToolBarActive(ToolBar.Type.Bottom);

		GetTextWindow.IsUICollid = false;
	}

	IEnumerator IStageClear() {
		GetTextWindow.IsUICollid = true;
		GetTextWindow.IsObjCollid = true;

		// Undoes the ayaka/ayaka1 swap made in IAyakaFirstEvent.
		ayaka.SetActive (true);
		ayaka1.SetActive (false);

		yield return StartCoroutine(GetStageTextSend("アルバムをアクティブにして彩花に話しかける"));

		GetTextWindow.IsUICollid = true;
		GetTextWindow.IsObjCollid = true;

		// The fade gets no callback and a black colour; the 時間経過暗転後 text starts only after it
		// finishes.
		yield return StartCoroutine(GetFade.TransFade(3f, null, Color.black, 1f));

		var texts = GetStageText.GetText("時間経過暗転後");
		// Entries 3 and 7 open and close the pressed-flower up-screen, so this list needs at least
		// eight entries.
		texts [3].ClickEvent = IUpPressedFlower;
		texts [7].ClickEvent = IClosePressedFlower;
		yield return StartCoroutine(GetStageTextSend(texts));

		GetTextWindow.IsUICollid = true;
		GetTextWindow.IsObjCollid = true;

		GetStageClear.EventStart (null);
	}

	IEnumerator IUpPressedFlower () {
		GetUpScreen.OnUpScreenName ("PressedFlower");
		GetTextWindow.IsCloseButtonActive = false;
		GetTextWindow.IsUICollid = true;
		GetTextWindow.IsObjCollid = true;

		yield return null;
	}
	IEnumerator IClosePressedFlower () {
		GetUpScreen.UpScreenObjClose ();
		GetTextWindow.IsCloseButtonActive = false;
		GetTextWindow.IsUICollid = true;
		GetTextWindow.IsObjCollid = true;

		yield return null;
	}
	 
	public override void OnItem (ItemBox itembox) {
		Session.SetBoolean(itembox.ItemName, itembox.IsActiveFrame);
	}

	public override void ItemUpScreen (ItemBox itembox) {
		if (itembox.ItemName.Contains("アルバム")) {
			StartCoroutine(GetCommonTextSend("アルバムアップ"));
		} else if (itembox.ItemName.Contains("パンフレット")) {
			StartCoroutine(GetCommonTextSend("パンフレットアップ"));
		}
	}

	GameObject album;
	GameObject drawerright;
	public void OnAyaka () {
		AudioController.Play ("タップ");
		// The active album item wins; otherwise the first talk sets 彩花に話しかける and enables the
		// album, and later taps get only common text.
		if (Session.GetBoolean ("アイテム(アルバム)", false)) {
			StartCoroutine (IStageClear ());
		} else if (Session.GetBoolean ("彩花に話しかける", false)) {
			StartCoroutine(GetCommonTextSend("彩花St18"));
		} else {
			Session.SetBoolean ("彩花に話しかける", true);
			album.collider2D.enabled = true;
			StartCoroutine (IAyakaFirstEvent ());
		}
	}
	IEnumerator IAyakaFirstEvent () {
		GetTextWindow.IsUICollid = true;
		GetTextWindow.IsObjCollid = true;
		yield return StartCoroutine(GetStageTextSend("彩花に話しかける"));

		GetTextWindow.IsUICollid = true;
		GetTextWindow.IsObjCollid = true;

		ayaka.SetActive (false);
		ayaka1.SetActive (true);
		yield return StartCoroutine(GetStageTextSend("場面切替暗転後"));

		GetTextWindow.IsUICollid = false;
	}

	public void OnDrawerRight () {
		GetUpScreen.OnUpScreenName ("DrawerRight");
		// After the Ayaka talk, the text coroutine is stored in textsend under its key and started
		// from there, so OnAlbum can stop that same instance.
		if (Session.GetBoolean ("彩花に話しかける", false)) {
			AudioController.Play ("ひらめき");
			AddTextSend ("自宅の右の引き出しをタップ",
				GetStageTextSend("自宅の右の引き出しをタップ", true));
			StartCoroutine(textsend["自宅の右の引き出しをタップ"]);
		} else {
			AudioController.Play ("タップ");
			StartCoroutine (GetCommonTextSend ("引き出し右通常"));
		}
	}

	public void OnAlbum () {
		drawerright.collider2D.enabled = false;

		album.SetActive (false);

		GetItem.OnItemGetTwoString ("アイテム(アルバム)", "Album");
		GetUpScreen.OnUpScreenName ("Album");

		// Looks up the enumerator OnDrawerRight stored under this key, so it relies on that drawer
		// branch having run first.
		StopCoroutine (textsend["自宅の右の引き出しをタップ"]);
		StartCoroutine (IGetAlbumEvent ());
	}
	IEnumerator IGetAlbumEvent () {
		GetTextWindow.IsUICollid = true;
		GetTextWindow.IsObjCollid = true;

		yield return StartCoroutine(GetStageTextSend("アルバムをタップ",true));

		GetTextWindow.IsUICollid = false;
		GetTextWindow.IsObjCollid = true;
	}

	public void OnPamphlet (GameObject itemobj) {
		AudioController.Play ("タップ");
		// Until OnParentAndChild sets 親子に話しかける, the pamphlet only shows its up-screen; after it,
		// IGetPamphletEvent adds the tapped object as the item under its own name.
		if (Session.GetBoolean ("親子に話しかける", false)) {
			StartCoroutine (IGetPamphletEvent (itemobj));
		} else {
			GetUpScreen.OnUpScreenName ("Pamphlet");
			AddTextSend ("UpPamphlet", GetCommonTextSend ("パンフレット通常"));
			StartCoroutine (textsend["UpPamphlet"]);
		}
	}
	IEnumerator IGetPamphletEvent (GameObject itemobj) {
		GetTextWindow.IsUICollid = true;
		GetTextWindow.IsObjCollid = true;

		yield return StartCoroutine(GetStageTextSend("リビングのパンフレットをタップ"));

		GetTextWindow.IsUICollid = true;
		GetTextWindow.IsObjCollid = true;

		GetItem.OnItemGetToString (itemobj, itemobj.name);
		GetUpScreen.OnUpScreenName (itemobj.name);

		yield return StartCoroutine(GetStageTextSend("パンフレットゲット",true));

		GetTextWindow.IsUICollid = false;
		GetTextWindow.IsObjCollid = true;
	}

	public void OnParentAndChild () {
		AudioController.Play ("タップ");
		// Example: pamphlet active and closeness false uses the item and runs the event; once
		// closeness is true the second branch answers whatever the item; with neither, the first
		// talk sets the flag OnPamphlet needs.
		if (Session.GetBoolean ("アイテム(パンフレット)", false) && !closeness) {
			GetItem.ItemUsed ("アイテム(パンフレット)");
			StartCoroutine (IParentAndChildEvent ());
		} else if (closeness) {
			StartCoroutine(GetCommonTextSend("親子St18フラグ回収後"));
		} else {
			Session.SetBoolean ("親子に話しかける", true);
			StartCoroutine(GetStageTextSend("なおくんママに話しかける", true));
		}
	}
	IEnumerator IParentAndChildEvent () {
		GetTextWindow.IsUICollid = true;
		GetTextWindow.IsObjCollid = true;

		yield return StartCoroutine(GetStageTextSend("パンフレットをアクティブにしてなおくんママに話しかける"));

		GetTextWindow.IsUICollid = true;
		GetTextWindow.IsObjCollid = true;

		AudioController.Play ("親密");
		// Saved as 1, the value Init compares against, and mirrored in closeness so the next tap
		// takes the post-closeness branch without a reload; GameManager19 reads this key too.
		PlayerPrefs.SetInt ("なおくんママの親密度", 1);
		closeness = true;
		yield return StartCoroutine(GetStageTextSend("なおくんママの親密度",true));

		GetTextWindow.IsUICollid = false;
		GetTextWindow.IsObjCollid = true;
	}
}
