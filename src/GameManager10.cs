/*
 * Runs the park stage's puzzle chain through Session flags. Talking to the children lets a tap on
 * the tree enable the broom's collider. Picking up the broom and swiping clears the leaf pile.
 * With the pile gone and a flag this class only reads, the balloon can be taken, and giving it to
 * the children clears the stage. Every event raises IsUICollid and IsObjCollid before its text,
 * and most lower IsUICollid when the text ends. A side event with the uncle and Ienashi writes a
 * PlayerPrefs value that hides the uncle on later loads.
 */
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class GameManager10 : BaseGameManager
{
	private GameObject uncle, leave, broom, balloon, objballoon, childface;
	/// <summary>
	/// Child objects of the leaf pile, collected in name order and then shuffled, so the order in
	/// which single leaves disappear changes with each load.
	/// </summary>
	private List<GameObject> leavelist = new List<GameObject> ();
	private bool isswype;
	/// <summary>
	/// swypecount counts drag starts and leavecount counts leaves removed; DragBroomCheck turns the
	/// first into the second.
	/// </summary>
	private int swypecount, leavecount;
	protected override IEnumerator Init ()
	{
		GetStageGroup.SetLocation("公園");
		GetStageGroup.ActiveStage("入口");
		GetTextWindow.IsUICollid = true;
		GetTextWindow.IsObjCollid = true;
		GetUI.GetToolBar.IsToolBarInActive(ToolBar.Type.Bottom);
		uncle = StageGroup.GetStageObject("Uncle");
		// The uncle appears unless the stored value is 1. IIenashiEvent writes 1, so after that
		// event he stays hidden on every later load.
		uncle.SetActive(PlayerPrefs.GetInt("伊江梨の親密度", 0) != 1);
		leave = StageGroup.GetStageObject("Leave");
		// The Contains guard skips duplicates. Sorting by name gives a fixed order before
		// RandomSort shuffles it.
		foreach (var child in leave.transform.Cast<Transform>().OrderBy(t => t.name))
		{
			if (leavelist.Contains(child.gameObject) == false)
			{
				leavelist.Add(child.gameObject);
			}
		}
		leavelist.RandomSort(100);
		broom = StageGroup.GetStageObject ("Broom");
		balloon = StageGroup.GetStageObject ("Balloon");
		objballoon = StageGroup.GetStageObject ("ObjBalloon");
		childface = StageGroup.GetStageObject ("ChildFace");
		yield return null;
	}
	protected override IEnumerator IFade()
	{
		GetUI.GetMenu.MapIconInActive ();
		// Hides every map icon, then shows only the four listed ones.
		GetUI.GetMenu.MapIconActive ("自宅", "学校", "ネットカフェ", "公園");
		// Waits for the base fade to finish before showing banners and starting the opening text.
		yield return StartCoroutine (base.IFade ());
		// AdManager may have no instance, so the banners are only requested when one exists.
		if (Singleton <AdManager>.Instance != null) {
			Singleton <AdManager>.Instance.BannerShow("上段バナー");
			Singleton <AdManager>.Instance.BannerShow("下段バナー");
		}
		// Not awaited, so IFade finishes while the opening text is still running.
		StartCoroutine(EventStrat());
	}
	protected override void SetText()
	{}
	private IEnumerator EventStrat()
	{
		yield return StartCoroutine (GetStageTextSend ("ステージ開始イベント"));
		// The bottom toolbar, hidden in Init, comes back only after the opening text, so items
		// can't be used during it.
		GetUI.GetToolBar.IsToolBarActive(ToolBar.Type.Bottom);
		GetTextWindow.IsUICollid = false;
	}
	private IEnumerator IStageClear()
	{
		yield return new WaitForSeconds (0.6f);
		GetTextWindow.IsUICollid = true;
		GetTextWindow.IsObjCollid = true;
		yield return StartCoroutine (GetStageTextSend ("風船をアクティブにして子供達に話しかける"));
		GetStageClear.EventStart ();
	}
	public override void OnItem (ItemBox itembox)
	{
		// Copies the item box's active state into a Session flag named after the item. OnChild and
		// the broom drag handlers read these flags to know which item is active.
		Session.SetBoolean(itembox.ItemName, itembox.IsActiveFrame);
	}
	public override void ItemUpScreen (ItemBox itembox)
	{
		// The item name is matched by substring, and the first match wins.
		if (itembox.ItemName.Contains ("ほうき"))
		{
			StartCoroutine(GetCommonTextSend("ほうきアップ"));
			return;
		}
		if (itembox.ItemName.Contains ("風船"))
		{
			StartCoroutine(GetCommonTextSend("風船アップ"));
		}
	}
	public void OnUncle()
	{
		GetTextWindow.IsUICollid = true;
		GetTextWindow.IsObjCollid = true;
		Session.SetBoolean ("おじさんと話した", true);
		StartCoroutine (IUncleEvent());
	}
	private IEnumerator IUncleEvent()
	{
		yield return StartCoroutine (GetStageTextSend ("おじさんに話しかける"));
		GetTextWindow.IsUICollid = false;
	}
	public void OnIenashi ()
	{
		AudioController.Play("タップ");
		// The event needs the uncle talked to in this session and still visible. Once the event
		// stores 1, the uncle is hidden, so later taps fall through to the common line.
		if (Session.GetBoolean("おじさんと話した", false) && uncle.activeSelf)
		{
			StartCoroutine (IIenashiEvent());
			return;
		}
		StartCoroutine (GetCommonTextSend ("伊江梨St11～"));
	}
	private IEnumerator IIenashiEvent()
	{
		// The uncle is hidden before any text, so a second tap during the event can't start it
		// again.
		uncle.SetActive (false);
		GetTextWindow.IsUICollid = true;
		GetTextWindow.IsObjCollid = true;
		yield return StartCoroutine (GetStageTextSend ("伊江梨に話しかける"));
		GetTextWindow.IsUICollid = true;
		GetTextWindow.IsObjCollid = true;
		yield return StartCoroutine (GetFade.TransFade (3.0f, null, Color.black));
		yield return StartCoroutine (GetStageTextSend ("暗転後"));
		GetTextWindow.IsUICollid = true;
		GetTextWindow.IsObjCollid = true;
		AudioController.Play("親密");
		// Stored in PlayerPrefs, so unlike the Session flags it survives a restart.
		PlayerPrefs.SetInt ("伊江梨の親密度", 1);
		yield return StartCoroutine (GetStageTextSend ("伊江梨との親密度がアップ", true));
	}
	public void OnChild ()
	{
		// Checked first: with the balloon item active, the item is used, the balloon and face
		// sprites are shown, and the stage clear starts.
		if (Session.GetBoolean("アイテム(風船)", false))
		{
			GetItem.ItemUsed("アイテム(風船)");
			objballoon.renderer.enabled = true;
			childface.renderer.enabled = true;
			StartCoroutine (IStageClear ());
			return;
		}
		// Before the balloon is obtained, talking sets the flag that OnWood needs. After it is
		// obtained, a fixed line plays.
		if (Session.GetBoolean("風船ゲット", false) == false)
		{
			Session.SetBoolean("子供に話しかける", true);
			StartCoroutine (IChildEvent ());
			return;
		}
		StartCoroutine(GetStageTextSend ("子供達風船回収後"));
	}
	private IEnumerator IChildEvent ()
	{
		GetTextWindow.IsUICollid = true;
		GetTextWindow.IsObjCollid = true;
		yield return StartCoroutine (GetStageTextSend ("子供達に話しかける"));
		GetTextWindow.IsUICollid = false;
	}
	public void OnBroom()
	{
		AudioController.Play("ゲット");
		GetItem.OnItemGetToString (broom, "Broom");
		GetUpScreen.OnUpScreenName ("Broom");
		StartCoroutine (GetStageTextSend ("ほうきをタップ", true));
	}
	public void OnDragBroom()
	{
		// Swipes count only while the broom item is active, as recorded by OnItem.
		if (Session.GetBoolean ("アイテム(ほうき)", false) == false)
		{
			return;
		}
		// isswype makes a drag count once, even if this handler fires many times during one drag.
		if(isswype == false)
		{
			AudioController.Play("スワイプ");
			isswype = true;
			swypecount++;
		}
	}
	public void OnDragOutBroom()
	{
		if (Session.GetBoolean ("アイテム(ほうき)", false) == false)
		{
			return;
		}
		// Only a drag that was counted on its way in is checked on its way out.
		if(isswype)
		{
			isswype = false;
			DragBroomCheck();
		}
	}
	private void DragBroomCheck()
	{
		// One leaf is removed for every two swipes. With 3 leaves: swipe 1 leaves 0 removed, swipe
		// 2 hides leavelist[0], swipe 4 hides leavelist[1], and swipe 6 reaches 3 and takes the
		// branch below.
		if (swypecount % 2 == 0)//スワイプ終了時にカウント
		{
			leavecount++;
		}
		// When the count reaches the list size, the whole pile is hidden through its parent, so
		// the last leaf is never hidden on its own. With an empty list, this runs on the first
		// swipe.
		if (leavecount == leavelist.Count)
		{
			leave.SetActive (false);
			// Clearing the flag makes both drag handlers return early from now on, so no more
			// swipes are counted.
			Session.SetBoolean ("アイテム(ほうき)", false);
			GetItem.ItemUsed ("アイテム(ほうき)");
			GetTextWindow.IsUICollid = true;
			GetTextWindow.IsObjCollid = true;
			StartCoroutine (IBroomEventEnd ());
			return;
		}
		if (leavecount >= 1)
		{
			leavelist[leavecount - 1].SetActive (false);
		}
	}
	private IEnumerator IBroomEventEnd()
	{
		yield return StartCoroutine (GetStageTextSend ("ほうきをアクティブにして落ち葉をスワイプ"));
		GetTextWindow.IsUICollid = false;
	}
	public void OnWood ()
	{
		if (Session.GetBoolean("風船ゲット", false))
		{
			StartCoroutine(GetCommonTextSend("木通常"));
			return;
		}
		// The first tree tap after talking to the children enables the broom's collider so the
		// broom can be picked up. The flag keeps this from running twice.
		if (Session.GetBoolean ("子供に話しかける", false) && Session.GetBoolean ("木をタップ", false) == false)
		{
			broom.collider2D.enabled = true;
			Session.SetBoolean ("木をタップ", true);
			GetTextWindow.IsUICollid = true;
			GetTextWindow.IsObjCollid = true;
			StartCoroutine (IWoodEvent());
			return;
		}
		if (leave.activeSelf)
		{
			if (Session.GetBoolean ("ほうきゲット", false) || Session.GetBoolean ("木をタップ", false))
			{
				StartCoroutine(GetCommonTextSend("木St10フラグ後2"));
			}
			else
			{
				StartCoroutine(GetCommonTextSend("木St10"));
			}
		}
		else
		{
			StartCoroutine(GetCommonTextSend("木St10フラグ後3"));
		}
	}
	private IEnumerator IWoodEvent ()
	{
		yield return StartCoroutine (GetStageTextSend ("木をタップ"));
		GetTextWindow.IsUICollid = false;
	}
	public void OnBalloon()
	{
		// The balloon can be taken only after the leaf pile has been hidden and the other flag is
		// set.
		if (Session.GetBoolean("チレット押した", false) && leave.activeSelf == false)
		{
			Session.SetBoolean("風船ゲット", true);
			GetItem.FellowInit("Cat");
			StartCoroutine (IGetBalloon ());
			return;
		}
		StartCoroutine(GetCommonTextSend("風船St10通常"));
	}
	private IEnumerator IGetBalloon ()
	{
		GetTextWindow.IsUICollid = true;
		GetTextWindow.IsObjCollid = true;
		yield return StartCoroutine(GetStageTextSend("チレットをアクティブにして風船をタップ"));
		GetTextWindow.IsUICollid = true;
		GetTextWindow.IsObjCollid = true;
		AudioController.Play("ゲット");
		GetItem.OnItemGetToString(balloon, "Balloon");
		GetUpScreen.OnUpScreenName ("Balloon");
		yield return StartCoroutine(GetStageTextSend("風船ゲット", true));
		GetTextWindow.IsUICollid = false;
	}
}
