/*
 * Runs a shrine stage whose clear follows a talk chain. OnYoshioka shows the uncle, and OnUncle
 * needs that talk. OnParentAndChild needs both before it shows the boyfriend, after which tapping
 * Ayaka runs IStageClear and GetStageClear. A side chain starting at OnAunt lets OnAyaka raise
 * Ayaka's closeness, stored in PlayerPrefs, and Init hides the pamphlet when GameManager18's
 * closeness value is saved.
 */
using UnityEngine;
using System.Collections;

public class GameManager19 : BaseGameManager {

	bool closeness;
	GameObject boyfriend;
	GameObject uncle;

	protected override IEnumerator Init () {
		// ステージをゲット
		GetStageGroup.SetLocation("神社");		// 現在地
		GetStageGroup.ActiveStage("境内");	// ステージ

		// ツールバー調整(無)
		GetUI.GetToolBar.IsToolBarInActive(ToolBar.Type.Bottom);

		// Each closeness value counts only when it equals 1; the naokun mama value, once
		// GameManager18 has saved it, hides the Pamphlet object.
		closeness = PlayerPrefs.GetInt ("彩花の親密度",0) == 1;
		boyfriend = StageGroup.GetStageObject ("Boyfriend");
		uncle = StageGroup.GetStageObject ("Uncle");
		if (PlayerPrefs.GetInt ("なおくんママの親密度", 0) == 1) {
			StageGroup.GetStageObject ("Pamphlet").SetActive (false);
		}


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
			
		var texts = GetStageText.GetText("彼氏と一緒の彩花に話しかける");
		// Entries 1 and 2 open and close the earphone-jack up-screen, so this list needs at least
		// three entries.
		texts [1].ClickEvent = IUpEarphonejack;
		texts [2].ClickEvent = ICloseEarphonejack;
		yield return StartCoroutine(GetStageTextSend(texts));

		GetTextWindow.IsUICollid = true;
		GetTextWindow.IsObjCollid = true;

		GetStageClear.EventStart (null);
	}

	IEnumerator IUpEarphonejack () {
		GetUpScreen.OnUpScreenName ("Earphonejack");
		GetTextWindow.IsCloseButtonActive = false;
		GetTextWindow.IsUICollid = true;
		GetTextWindow.IsObjCollid = true;

		yield return null;
	}
	IEnumerator ICloseEarphonejack () {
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
	public void OnAyaka () {
		AudioController.Play ("タップ");
		// In this file only OnParentAndChild activates boyfriend, so the clear needs the Yoshioka,
		// uncle and parent-and-child talks first; this check precedes the closeness branches.
		if (boyfriend.activeSelf) {
			StartCoroutine (IStageClear ());
		} else if (Session.GetBoolean("おばさんに話しかける",false) &&
			!closeness) {
			StartCoroutine (IAyakaClosenessEvent ());
		} else if (!closeness) {
			StartCoroutine (GetCommonTextSend ("彩花St19"));
		} else {
			StartCoroutine (GetCommonTextSend ("彩花St19SFフラグ回収"));
		}
	}
	IEnumerator IAyakaFirstEvent () {
		GetTextWindow.IsUICollid = true;
		GetTextWindow.IsObjCollid = true;
		yield return StartCoroutine(GetStageTextSend("彩花に話しかける"));
		GetTextWindow.IsUICollid = false;
	}
	IEnumerator IAyakaClosenessEvent () {
		GetTextWindow.IsUICollid = true;
		GetTextWindow.IsObjCollid = true;
		yield return StartCoroutine(GetStageTextSend("彩花に話しかける"));

		GetTextWindow.IsUICollid = true;
		GetTextWindow.IsObjCollid = true;

		AudioController.Play ("親密");
		// Saved as 1, the value Init checks, and mirrored in closeness so OnAyaka and OnAunt
		// switch branches at once.
		PlayerPrefs.SetInt ("彩花の親密度", 1);
		closeness = true;
		yield return StartCoroutine(GetStageTextSend("彩花の親密度",true));

		GetTextWindow.IsUICollid = false;
		GetTextWindow.IsObjCollid = true;
	}

	public void OnAunt () {
		AudioController.Play ("タップ");
		// The aunt event fires once, and not when closeness is already true, where OnAyaka's
		// closeness branch could not run anyway.
		if (!Session.GetBoolean ("おばさんに話しかける", false) &&
			!closeness) {
			Session.SetBoolean ("おばさんに話しかける", true);
			StartCoroutine (IAuntEvent ());
		} else {
			StartCoroutine(GetCommonTextSend("おばさんSt19フラグ後"));
		}
	}
	IEnumerator IAuntEvent () {
		GetTextWindow.IsUICollid = true;
		GetTextWindow.IsObjCollid = true;
		yield return StartCoroutine(GetStageTextSend("おばさんに話しかける"));
		GetTextWindow.IsUICollid = false;
	}


	public void OnYoshioka () {
		AudioController.Play ("タップ");
		// The first tap activates uncle and sets the flag that OnUncle and OnParentAndChild
		// require; later taps repeat the stage text.
		if (!Session.GetBoolean ("吉岡に話しかける", false)) {
			uncle.SetActive (true);
			Session.SetBoolean ("吉岡に話しかける", true);
			StartCoroutine (IYoshiokaEvent());
		} else {
			StartCoroutine(GetStageTextSend("吉岡に話しかけた",true));
		}
	}
	IEnumerator IYoshiokaEvent () {
		GetTextWindow.IsUICollid = true;
		GetTextWindow.IsObjCollid = true;
		yield return StartCoroutine(GetStageTextSend("吉岡に話しかける"));
		GetTextWindow.IsUICollid = false;
	}


	public void OnUncle () {
		AudioController.Play ("タップ");
		// The uncle talk counts only after the Yoshioka talk; before it, or once done, the same
		// repeat text plays.
		if (!Session.GetBoolean ("おじさんに話しかける", false) &&
		   Session.GetBoolean ("吉岡に話しかける", false)) {
			Session.SetBoolean ("おじさんに話しかける", true);
			StartCoroutine (IUncleEvent ());
		} else {
			StartCoroutine(GetStageTextSend("おじさんに話しかけた",true));
		}
	}
	IEnumerator IUncleEvent () {
		GetTextWindow.IsUICollid = true;
		GetTextWindow.IsObjCollid = true;
		yield return StartCoroutine(GetStageTextSend("おじさんに話しかける"));
		GetTextWindow.IsUICollid = false;
	}


	public void OnParentAndChild () {
		AudioController.Play ("タップ");
		// Example: Yoshioka, then uncle, then this tap shows boyfriend; tapping here right after
		// Yoshioka gives the common text because the uncle flag is still false.
		if (!Session.GetBoolean ("なおくんママに話しかける", false) &&
			Session.GetBoolean ("おじさんに話しかける", false) &&
			Session.GetBoolean ("吉岡に話しかける", false)) {
			Session.SetBoolean ("なおくんママに話しかける", true);
			boyfriend.SetActive (true);
			StartCoroutine (INaokunMamaEvent ());
		} else if (Session.GetBoolean ("なおくんママに話しかける", false)) {
			StartCoroutine(GetStageTextSend("なおくんママに話しかけた",true));
		} else {
			StartCoroutine(GetCommonTextSend("親子St18フラグ回収後"));
		}
	}
	IEnumerator INaokunMamaEvent () {
		GetTextWindow.IsUICollid = true;
		GetTextWindow.IsObjCollid = true;

		yield return StartCoroutine(GetStageTextSend("なおくんママに話しかける"));

		GetTextWindow.IsUICollid = false;
	}
}
