/*
 * Runs a parking-lot stage. Tapping the fountain lets the tree hand over a memo, viewing the memo
 * opens a swipe area on the slide, and three swipes unlock the tire tap that clears the stage. A
 * separate branch gives a hose from Yoshioka, and tapping the aunt with the hose active uses it up
 * and saves a closeness value in PlayerPrefs. Progress is tracked in Session flags, while the
 * swipe count and drag state live in fields of this manager.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using System.Collections.Generic;

public class GameManager16 : BaseGameManager 
{
	List<GameObject> slidehints = new List<GameObject>();
	GameObject swypecoll;
	bool closeness;
	/// <summary>
	/// Position and color tween pair used for the NaokunMama entrance at the start of the stage.
	/// </summary>
	BaseGameManager.TweenObj naokun_mama;

	/// <summary>
	/// True between a drag start and its drag-out, so one swipe is counted once however many drag
	/// events arrive.
	/// </summary>
	bool isswype;
	/// <summary>
	/// Number of completed swipes; the third one finishes the slide step.
	/// </summary>
	int swypecount;

	protected override IEnumerator Init() {
		GetStageGroup.SetLocation ("コンビニ");
		GetStageGroup.ActiveStage ("駐車場");
		GetUI.GetToolBar.IsToolBarInActive (ToolBar.Type.Bottom);
		
		naokun_mama = GetTweenObj (StageGroup.GetStageObject ("NaokunMama"));

		swypecoll = UpScreenGroup.GetUpObject ("SwypeColl");
		// SlideHint1 to SlideHint3 are shown one at a time for swipes 1 to 3.
		for (int i = 1; i <= 3; i ++)
		{
			string hinttag = PublicMethod.StringBuild ("SlideHint", i);
			slidehints.Add (UpScreenGroup.GetUpObject (hinttag));
		}

		closeness = PlayerPrefs.GetInt ("おばさんの親密度", 0) == 1;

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
	}

	IEnumerator EventStrat ()
	{
		GetTextWindow.IsUICollid = true;
		GetTextWindow.IsObjCollid = true;
		yield return StartCoroutine (GetStageTextSend ("ステージ開始イベント", false, 0.05f));
		GetTextWindow.IsUICollid = true;
		GetTextWindow.IsObjCollid = true;
		naokun_mama.pos.Play();
		naokun_mama.color.Play();
		// Input stays blocked until the color tween ends, because the toolbar and both collider
		// flags are released only in this callback.
		naokun_mama.color.SetOnFinished (new EventDelegate.Callback( () => { 
				GetUI.GetToolBar.IsToolBarActive (ToolBar.Type.Bottom);
				GetTextWindow.IsUICollid = false;
				GetTextWindow.IsObjCollid = false;
				return;
		}));
	}

	IEnumerator IStageClear ()
	{
		GetTextWindow.IsUICollid = true;
		GetTextWindow.IsObjCollid = true;
		GetUpScreen.OnUpScreenName ("Tire");
		// The close button is active while the tire text runs and is switched off again afterward.
		GetTextWindow.IsCloseButtonActive = true;
		yield return StartCoroutine (GetStageTextSend ("タイヤをタップ", false, 0.05f));
		GetUpScreen.UpScreenObjClose ();
		GetTextWindow.IsCloseButtonActive = false;
		GetTextWindow.IsUICollid = true;
		GetTextWindow.IsObjCollid = true;
		GetStageClear.EventStart ();
	}

	public override void OnItem(ItemBox itembox) {
		Session.SetBoolean(itembox.ItemName, itembox.IsActiveFrame);
	}

	public override void ItemUpScreen (ItemBox itembox)
	{
		if (itembox.ItemName.Contains ("メモ"))
		{
			AudioController.Play ("ひらめき");
			// The swipe area becomes active only after the memo has been viewed, and stays off once the
			// three swipes are done.
			swypecoll.SetActive (!Session.GetBoolean ("滑り台をスワイプ", false));
			Session.SetBoolean ("メモを見た", true);
			StartCoroutine (GetCommonTextSend ("メモアップ", 0.05f));
		}
		else if (itembox.ItemName.Contains ("ホース"))
		{
			StartCoroutine (GetCommonTextSend ("ホースアップ", 0.05f));
		}
	}

	public void OnFountain ()
	{
		AudioController.Play ("ひらめき");
		Session.SetBoolean ("噴水タップ", true);
		GetUpScreen.OnUpScreenName ("Fountain");
		StartCoroutine (GetStageTextSend ("噴水をタップ", true, 0.05f));
	}

	public void OnWood ()
	{
		AudioController.Play ("タップ");
		// The memo is given once, and only after the fountain has been tapped.
		if (Session.GetBoolean ("噴水タップ", false) && !Session.GetBoolean("木に話しかける", false))
		{
			Session.SetBoolean("木に話しかける", true);
			StartCoroutine (IGetMemo ());
		}
		else
		{
			StartCoroutine (GetCommonTextSend ("木通常", 0.05f));
		}
	}

	IEnumerator IGetMemo ()
	{
		GetTextWindow.IsUICollid = true;
		GetTextWindow.IsObjCollid = true;
		yield return StartCoroutine (GetStageTextSend ("木に話しかける", false, 0.05f));
		GetTextWindow.IsUICollid = true;
		GetTextWindow.IsObjCollid = true;
		GetItem.OnItemGetTwoString ("アイテム(メモ)", "Memo");
		GetUpScreen.OnUpScreenName ("Memo");
		yield return StartCoroutine (GetStageTextSend ("メモゲット", true, 0.05f));
		GetTextWindow.IsUICollid = false;
	}

	public void OnSlide ()
	{
		AudioController.Play ("タップ");
		if (Session.GetBoolean ("メモを見た", false))
		{
			if (Session.GetBoolean("滑り台をスワイプ", false))
			{
				StartCoroutine (GetStageTextSend ("滑り台をスワイプ", true, 0.05f));
			}
			else
			{
				// Storing this coroutine under its key lets DragSlideCheck stop it when the third
				// swipe lands.
				AddTextSend ("滑り台をタップ", GetStageTextSend ("滑り台をタップ", true, 0.05f));
				StartCoroutine (textsend ["滑り台をタップ"]);
			}
		}
		else
		{
			AddTextSend ("UpSlide", GetCommonTextSend ("滑り台通常", 0.05f));
			StartCoroutine (textsend ["UpSlide"]);
		}
	}

	public void OnDragSlide ()
	{
		if (!isswype)
		{
			AudioController.Play ("スワイプ");
			isswype = true;
			swypecount++;
		}
	}

	public void OnDragOutSlide ()
	{
		if (isswype)
		{
			DragSlideCheck ();
			isswype = false;
		}
	}

	/// <summary>
	/// Shows the hint for the latest swipe and hides the one before it. Example: swypecount 2 shows
	/// slidehints[1] and hides slidehints[0]; at 3 it shows slidehints[2], hides slidehints[1],
	/// turns off the swipe area and marks the slide as done.
	/// </summary>
	void DragSlideCheck ()
	{
		if (swypecount > 0)
		{
			slidehints [swypecount - 1].SetActive (true);
		}
		if (swypecount >= 2)
		{
			slidehints [swypecount - 2].SetActive (false);
		}
		if (swypecount >= 3)
		{
			AudioController.Play ("ひらめき");
			swypecoll.SetActive (false);
			Session.SetBoolean ("滑り台をスワイプ", true);
			// The 滑り台をタップ entry exists only when the slide was tapped after the memo was viewed.
			StopSendMethod ("滑り台をタップ");
			StartCoroutine (GetStageTextSend ("滑り台をスワイプ", true, 0.05f));
		}
	}

	public void OnTire ()
	{
		AudioController.Play ("タップ");
		// Before the swipes are done, the tire shows only its normal line.
		if (Session.GetBoolean("滑り台をスワイプ", false))
		{
			StartCoroutine (IStageClear ());
		}
		else
		{
			AddTextSend ("UpTire", GetCommonTextSend ("タイヤ通常", 0.05f));
			StartCoroutine (textsend ["UpTire"]);
		}
	}

	public void OnYoshioka ()
	{
		// The hose is given on the first talk, and not at all once closeness has been set.
		if (!Session.GetBoolean ("吉岡に話しかける", false) && !closeness)
		{
			Session.SetBoolean ("吉岡に話しかける", true);
			StartCoroutine (IYoshiokaEvent ());
		}
		else
		{
			StartCoroutine (GetCommonTextSend ("吉岡St16フラグ回収後", 0.05f));
		}
	}

	IEnumerator IYoshiokaEvent ()
	{
		GetTextWindow.IsUICollid = true;
		GetTextWindow.IsObjCollid = true;
		yield return StartCoroutine (GetStageTextSend ("吉岡に話しかける", false, 0.05f));
		GetTextWindow.IsUICollid = true;
		GetTextWindow.IsObjCollid = true;
		GetItem.OnItemGetTwoString ("アイテム(ホース)", "Hose");
		GetUpScreen.OnUpScreenName ("Hose");
		yield return StartCoroutine (GetStageTextSend ("ホースゲット", true, 0.05f));
		GetTextWindow.IsUICollid = false;
		GetTextWindow.IsObjCollid = true;
	}

	public void OnAunt ()
	{
		AudioController.Play ("タップ");
		// Needs the hose flag that OnItem writes to be true and no earlier closeness; otherwise
		// the aunt's normal line plays.
		if (Session.GetBoolean ("アイテム(ホース)", false) && !closeness)
		{
			StartCoroutine (IAuntEvent ());
		}
		else
		{
			AddTextSend ("UpAunt", GetCommonTextSend ("おばさんSt13～", 0.05f));
			StartCoroutine (textsend ["UpAunt"]);
		}
	}

	IEnumerator IAuntEvent ()
	{

		GetTextWindow.IsUICollid = true;
		GetTextWindow.IsObjCollid = true;
		// The hose is used up before the dialogue starts.
		GetItem.ItemUsed ("アイテム(ホース)");
		yield return StartCoroutine (GetStageTextSend ("ホースをアクティブにしておばさんに話しかける", false, 0.05f));
		GetTextWindow.IsUICollid = true;
		GetTextWindow.IsObjCollid = true;
		AudioController.Play ("親密");
		// Stored in PlayerPrefs so the closeness survives beyond this stage, and mirrored in the
		// field so this stage's handlers switch at once.
		PlayerPrefs.SetInt ("おばさんの親密度", 1);
		closeness = true;
		yield return StartCoroutine (GetStageTextSend ("おばさんとの親密度", true, 0.05f));
		GetTextWindow.IsUICollid = false;
	}
}
