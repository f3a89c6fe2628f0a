/*
 * Runs a stage in which a sprite tweens away at the start, a four-dial lock must be set, and a
 * spill is wiped with the cloth item to clear the stage. Init caches the uncle tweens, dial labels
 * and stage objects, then IFade starts EventStrat, whose tween completion calls UncleScreenOut
 * through the callback Init registers. The same color tween gets a new onFinished callback in
 * IUncleEvent and again in DrinkDirtCheck, so one tween ends in different handlers as the stage
 * goes on. Session flags tie item selection, the dials and the soil dig together, and a
 * PlayerPrefs value keeps the dig result across runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameManager07 : BaseGameManager
{
	// Tween
	private TweenObj uncle = new TweenObj();
	private Transform drinkbar;

	// KeyNumber
	private UILabel keynumber1;
	private UILabel keynumber2;
	private UILabel keynumber3;
	private UILabel keynumber4;

	private GameObject lockerkey;

	private GameObject locker;

	private GameObject soildig;

	// Dirt
	private GameObject drinkdirt;
	/// <summary>
	/// isswype stays true between the start and end of one drag, so each drag adds exactly one to
	/// swypecount however many drag events it fires.
	/// </summary>
	private bool isswype = false;
	private int swypecount = 0;

	protected override IEnumerator Init ()
	{
		GetStageGroup.SetLocation("ネットカフェ");
		GetStageGroup.ActiveStage("スタッフルーム");

		// テキスト・UI操作禁止
		GetTextWindow.IsUICollid = true;
		GetTextWindow.IsObjCollid = true;
		GetUI.GetToolBar.IsToolBarInActive (ToolBar.Type.Bottom);
		
		// Tween
		uncle = new TweenObj();
		uncle.render	= StageGroup.GetStageObject("Uncle").GetComponent <SpriteRenderer>();
		uncle.transform = uncle.render.transform;
		uncle.pos	 	= uncle.render.GetComponent <TweenPosition>();
		uncle.color 	= uncle.render.GetComponent <TweenColor>();

		// When the color tween finishes, UncleScreenOut moves the sprite into the drink bar;
		// IUncleEvent later replaces this callback with its own.
		EventDelegate.Callback onfinish = new EventDelegate.Callback (UncleScreenOut);
		uncle.color.SetOnFinished (onfinish);
		drinkbar = StageGroup.GetStage ("ネットカフェ", "ドリンクバー").transform;

		// Number
		keynumber1 = UpScreenGroup.GetUpObject ("KeyNumber1").GetComponent <UILabel>();
		keynumber2 = UpScreenGroup.GetUpObject ("KeyNumber2").GetComponent <UILabel>();
		keynumber3 = UpScreenGroup.GetUpObject ("KeyNumber3").GetComponent <UILabel>();
		keynumber4 = UpScreenGroup.GetUpObject ("KeyNumber4").GetComponent <UILabel>();

		drinkdirt = StageGroup.GetStageObject ("DrinkDirt");
		drinkdirt.SetActive (true);

		lockerkey = StageGroup.GetStageObject ("LockerKey");
		locker = StageGroup.GetStageObject ("Locker");

		soildig = UpScreenGroup.GetUpObject ("SoilDig");
		// A stored value of 1 is written only at the end of ISoilDig, so on later loads the dig
		// spot is disabled and both capsule flags are preset.
		if (PlayerPrefs.GetInt ("まことの親密度", 0) == 1) {
			soildig.collider2D.enabled = false;
			Session.SetBoolean ("タイムカプセル", true);
			Session.SetBoolean ("タイムカプセル回収", true);
		}else {
			soildig.collider2D.enabled = true;
		}


		// Dial 2 starts counted as correct, so FlagCheck can pass without dial 2 ever being
		// tapped; a tap recomputes the flag from the new digit, which is correct again only after
		// cycling back to 0.
		Session.SetBoolean ("ロッカー鍵2", true);


		yield return null;
	}

	protected override IEnumerator IFade ()
	{
		// Menu
		GetUI.GetMenu.MapIconInActive();
		GetUI.GetMenu.MapIconActive("自宅", "学校", "ネットカフェ");
		
		yield return StartCoroutine (base.IFade ());

		// Ad
		if (AdManager.Instance != null) {
			AdManager.Instance.BannerShow("上段バナー");
			AdManager.Instance.BannerShow("下段バナー");
		}
		
		// 最初のテキスト
		StartCoroutine (EventStrat());
	}
	
	protected override void SetText ()
	{
	}
	
	private IEnumerator EventStrat ()
	{
		// 最初のテキスト
		List<TextData.Data.Content.Line> data = GetStageText.GetText ("ステージ開始イベント");
		yield return StartCoroutine (GetTextWindow.TextSend (data, 0.05f, false, true));
		GetUI.GetToolBar.IsToolBarInActive (ToolBar.Type.Bottom);

		// スクリーンアウト
		Vector3 scale = uncle.transform.localScale;
		scale.x = -1f;
		uncle.transform.localScale = scale;
		uncle.color.Play ();
		uncle.pos.Play ();
		GetTextWindow.IsUICollid = true;
		GetTextWindow.IsObjCollid = true;
	}

	private IEnumerator IStageClear ()
	{
		GetTextWindow.IsUICollid = true;
		GetTextWindow.IsObjCollid = true;
		List<TextData.Data.Content.Line> data = GetStageText.GetText ("ドリンクを拭き終わった");
		yield return StartCoroutine (GetStageTextSend (data, false, 0.05f));
		GetStageClear.EventStart(null);
	}

	public override void OnItem (ItemBox itembox)
	{
		// Stores the item's frame state under the item's own name, which is how OnDragDrinkDirt
		// and OnDrinkDirt tell whether the cloth item is selected.
		Session.SetBoolean (itembox.ItemName, itembox.IsActiveFrame);
	}

	public override void ItemUpScreen (ItemBox itembox)
	{
		if (itembox.ItemName.Contains ("ぞうきん")) {
			List<TextData.Data.Content.Line> data = GetCommonText.GetText ((int)TextData.Data.ORDER.共通, "ぞうきんアップ");
			StartCoroutine (GetCommonTextSend (data, 0.05f));
		}
	}



	public void UncleScreenOut ()
	{
		// Reparents the sprite under the first child of the drink bar stage, then resets scale, x
		// position and color so it shows there un-mirrored and opaque after the fade-out tween.
		uncle.transform.parent = drinkbar.GetChild (0);
		uncle.transform.localScale = Vector3.one;
		Vector3 position = uncle.transform.localPosition;
		position.x = 0f;
		uncle.transform.localPosition = position;
		uncle.render.SetColor (1f);
		StartCoroutine (IUncleScreenOut ());
	}
	private IEnumerator IUncleScreenOut ()
	{
		List<TextData.Data.Content.Line> data = GetStageText.GetText ("おじさんが去った後");
		yield return StartCoroutine (GetTextWindow.TextSend (data, 0.05f, false, true));
		GetUI.GetToolBar.IsToolBarActive (ToolBar.Type.Bottom);
		
		// Only UI collision comes back here; object collision stays as EventStrat left it.
		GetTextWindow.IsUICollid = false;
	}





	public void OnUncle ()
	{
		AudioController.Play ("タップ");
		// Disabling the uncle's collider stops repeat taps during the talk, and the locker key
		// spot becomes tappable from here on, which OnLockerKey checks.
		uncle.transform.collider2D.enabled = false;
		GetTextWindow.IsObjCollid = true;
		GetTextWindow.IsUICollid = true;
		lockerkey.collider2D.enabled = true;
		GetTextWindow.IsObjCollid = true;
		StartCoroutine (IUncleEvent ());
	}
	private IEnumerator IUncleEvent ()
	{
		yield return StartCoroutine (GetStageTextSend ("おじさんに話しかける", false, 0.05f));
		GetTextWindow.IsObjCollid = true;
		GetUI.GetToolBar.IsToolBarInActive (ToolBar.Type.Bottom);

		EventDelegate.Callback onfinish = new EventDelegate.Callback (() => {
			GetUI.GetToolBar.IsToolBarActive (ToolBar.Type.Bottom);
			uncle.transform.SetActive (false);
			uncle.transform.localScale = Vector3.one;
			uncle.transform.collider2D.enabled = false;
			GetTextWindow.IsObjCollid = false;
			GetTextWindow.IsUICollid = false;
		} );
		// SetOnFinished replaces the UncleScreenOut callback, so this replay hides the sprite
		// instead of moving it; ResetToBeginning is needed because both tweens already ran forward
		// once.
		uncle.color.SetOnFinished (onfinish);
		Vector3 scale = uncle.transform.localScale;
		scale.x = -1f;
		uncle.transform.localScale = scale;
		uncle.color.ResetToBeginning ();
		uncle.pos.ResetToBeginning ();
		uncle.color.Play ();
		uncle.pos.Play ();
	}



	public void OnLockerKey ()
	{
		// The collider state doubles as a stage check: it is off until OnUncle and off again once
		// FlagCheck opens the lock.
		if (lockerkey.collider2D.enabled) {
			if (Session.GetBoolean ("カレンダーSt7フラグ", false)) {
				StartCoroutine (GetStageTextSend ("掃除道具入れをタップ(フラグ回収後)", true, 0.05f));
			}else {
				Session.SetBoolean ("ロッカーを調べる", true);
				StartCoroutine (GetStageTextSend ("掃除道具入れをタップ", true, 0.05f));
			}
		}
	}
	public void OnKeyNumber1 ()
	{
		AudioController.Play ("タップ");
		// The target digits are 1, 0, 1 and 9 for dials 1 to 4; each tap advances the digit and
		// rewrites that dial's flag from the new value.
		int number = GetKeyNumber (keynumber1);
		Session.SetBoolean ("ロッカー鍵1", number == 1);
		FlagCheck ();
	}
	public void OnKeyNumber2 ()
	{
		AudioController.Play ("タップ");
		int number = GetKeyNumber (keynumber2);
		Session.SetBoolean ("ロッカー鍵2", number == 0);
		FlagCheck ();
	}
	public void OnKeyNumber3 ()
	{
		AudioController.Play ("タップ");
		int number = GetKeyNumber (keynumber3);
		Session.SetBoolean ("ロッカー鍵3", number == 1);
		FlagCheck ();
	}
	public void OnKeyNumber4 ()
	{
		AudioController.Play ("タップ");
		int number = GetKeyNumber (keynumber4);
		Session.SetBoolean ("ロッカー鍵4", number == 9);
		FlagCheck ();
	}
	/// <summary>
	/// Advances the label's digit by one and wraps 9 to 0; text that fails to parse counts as 0 and
	/// so becomes 1. For example "3" gives 4 and "9" gives 0.
	/// </summary>
	private int GetKeyNumber (UILabel keynumber)
	{
		int number = 0;
		int.TryParse (keynumber.text, out number);
		number = (number >= 9) ? 0 : number + 1;
		keynumber.text = number.ToString ();
		return number;
	}
	private void FlagCheck ()
	{
		// ANDs the flags for dials 1 to 4, so a single false flag keeps clear false and the lock
		// opens only on the tap that makes the last dial correct.
		bool clear = true;
		for (int i = 1; i <= 4; ++i) {
			string sessionKey = PublicMethod.StringBuild ("ロッカー鍵", i);
			clear &= Session.GetBoolean (sessionKey, false);
		}

		if (clear) {
			GetUI.GetToolBar.IsToolBarInActive (ToolBar.Type.Bottom);
			lockerkey.collider2D.enabled = false;
			GetTextWindow.IsUICollid = true;
			GetTextWindow.IsObjCollid = true;
			StartCoroutine(IKeySuccessFull ());
		}
	}
	private IEnumerator IKeySuccessFull ()
	{
		AudioObject audioobj = AudioController.Play ("正解");
		// Waits for the length of the success sound before it shows the opened locker and closes
		// the up screen.
		yield return new WaitForSeconds (audioobj.clipLength);
		locker.SetActive (true);
		GetUpScreen.UpScreenObjClose ();
		yield return StartCoroutine (GetStageTextSend ("解錠", true, 0.05f));
		GetTextWindow.IsUICollid = false;
	}



	public void OnDustCloth ()
	{
		GetUpScreen.OnUpScreenName ("DustCloth");
		GetTextWindow.OnTextWindowClose ();
		StartCoroutine (GetStageTextSend ("ぞうきんをタップ", true, 0.05f));
	}

	public void OnSoilDig ()
	{
		// Both flags must already be set elsewhere; clearing the second one means it has to be set
		// again before another attempt.
		if (Session.GetBoolean ("タイムカプセル", false) && Session.GetBoolean ("チロ押した", false)) {
			soildig.collider2D.enabled = false;
			Session.SetBoolean ("チロ押した", false);
			ItemManager.Instance.FellowInit ("Dog");
			// Stops the running up-screen text so it does not overlap the dig sequence's own
			// texts.
			StopCoroutine (textsend ["UpSoil"]);
			StartCoroutine (ISoilDig ());
		}
	}
	private IEnumerator ISoilDig ()
	{
		// IsObjColl blocks stage taps for the whole sequence and is released only at its end.
		GetStageGroup.IsObjColl = true;
		yield return StartCoroutine (GetStageTextSend ("チロをアクティブにして土をタップ", false, 0.05f));
		AudioObject audioobj = AudioController.Play ("正解");
		yield return new WaitForSeconds (audioobj.clipLength);
		GetUpScreen.OnUpScreenName ("TimeCapsule");
		yield return StartCoroutine (GetStageTextSend ("タイムカプセル出現", false, 0.05f));
		Session.SetBoolean ("タイムカプセル回収", true);
		GetUpScreen.UpScreenObjClose ();

		AudioController.Play("親密");
		// Persisting 1 here is what makes Init skip the dig on later loads.
		PlayerPrefs.SetInt("まことの親密度", 1);

		GetTextWindow.OnTextWindowClose ();
		yield return StartCoroutine (GetStageTextSend ("タイムカプセル出現フラグ後", true, 0.05f));
		GetStageGroup.IsObjColl = false;
	}




	public void OnDragDrinkDirt ()
	{
		// Drags count only while the cloth item is selected.
		if (!Session.GetBoolean ("アイテム(ぞうきん)", false))
			return;
		if (!isswype) {
			AudioController.Play ("スワイプ");
			isswype = true;
			++swypecount;
		}
	}
	public void OnDragedDrinkDirt ()
	{
		if (!Session.GetBoolean ("アイテム(ぞうきん)", false))
			return;
		if (isswype) {
			isswype = false;
			DrinkDirtCheck ();
		}
	}
	private void DrinkDirtCheck ()
	{
		// Two completed drags are needed: the first ends with swypecount 1 and does nothing, and
		// the second ends with 2 and wipes the spill. The uncle is then reactivated and both
		// tweens play in reverse, and their completion now starts IStageClear.
		if (2 <= swypecount) {
			GetItem.ItemUsed ("アイテム(ぞうきん)");
			drinkdirt.SetActive (false);
			uncle.transform.SetActive (true);
			uncle.color.PlayReverse ();
			uncle.pos.PlayReverse ();

			EventDelegate.Callback onfinish = new EventDelegate.Callback (() => {
				StartCoroutine (IStageClear ());
			});
			uncle.color.SetOnFinished (onfinish);
		}
	}

	public void OnDrinkDirt ()
	{
		// Shows the plain drink server text only when the cloth is not selected; with the cloth
		// selected, the drag handlers take the input.
		if (Session.GetBoolean ("アイテム(ぞうきん)", false))
			return;
		StartCoroutine (GetCommonTextSend ("ドリンクサーバー通常", 0.05f));
	}
}
