/*
 * Runs a store-front stage in which the player borrows a selfie stick, finds a loose screw on it,
 * tightens the screw with a one-yen coin and then photographs a bird nest. Progress lives in
 * Session booleans. OnItem writes each item's name with whether that item is the active frame, and
 * the tap handlers read those flags (default false) to choose the next step. The required order
 * is: nest tap, students, nest with the stick active, screw with the coin active, then nest with
 * the stick active again, which starts IStageClear.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameManager13 : BaseGameManager 
{
	/// <summary>
	/// Cached in Init and hidden once the stick has been handed over in ICollegeStudentsEvent.
	/// </summary>
	GameObject students;
	/// <summary>
	/// The loose and tightened screw objects are swapped by OnScrew to show the screw done up.
	/// </summary>
	GameObject off_screw;
	GameObject on_screw;
	
	protected override IEnumerator Init() {
		GetStageGroup.SetLocation ("コンビニ");
		GetStageGroup.ActiveStage ("店頭");
		GetUI.GetToolBar.IsToolBarInActive (ToolBar.Type.Bottom);

		students = StageGroup.GetStageObject ("CollegeStudents");
		off_screw = UpScreenGroup.GetUpObject ("OffScrew");
		on_screw = UpScreenGroup.GetUpObject ("OnScrew");

		yield return null;
	}
	
	protected override IEnumerator IFade() {
		GetUI.GetMenu.MapIconActive ();
		GetUI.GetMenu.MapIconInActive ("神社");
		yield return StartCoroutine (base.IFade ());
		if (Singleton<AdManager>.Instance != null)
		{
			Singleton<AdManager>.Instance.BannerShow("上段バナー");
			Singleton<AdManager>.Instance.BannerShow("下段バナー");
		}
		StartCoroutine (EventStrat ());
	}

	protected override void SetText ()
	{
		// Registers the 自撮り棒アップ entry up front, so the StopCoroutine lookup in ItemUpScreen finds
		// the key even if the stick was never viewed.
		AddTextSend ("自撮り棒アップ", GetCommonTextSend("自撮り棒アップ", 0.05f));
	}

	IEnumerator EventStrat ()
	{
		GetTextWindow.IsUICollid = true;
		GetTextWindow.IsObjCollid = true;
		yield return StartCoroutine (GetStageTextSend ("ステージ開始イベント", false, 0.05f));

		GetUI.GetToolBar.IsToolBarActive (ToolBar.Type.Bottom);
		GetTextWindow.IsUICollid = false;
	}

	IEnumerator IStageClear ()
	{
		GetTextWindow.IsUICollid = true;
		GetTextWindow.IsObjCollid = true;
		AudioObject audioobj = AudioController.Play ("撮影");
		// Waits for the full length of the shutter sound before the nest close-up appears.
		yield return new WaitForSeconds (audioobj.clipLength);

		GetUpScreen.OnUpScreenName ("BirdNest");

		GetTextWindow.IsUICollid = true;
		GetTextWindow.IsObjCollid = true;
		yield return StartCoroutine (GetStageTextSend ("再度自撮り棒をアクティブにして鳥の巣をタップ", false, 0.05f));
		GetUpScreen.OnUpScreenClose ();

		GetTextWindow.IsUICollid = true;
		GetTextWindow.IsObjCollid = true;
		GetStageClear.EventStart ();
	}
	
	public override void OnItem(ItemBox itembox) {
		Session.SetBoolean(itembox.ItemName, itembox.IsActiveFrame);
	}

	public override void ItemUpScreen (ItemBox itembox)
	{
		if (itembox.ItemName.Contains ("自撮り棒"))
		{
			AddTextSend("自撮り棒アップ", GetCommonTextSend("自撮り棒アップ", 0.05f));
			// A fresh enumerator is stored under the same key on each view, because a finished
			// iterator cannot run again, and the coin branch stops this stored one.
			StartCoroutine (textsend["自撮り棒アップ"]);
		}
		else if (itembox.ItemName.Contains ("1円玉"))
		{
			AudioController.Play ("ひらめき");
			// Stops any running stick text so the coin text does not play alongside it.
			StopCoroutine (textsend["自撮り棒アップ"]);
			StartCoroutine (GetCommonTextSend ("1円玉アップ", 0.05f));
		}
	}

	public void OnBirdNest ()
	{
		if (Session.GetBoolean ("アイテム(自撮り棒)", false))
		{
			// The first stick use on the nest marks the screw as loose and leaves the stick in the
			// frame. A use after OnScrew has tightened the screw finishes the stage.
			if( Session.GetBoolean ("ネジをしめる", false))
			{
				StartCoroutine (IStageClear ());
			}
			else
			{
				Session.SetBoolean ("ネジがゆるんでる", true);

				GetItem.ItemUsedToFrame ("アイテム(自撮り棒)");

				StartCoroutine (GetStageTextSend ("自撮り棒をアクティブにして鳥の巣をタップ", true, 0.05f));
			}
		}
		else
		{
			AudioController.Play ("タップ");
			Session.SetBoolean ("鳥の巣をタップ", true);
			StartCoroutine (GetStageTextSend ("鳥の巣をタップ", true, 0.05f));
		}
	}

	public void OnCollegeStudents ()
	{
		// The stick is handed out once, and only after the nest has been tapped. Any other tap
		// shows the line for before the nest check.
		if (!Session.GetBoolean ("自撮り棒ゲット", false) && Session.GetBoolean ("鳥の巣をタップ", false))
		{
			AudioController.Play ("タップ");
			Session.SetBoolean ("自撮り棒ゲット", true);
			StartCoroutine (ICollegeStudentsEvent ());
		}
		else
		{
			StartCoroutine (GetStageTextSend ("大学生鳥の巣確認前", true, 0.05f));
		}
	}

	IEnumerator ICollegeStudentsEvent ()
	{
		GetTextWindow.IsUICollid = true;
		GetTextWindow.IsObjCollid = true;
		yield return StartCoroutine (GetStageTextSend ("大学生達に話しかける", false, 0.05f));
		GetTextWindow.IsUICollid = true;
		GetTextWindow.IsObjCollid = true;
		students.SetActive (false);
		GetItem.OnItemGetTwoString ("アイテム(自撮り棒)", "SelfieStick");
		GetUpScreen.OnUpScreenName ("SelfieStick");
		yield return StartCoroutine (GetStageTextSend ("自撮り棒を借りた", true, 0.05f));
		GetTextWindow.IsUICollid = false;
	}

	public void OnCoin (GameObject item)
	{
		GetItem.OnItemGetToString (item, item.name);
		GetUpScreen.OnUpScreenName (item.name);
		StartCoroutine (IGetCoinEvent ());
	}

	IEnumerator IGetCoinEvent ()
	{
		GetTextWindow.IsUICollid = true;
		GetTextWindow.IsObjCollid = true;
		yield return StartCoroutine (GetStageTextSend ("店内の1円玉をタップ", true, 0.05f));
		GetTextWindow.IsUICollid = false;
	}

	public void OnScrew ()
	{
		// Reacts only with the coin active and the screw already found loose; otherwise the tap is
		// ignored.
		if (Session.GetBoolean ("アイテム(1円玉)", false) && Session.GetBoolean ("ネジがゆるんでる", false))
		{
			AudioController.Play ("タップ");
			Session.SetBoolean ("ネジをしめる", true);

			GetItem.ItemUsed ("アイテム(1円玉)");

			off_screw.SetActive (false);
			on_screw.SetActive (true);
			StartCoroutine (GetStageTextSend ("1円玉をアクティブにして自撮り棒のネジをタップ", true, 0.05f));
		}
		else
		{
			return;
		}
	}
}
