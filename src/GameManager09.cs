/*
 * Runs a stage in which the player uses a search machine, types a shelf code, takes a book from
 * the shelf and hands it to the Ienashi sprite, after which choosing the park on the map clears
 * the stage. Init wires the color tween to start EventStrat, and IFade plays the tweens after the
 * base fade. Session flags order the steps: a correct code sets the search flag, the shelf trades
 * it for the book flag, and a selected book item lets OnIenashi run IStageClear.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameManager09 : BaseGameManager
{

	// Tween
	private TweenObj ienashi = new TweenObj();

	// Pass
	private UIInput inputanswer;

	protected override IEnumerator Init ()
	{
		GetStageGroup.SetLocation("ネットカフェ");
		GetStageGroup.ActiveStage("ドリンクバー");
		
		// テキスト・UI操作禁止
		GetTextWindow.IsUICollid = true;
		GetTextWindow.IsObjCollid = true;
		GetUI.GetToolBar.IsToolBarInActive (ToolBar.Type.Bottom);
		
		// Tween
		ienashi = new TweenObj();
		ienashi.render	= StageGroup.GetStageObject("Ienashi").GetComponent <SpriteRenderer>();
		ienashi.transform = ienashi.render.transform;
		ienashi.pos	 	= ienashi.render.GetComponent <TweenPosition>();
		ienashi.color 	= ienashi.render.GetComponent <TweenColor>();
		// The opening text waits for this tween to finish, and EventStrat then re-enables the
		// toolbar and UI collision.
		EventDelegate.Callback onfinish = new EventDelegate.Callback (() => {
			StartCoroutine (EventStrat ());
		});
		ienashi.color.SetOnFinished (onfinish);

		// InputPass
		inputanswer = UpScreenGroup.GetUpObject ("InputAnswer").GetComponent <UIInput>();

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

		ienashi.pos.Play ();
		ienashi.color.Play ();
	}
	
	protected override void SetText ()
	{
		// Registered up front so that OnSearchMachineOK can stop this key without first checking
		// that it exists.
		AddTextSend ("テキスト入力が不正解", GetStageTextSend ("テキスト入力が不正解", true, 0.05f));
	}
	private IEnumerator EventStrat ()
	{
		// 最初のテキスト
		List<TextData.Data.Content.Line> data = GetStageText.GetText ("ステージ開始イベント");
		yield return StartCoroutine (GetTextWindow.TextSend (data, 0.05f, false, true));
		GetUI.GetToolBar.IsToolBarActive (ToolBar.Type.Bottom);
		GetTextWindow.IsUICollid = false;
	}
	private IEnumerator IStageClear ()
	{
		GetTextWindow.IsUICollid = true;
		GetTextWindow.IsObjCollid = true;
		List<TextData.Data.Content.Line> data = GetStageText.GetText ("伊江梨に本を渡す");
		yield return StartCoroutine (GetStageTextSend (data, false, 0.05f));
		GetTextWindow.IsUICollid = true;
		GetTextWindow.IsObjCollid = true;
		GetUI.GetMenu.MapIconInActive ();
		GetUI.GetMenu.MapIconActive ("公園");
		// Only the park icon is left on the map and the fade runs MapAppearance; the clear itself
		// waits for OnPark.
		yield return StartCoroutine (GetFade.TransFade (.25f, () => {
			GetUI.GetMenu.MapAppearance();
		}));
		GetTextWindow.IsUICollid = false;
	}



	/// <summary>
	/// Choosing the park is what ends the stage after IStageClear has prepared the map.
	/// </summary>
	public override void OnPark (System.Action action)
	{
		GetStageClear.EventStart (null);
	}

	public override void OnItem (ItemBox itembox)
	{
		Session.SetBoolean (itembox.ItemName, itembox.IsActiveFrame);
	}

	public override void ItemUpScreen (ItemBox itembox)
	{
		if (itembox.ItemName.Contains ("本")) {
			StartCoroutine (GetCommonTextSend ("本アップ", 0.05f));
		}
	}




	public void OnIenashi ()
	{
		if (Session.GetBoolean ("アイテム(本)", false)) {
			StartCoroutine (IStageClear ());
		}else {
			StartCoroutine (GetStageTextSend ("伊江梨に本を渡す前", true, 0.05f));
		}
	}

	public void OnSearchMachine ()
	{
		AudioController.Play("タップ");
		// The first machine screen shows only before a correct code; afterwards, and after getting
		// the book, the machine gives common text.
		if (!Session.GetBoolean ("本ゲット", false) && !Session.GetBoolean ("検索結果後", false)) {
			GetUpScreen.OnUpScreenName ("SearchMachine1");
			IEnumerator cor = GetStageTextSend ("検索機をタップ", true, 0.05f);
			AddTextSend ("検索機をタップ", cor);
			StartCoroutine (textsend ["検索機をタップ"]);
		} else {
			StartCoroutine (GetCommonTextSend ("検索機St9〜", 0.05f));
		}
	}

	public void OnSearchMachineStart ()
	{
		// Hides the input so that ISearchInputEvent can show it again once the first text ends.
		if (inputanswer.gameObject.activeSelf) {
			inputanswer.gameObject.SetActive (false);
		}

		AudioController.Play("タップ");
		StopCoroutine (textsend ["検索機をタップ"]);
		GetUpScreen.OnUpScreenName ("SearchMachine2");
		StartCoroutine (ISearchInputEvent ());
	}

	private IEnumerator ISearchInputEvent ()
	{
		yield return StartCoroutine (GetStageTextSend ("検索ボタンをタップ1", false, 0.05f));
		// Started without waiting, so the input appears while the second text is still running.
		StartCoroutine (GetStageTextSend ("検索ボタンをタップ2", true, 0.05f));
		inputanswer.gameObject.SetActive (true);
		yield return null;
	}
	public void OnSearchMachineOK ()
	{	
		string answer = inputanswer.label.text;
		// Accepts the code with an upper or lower case first letter only; any other text plays the
		// wrong-answer text.
		if (answer == "P341" || answer == "p341") {
			AudioController.Play("正解");
			Session.SetBoolean ("検索結果後", true);
			// The correct-answer key exists only after a first correct entry, hence the check; the
			// wrong-answer key always exists from SetText.
			if (textsend.ContainsKey ("テキスト入力が正解")) {
				StopCoroutine (textsend ["テキスト入力が正解"]);
			}
			StopCoroutine (textsend ["テキスト入力が不正解"]);
			// A fresh enumerator is registered each time, since one that has already finished
			// would not replay.
			AddTextSend ("テキスト入力が正解", GetStageTextSend ("テキスト入力が正解", true, 0.05f));
			StartCoroutine (textsend ["テキスト入力が正解"]);
		} else {
			AudioController.Play("不正解");
			AddTextSend ("テキスト入力が不正解", GetStageTextSend ("テキスト入力が不正解", true, 0.05f));
			StartCoroutine (textsend ["テキスト入力が不正解"]);
		}
	}

	public void OnShelf ()
	{
		// The search flag is spent here and the book flag is set, so a second shelf tap shows the
		// normal text and the machine shows its later text.
		if (Session.GetBoolean ("検索結果後", false)) {
			StopSendMethod ("UpShelf");
			Session.SetBoolean ("検索結果後", false);
			Session.SetBoolean ("本ゲット", true);
			GetItem.OnItemGetTwoString ("アイテム(本)", "Book");
			GetUpScreen.OnUpScreenName ("Book");

			StartCoroutine (IGetBook ());
		} else {
			AudioController.Play("タップ");
			StartCoroutine (GetCommonTextSend ("本棚通常", 0.05f));
		}
	}
	private IEnumerator IGetBook ()
	{
		yield return StartCoroutine(GetStageTextSend("Pの棚をタップ", false, 0.05f));
		yield return StartCoroutine(GetStageTextSend("本をタップ", true, 0.05f));
	}

}
