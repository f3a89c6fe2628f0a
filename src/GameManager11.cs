/*
 * Runs the flowerbed stage as a chain of items and Session flags. A watering can is given after
 * the opening text, and using it at the tap unlocks the dust box, which gives a dirty bottle. The
 * dirty bottle at the tap becomes a bottle of dirty water. Tilting the device while that bottle's
 * close-up is shown drains it, frame by frame in Update, over one sound clip's length, leaving an
 * empty bottle. The empty bottle at the tap becomes clean water, and talking to the aunt with it
 * active clears the stage. Each step uses up the old item, grants the next under the same
 * PetBottle object, and updates the sprites shown.
 */
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class GameManager11 : BaseGameManager
{
	/// <summary>
	/// Sprites in the bottle close-up that show the dirt, the liquid level (through fillAmount) and
	/// a mask.
	/// </summary>
	private struct PetBottle
	{
		public UI2DSprite dirt, liquiddirt, mask;
	}
	private PetBottle petbottle;
	private AudioObject audioobj;
	/// <summary>
	/// -1 means draining has not started. PetBottleSlope sets the start time once.
	/// </summary>
	private float starttime = -1;
	protected override IEnumerator Init ()
	{
		GetStageGroup.SetLocation("公園");
		GetStageGroup.ActiveStage("花壇前");
		GetTextWindow.IsUICollid = true;
		GetTextWindow.IsObjCollid = true;
		GetUI.GetToolBar.IsToolBarInActive(ToolBar.Type.Bottom);
		petbottle.dirt = UpScreenGroup.GetUpObject ("PetBottleDirt").GetComponent<UI2DSprite> ();
		petbottle.liquiddirt = UpScreenGroup.GetUpObject ("LiquidDirt").GetComponent<UI2DSprite> ();
		petbottle.mask = UpScreenGroup.GetUpObject ("LiquidMask").GetComponent<UI2DSprite> ();
		yield return null;
	}
	protected override IEnumerator IFade()
	{
		GetUI.GetMenu.MapIconInActive ();
		GetUI.GetMenu.MapIconActive ("自宅", "学校", "ネットカフェ", "公園");
		yield return StartCoroutine (base.IFade ());
		if (Singleton <AdManager>.Instance != null) {
			Singleton <AdManager>.Instance.BannerShow("上段バナー");
			Singleton <AdManager>.Instance.BannerShow("下段バナー");
		}
		StartCoroutine(EventStrat());
	}
	protected override void SetText()
	{}
	/// <summary>
	/// Polled every frame, but the flags in PetBottleSlope keep it idle until the dirty-water step
	/// is done.
	/// </summary>
	private void Update()
	{
		PetBottleSlope ();
	}
	private IEnumerator EventStrat()
	{
		yield return StartCoroutine (GetStageTextSend ("ステージ開始イベント"));
		GetUI.GetToolBar.IsToolBarInActive(ToolBar.Type.Bottom);
		GetTextWindow.IsUICollid = true;
		GetTextWindow.IsObjCollid = true;
		// The watering can is given right after the opening text, with its close-up shown.
		GetItem.OnItemGetTwoString ("アイテム(じょうろ)", "WateringCan");
		GetUpScreen.OnUpScreenName ("WateringCan");
		yield return StartCoroutine(GetStageTextSend("じょうろを借りた", true));
		GetTextWindow.IsUICollid = false;
	}
	private IEnumerator IStageClear()
	{
		GetTextWindow.IsUICollid = true;
		GetTextWindow.IsObjCollid = true;
		yield return StartCoroutine (GetStageTextSend ("ペットボトル(浄水)をアクティブにしておばさんに話しかける"));
		GetStageClear.EventStart ();
	}
	public override void OnItem (ItemBox itembox)
	{
		Session.SetBoolean(itembox.ItemName, itembox.IsActiveFrame);
	}
	public override void ItemUpScreen (ItemBox itembox)
	{
		if (itembox.ItemName.Contains ("じょうろ"))
		{
			// The text changes once the can has been used at the tap.
			if (Session.GetBoolean("じょうろ終了", false) == false)
			{
				StartCoroutine(GetCommonTextSend("じょうろアップ"));
				return;
			}
			StartCoroutine(GetCommonTextSend("じょうろ(底抜け確認後)アップ"));
			return;
		}
		// Names are matched by substring in this order, and the first match wins.
		if (itembox.ItemName.Contains ("汚れ"))
		{
			StartCoroutine(GetCommonTextSend("ペットボトル(汚れ)アップ"));
			return;
		}
		if (itembox.ItemName.Contains ("汚水"))
		{
			StartCoroutine(GetCommonTextSend("ペットボトル(汚水)アップ"));
			return;
		}
		if (itembox.ItemName.Contains ("空"))
		{
			StartCoroutine(GetCommonTextSend("ペットボトル(空)アップ"));
			return;
		}
		if (itembox.ItemName.Contains ("浄水"))
		{
			StartCoroutine(GetCommonTextSend("ペットボトル(浄水)アップ"));
		}
	}
	public void OnAunt ()
	{
		// Only the clean-water bottle, when active, clears the stage. Any other tap plays the
		// aunt's usual line.
		if (Session.GetBoolean("アイテム(ペットボトル浄水)"))
		{
			StartCoroutine(IStageClear());
			return;
		}
		AudioController.Play("タップ");
		StartCoroutine(GetCommonTextSend("おばさんSt11"));
	}
	public void OnDustBox()
	{
		// The bottle is given once, and only after the can has been used.
		if (Session.GetBoolean ("じょうろ終了", false) && Session.GetBoolean ("ペットボトルゲット", false) == false)
		{
			Session.SetBoolean ("ペットボトルゲット", true);
			StartCoroutine (IDustBoxEvent ());
			return;
		}
		AudioController.Play ("タップ");
		StartCoroutine (GetCommonTextSend ("くずかご通常"));
	}
	private IEnumerator IDustBoxEvent ()
	{
		GetTextWindow.IsUICollid = true;
		GetTextWindow.IsObjCollid = true;
		GetItem.OnItemGetTwoString ("アイテム(ペットボトル汚れ)", "PetBottle");
		GetUpScreen.OnUpScreenName ("PetBottle");
		yield return StartCoroutine (GetStageTextSend ("ゴミ箱をタップ", true));
		GetTextWindow.IsUICollid = false;
	}
	public void OnWater()
	{
		// Each branch below needs the flags of the earlier steps, so the order of the checks
		// decides which step a tap performs.
		if (Session.GetBoolean("アイテム(じょうろ)", false) && Session.GetBoolean ("じょうろ終了", false) == false)
		{
			AudioController.Play("タップ");
			Session.SetBoolean("じょうろ終了", true);
			GetItem.ItemUsedToFrame("アイテム(じょうろ)");
			StartCoroutine (IWaterEvent ());
			return;
		}
		if (Session.GetBoolean ("じょうろ終了", false) == false)
		{
			StartCoroutine(GetCommonTextSend("水道通常"));
			return;
		}
		// Dirty bottle to dirty water: the done flag blocks a repeat, and the close-up swaps the
		// dirt sprite for the liquid sprite.
		if (Session.GetBoolean ("アイテム(ペットボトル汚れ)", false) && Session.GetBoolean ("アイテム(ペットボトル汚れ)終了", false) == false)
		{
			Session.SetBoolean ("アイテム(ペットボトル汚れ)", false);
			Session.SetBoolean ("アイテム(ペットボトル汚れ)終了", true);
			GetItem.ItemUsed ("アイテム(ペットボトル汚れ)");
			GetItem.OnItemGetTwoString ("アイテム(ペットボトル汚水)", "PetBottle");
			petbottle.dirt.cachedGameObject.SetActive (false);
			petbottle.liquiddirt.cachedGameObject.SetActive (true);
			GetUpScreen.OnUpScreenName ("PetBottle");
			StartCoroutine (IPetBottleEvent ());
			return;
		}
		if (Session.GetBoolean ("アイテム(ペットボトル空)", false) && Session.GetBoolean ("アイテム(ペットボトル空)終了", false) == false)
		{
			GetItem.ItemUsed ("アイテム(ペットボトル空)");
			Session.SetBoolean ("アイテム(ペットボトル空)", false);
			GetItem.ItemUsed ("アイテム(ペットボトル空)");
			GetItem.OnItemGetTwoString ("アイテム(ペットボトル浄水)", "PetBottle");
			// The liquid was drained to 0. It is refilled to 1 and tinted cyan, and the mask is
			// shown again.
			petbottle.liquiddirt.fillAmount = 1f;
			petbottle.liquiddirt.color = Color.cyan;
			petbottle.mask.cachedGameObject.SetActive (true);
			GetUpScreen.OnUpScreenName ("PetBottle");
			Session.SetBoolean ("アイテム(ペットボトル空)終了", true);
			StartCoroutine (GetStageTextSend ("ペットボトル(空)をアクティブにして水道をタップ", true));
			return;
		}
		if (Session.GetBoolean ("じょうろ終了", false) && Session.GetBoolean ("アイテム(ペットボトル汚れ)終了", false) == false)
		{
			AudioController.Play("タップ");
			StartCoroutine(GetCommonTextSend("水道通常"));
			return;
		}
		// The dirty-water step is done but the bottle is not yet drained, so a hint text plays.
		if (Session.GetBoolean ("アイテム(浄水)ゲット", false) == false)
		{
			AudioController.Play ("タップ");
			StartCoroutine (GetStageTextSend ("ペットボトル(汚れ)をアクティブにして水道をタップ", true));
			return;
		}
		AudioController.Play("タップ");
		StartCoroutine (GetStageTextSend ("ペットボトル(空)ゲット後", true));
	}
	private IEnumerator IWaterEvent ()
	{
		GetTextWindow.IsUICollid = true;
		GetTextWindow.IsObjCollid = true;
		yield return StartCoroutine (GetStageTextSend ("じょうろをアクティブにして水道をタップ"));
		GetTextWindow.IsUICollid = false;
	}
	private IEnumerator IPetBottleEvent ()
	{
		GetTextWindow.IsUICollid = true;
		GetTextWindow.IsObjCollid = true;
		GetUpScreen.OnUpScreenName ("PetBottle");
		yield return StartCoroutine (GetStageTextSend ("ペットボトル(汚れ)をアクティブにして水道をタップ", true));
		GetTextWindow.IsUICollid = false;
	}
	private void PetBottleSlope()
	{
		// Tilt detection runs only after the dirty-water step, only while the bottle close-up is
		// open, and only until the tilt is accepted once.
		if (Session.GetBoolean("アイテム(ペットボトル汚れ)終了", false) && GetUpScreen.NowUpScreenName == "UpPetBottle" && Session.GetBoolean("傾きOK", false) == false)
		{
			var rotation = PublicMethod.Acceleration();
			if(rotation.x.RotationRange(90.0f, 10.0f) && rotation.y.RotationRange(180.0f, 5.0f))
			{
				if (petbottle.mask.cachedGameObject.activeSelf)
				{
					petbottle.mask.cachedGameObject.SetActive (false);
				}
				Session.SetBoolean ("傾きOK", true);
			}
		}
		if (Session.GetBoolean ("傾きOK", false) && Session.GetBoolean ("アイテム(浄水)ゲット", false) == false)
		{
			if (petbottle.liquiddirt.fillAmount > 0)
			{
				// The start time and the drain sound are taken on the first frame only, and later
				// frames reuse them.
				if(starttime < 0)
				{
					starttime = Time.timeSinceLevelLoad;
					audioobj = AudioController.Play("排水");
				}
				float nowtime = Time.timeSinceLevelLoad - starttime;
				// Mathf.Lerp clamps t, so the fill falls linearly to exactly 0. With a 2-second
				// clip, the fill is 0.75 after 0.5 seconds and 0 after 2 seconds. On the next
				// frame the block below runs.
				petbottle.liquiddirt.fillAmount = Mathf.Lerp(1f, 0f, nowtime / audioobj.clipLength);
				return;
			}
			// Setting this flag stops the drain block, so the empty bottle is granted only once.
			Session.SetBoolean ("アイテム(浄水)ゲット", true);
			GetItem.ItemUsed ("アイテム(ペットボトル汚水)");
			GetItem.OnItemGetTwoString ("アイテム(ペットボトル空)", "PetBottle");
			StartCoroutine (GetStageTextSend ("水を捨て終わった", true));
		}
	}
}
