/*
 * Runs the home stage. Init moves to the living room, blocks text-window hits and hides the bottom
 * toolbar. IFade then re-enables one map icon, shows banners and plays the opening dialogue, after
 * which EventStrat restores UI hits. Taps on the cookie can, on the opened-can up-screen and on
 * the net each start a dialogue coroutine stored under a name through AddTextSend, so later
 * handlers can stop it with the same key. ClickEvent callbacks on the first dialogue line chain
 * the steps: opening the can, getting the empty can, and, after the net and can are combined,
 * fading to the map.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//自宅
public class GameManager03 : BaseGameManager {

	/// <summary>
	/// Stage object of the can, found once in Init and later handed to GetItem.OnItemGetToString by
	/// IGetEmptyCan, so Init must have run before the can is given.
	/// </summary>
	GameObject cookiecan;

	protected override IEnumerator Init()
	{
		//自宅に移動
		Singleton<StageGroup>.Instance.SetLocation("自宅");
		Singleton<StageGroup>.Instance.ActiveStage("リビング");

		cookiecan = StageGroup.GetStageObject("CookieCan");

		//テキストウィンドウの当たり判定を消す
		GetTextWindow.IsUICollid = true;
		// EventStrat sets only IsUICollid back to false once the opening dialogue ends, while
		// IsObjCollid stays true.
		GetTextWindow.IsObjCollid = true;

		// Stays hidden until EventStrat shows it again after the opening dialogue.
		GetUI.GetToolBar.IsToolBarInActive(ToolBar.Type.Bottom);

		UpScreenGroup.GetUpObject("Apple").GetComponent<UI2DSprite>().enabled = true;

		yield return null;
	}

	protected override IEnumerator IFade()
	{
		GetUI.GetMenu.MapIconInActive();
		GetUI.GetMenu.MapIconActive("学校");

		// The base fade finishes before the banners appear and the dialogue begins.
		yield return StartCoroutine(base.IFade());

		// With no AdManager instance, the banners are skipped and the stage still starts.
		if (Singleton<AdManager>.Instance != null) {
			Singleton<AdManager>.Instance.BannerShow("上段バナー");
			Singleton<AdManager>.Instance.BannerShow("下段バナー");
		}

		// Not awaited, so IFade returns while the opening dialogue is still running.
		StartCoroutine(EventStrat());
	}

	//データから指定のものをテキストウィンドウにセットしておく
	protected override void SetText()
	{
		// Registers both up-screen dialogues ahead of time so their keys already exist in textsend
		// when OnItemSynthesis stops them.
		SetCookieCanText ();
		SetNetUpText ();
	}

	IEnumerator EventStrat()
	{
		//テキストを取得して会話送りする
		List<TextData.Data.Content.Line> data = GetStageText.GetText("ステージ開始イベント");
		// Waits for the whole opening dialogue, so the toolbar and UI hits come back only after it
		// ends.
		yield return StartCoroutine (GetTextWindow.TextSend (data, 0.05f,false,true));

		//ツールバー表示
		GetUI.GetToolBar.IsToolBarActive(ToolBar.Type.Bottom);

		//テキストウィンドウの当たり判定を戻す
		GetTextWindow.IsUICollid = false;

	}

	//クッキー缶のタップ
	public void OnCookieCan()
	{
		AudioController.Play("ひらめき");

		GetTextWindow.IsUICollid = true;
		GetTextWindow.IsObjCollid = true;

		// Both hit kinds stay blocked after this point until another handler, such as EventStrat
		// or a later dialogue, changes them.
		StartCoroutine(ICookieCanEvent());
	}

	IEnumerator ICookieCanEvent()
	{

		List<TextData.Data.Content.Line> data = GetStageText.GetText("クッキー缶をタップ");

		//クッキー缶を開ける演出
		data[0].ClickEvent = IOpenCan;

		//小メソッドの用意
		AddTextSend("クッキー缶をタップ",GetStageTextSend(data,true,0.05f));

		// Storing the dialogue under its key first lets OnUpOpenCookieCan stop this same
		// enumerator later.
		yield return StartCoroutine(textsend["クッキー缶をタップ"]);
	}

	IEnumerator IOpenCan()
	{
		// Closes the current up-screen before the opened-can up-screen is shown.
		Singleton<UpScreenGroup>.Instance.UpScreenClose ();

		Singleton<UpScreenGroup>.Instance.OnUpScreenName ("OpenCookieCan");

		yield return null;
	}

	//クッキー缶を開けるアップからの処理
	public void OnUpOpenCookieCan(){

		// Until this Session flag is set elsewhere, a tap on the opened can does nothing.
		if (!Session.GetBoolean ("チロ押した", false)) {
			return;
		}

		Singleton<ItemManager>.Instance.FellowInit ("Dog");

		GetTextWindow.IsActive = false;
		GetTextWindow.IsUICollid = true;
		GetTextWindow.IsObjCollid = true;

		//クッキー缶のテキストを止める
		StopCoroutine(textsend["クッキー缶をタップ"]);

		// The can-tap dialogue is stopped just above, which relies on OnCookieCan having
		// registered that key first.
		StartCoroutine(IOpenCookieCanEvent());
	}

	//チロと会話をしてクッキー缶を得る
	IEnumerator IOpenCookieCanEvent()
	{
		
		List<TextData.Data.Content.Line> data = GetStageText.GetText("チロのアイコンをタップ");

		//クッキー缶を開けるアップ表示
		data[0].ClickEvent = IGetEmptyCan;

		//小メソッドの用意
		AddTextSend("チロのアイコンをタップ",GetStageTextSend(data,true,0.05f));

		// The ClickEvent on the first line is how IGetEmptyCan runs, so the item is given as soon
		// as that line is clicked.
		yield return StartCoroutine(textsend["チロのアイコンをタップ"]);
	}

	//空の缶を手に入れてアップ表示
	IEnumerator IGetEmptyCan()
	{
		Singleton<UpScreenGroup>.Instance.UpScreenClose ();

		//空のクッキー缶を手に入れる
		Singleton<UpScreenGroup>.Instance.OnUpScreenName ("CookieCan");
		// Gives the can item by passing the cached stage object and the same name that was used
		// for the up-screen.
		GetItem.OnItemGetToString (cookiecan, "CookieCan");

		yield return null;
	}

	//ネットのタップ
	public void OnNet()
	{
		//ネットのテキストを止める
		StopCoroutine(textsend["UpNet"]);

		List<TextData.Data.Content.Line> data = GetStageText.GetText("ワイヤー部分をタップ");

		//小メソッドの用意
		AddTextSend("ワイヤー部分をタップ",GetStageTextSend(data,true,0.05f));

		// The dialogue is kept under its own key so that OnItemSynthesis can stop it if the
		// combination happens.
		StartCoroutine(textsend["ワイヤー部分をタップ"]);
	}

	//アイテムがタップされた時
	public override void OnItem(ItemBox itembox)
	{
		// Stores whether the item box is framed as a Session bool named after the item.
		// OnItemSynthesis reads the net and can flags this way.
		Session.SetBoolean(itembox.ItemName,itembox.IsActiveFrame);
	}

	//アイテムがタップされたらここに通知が来る
	public override void ItemUpScreen(ItemBox itembox)
	{
		// Each view registers a fresh enumerator before starting it, because a finished C#
		// iterator cannot be run again.
		if(itembox.ItemName.Contains("クッキー缶"))
		{
			SetCookieCanText ();
			StartCoroutine(textsend["クッキー缶アップ"]);
		}
		else if(itembox.ItemName.Contains("ネット"))
		{
			SetNetUpText ();
			StartCoroutine(textsend["ネットアップ"]);
		}
	}

	//アイテムの合成をタップした時
	public void OnItemSynthesis()
	{
		// Combination happens only when the can up-screen is open and the net is selected, or the
		// net up-screen is open and the can is selected. For example, viewing CookieCan with the
		// net flag true sets result to true.
		bool result = false;

		//クッキー缶の場合は網を確認
		if(Singleton<UpScreenGroup>.Instance.NowUpScreenName.Contains("CookieCan"))
		{
			if (Session.GetBoolean ("アイテム(ネット)", false)) {

				//合成するテキストをストップ
				StopCoroutine(textsend["クッキー缶アップ"]);

				result = true;
			}
		}

		//ネットの場合はクッキー缶を確認
		else if(Singleton<UpScreenGroup>.Instance.NowUpScreenName.Contains("Net"))
		{
			if (Session.GetBoolean ("アイテム(クッキー缶)", false)) {

				//合成するテキストをストップ
				StopCoroutine(textsend["ネットアップ"]);

				result = true;
			}
		}

		if (result) {

			//待機させている部分のテキストをストップ
			StopCoroutine (textsend ["クッキー缶アップ"]);
			// Stops every dialogue that could still be waiting. This depends on the earlier tap
			// handlers having stored the Chiro-icon and wire keys.
			StopCoroutine (textsend ["ネットアップ"]);
			StopCoroutine (textsend ["チロのアイコンをタップ"]);
			StopCoroutine (textsend ["ワイヤー部分をタップ"]);

			GetTextWindow.IsUICollid = true;
			GetTextWindow.IsObjCollid = true;

			//縄と缶を合成
			AudioController.Play("ゲット");
			// Merges the two items, then shows the BirdCage up-screen before the combination
			// dialogue starts.
			GetItem.Synthesis ("アイテム(ネット)", "アイテム(クッキー缶)");
			Singleton<UpScreenGroup>.Instance.OnUpScreenName ("BirdCage");

			StartCoroutine(IItemSynthesis());
		}
	}

	IEnumerator IItemSynthesis()
	{
		//テキストを取得して会話送りする
		List<TextData.Data.Content.Line> data = GetStageText.GetText("缶とワイヤーを組み合わせる");

		//タップしたらマップを表示
		data[0].ClickEvent = IMapStartUp;

		//小メソッドの用意
		AddTextSend("缶とワイヤーを組み合わせる",GetStageTextSend(data,false,0.05f));

		yield return StartCoroutine(textsend["缶とワイヤーを組み合わせる"]);

		// The object-hit flag is set only after the whole combination dialogue has finished.
		GetTextWindow.IsObjCollid = true;
	}

	//学校をタップしてマップを開く
	IEnumerator IMapStartUp()
	{
		// The delegate passed to the fade hides the banners when an AdManager exists and opens the
		// map.
		yield return StartCoroutine(GetFade.TransFade(0.25f, delegate {

			if (Singleton<AdManager>.Instance != null) {
				Singleton<AdManager>.Instance.BannerHide(string.Empty);
			}
			GetUI.GetMenu.MapAppearance(); 
		}));
	}

	/// <summary>
	/// The action argument is ignored, and the stage is ended through StageClear with no callback.
	/// </summary>
	public override void OnSchool(System.Action action = null)
	{
		Singleton<StageClear>.Instance.EventStart (null);
	}


	/// <summary>
	/// Builds a new enumerator on every call, replacing the one stored under the same key.
	/// </summary>
	void SetCookieCanText()
	{
		IEnumerator joint_comSend = GetCommonTextSend ("クッキー缶アップ", 0.05f);
		AddTextSend ("クッキー缶アップ", joint_comSend);
	}

	void SetNetUpText()
	{
		IEnumerator joint_comSend = GetCommonTextSend ("ネットアップ", 0.05f);
		AddTextSend ("ネットアップ", joint_comSend);
	}
}
