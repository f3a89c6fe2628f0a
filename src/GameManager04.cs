/*
 * Runs the school-gate stage, which holds a four-dial combination lock. Init caches the four dial
 * labels from the up-screen group and blocks text-window hits, and IFade enables two map icons,
 * shows banners and plays the opening dialogue. Each dial tap goes through GetKeyNumber, which
 * advances the label by one, and then stores as a Session flag whether that dial now shows its
 * target digit. FlagCheck runs after every dial tap and starts the unlock sequence once all four
 * flags are true.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameManager04 : BaseGameManager {

	UILabel keynumber1, keynumber2, keynumber3, keynumber4;

	protected override IEnumerator Init()
	{
		GetStageGroup.SetLocation("学校");
		GetStageGroup.ActiveStage("校門前");

		//テキストウィンドウの当たり判定を消す
		GetTextWindow.IsUICollid = true;
		GetTextWindow.IsObjCollid = true;

		GetUI.GetToolBar.IsToolBarInActive(ToolBar.Type.Bottom);

		// The dial values live only in these labels' text, and GetKeyNumber reads them back on
		// each tap.
		keynumber1 = UpScreenGroup.GetUpObject("KeyNumber1").GetComponent<UILabel>();
		keynumber2 = UpScreenGroup.GetUpObject("KeyNumber2").GetComponent<UILabel>();
		keynumber3 = UpScreenGroup.GetUpObject("KeyNumber3").GetComponent<UILabel>();
		keynumber4 = UpScreenGroup.GetUpObject("KeyNumber4").GetComponent<UILabel>();

		//アップアイテムの初期化
		UpScreenGroup.GetUpObject("Apple").GetComponent<UI2DSprite>().enabled = true;

		yield return null;
	}

	protected override IEnumerator IFade()
	{
		GetUI.GetMenu.MapIconInActive();
		GetUI.GetMenu.MapIconActive("自宅","学校");

		yield return StartCoroutine(base.IFade());

		if (Singleton<AdManager>.Instance != null) {
			Singleton<AdManager>.Instance.BannerShow("上段バナー");
			Singleton<AdManager>.Instance.BannerShow("下段バナー");
		}

		StartCoroutine(EventStrat());
	}

	//データから指定のものをテキストウィンドウにセットしておく
	protected override void SetText()
	{
	}
	
	IEnumerator EventStrat()
	{
		//テキストを取得して会話送りする
		List<TextData.Data.Content.Line> data = GetStageText.GetText("ステージ開始イベント");
		
		yield return StartCoroutine (GetTextWindow.TextSend (data, 0.05f,false,true));

		//ツールバー表示
		GetUI.GetToolBar.IsToolBarActive(ToolBar.Type.Bottom);

		//テキストウィンドウの当たり判定を戻す
		GetTextWindow.IsUICollid = false;
		
	}	

	//スライドエフェクトのドアの鍵をタップした時
	public void OnDoorKey()
	{
		AudioController.Play("ひらめき");
	
		GetTextWindow.IsObjCollid = true;

		// IsUICollid is left unchanged here, while object hits are blocked for the door dialogue.
		StartCoroutine(IDoorKey());
	}

	//ドアに付いている鍵をタップしてアップにする処理
	IEnumerator IDoorKey()
	{
		yield return StartCoroutine (GetStageTextSend("小屋の扉をタップ", true, 0.05f));
	}

	//南京錠1の数字を変更
	public void OnKeyNumber1()
	{
		int count = GetKeyNumber (keynumber1);

		// The flag follows the current digit, so turning past 7 sets it back to false on the next
		// tap.
		Session.SetBoolean ("南京錠1", count == 7);

		FlagCheck ();
	}

	//南京錠2の数字を変更
	public void OnKeyNumber2()
	{
		int count = GetKeyNumber (keynumber2);
		
		Session.SetBoolean ("南京錠2", count == 9);
		
		FlagCheck ();
	}

	//南京錠3の数字を変更
	public void OnKeyNumber3()
	{
		int count = GetKeyNumber (keynumber3);
		
		Session.SetBoolean ("南京錠3", count == 6);
		
		FlagCheck ();
	}

	//南京錠4の数字を変更
	public void OnKeyNumber4()
	{
		int count = GetKeyNumber (keynumber4);
		
		Session.SetBoolean ("南京錠4", count == 3);
		
		FlagCheck ();
	}

	//タップに応じて数字変更
	int GetKeyNumber(UILabel keynumber)
	{
		AudioController.Play("タップ");

		int number = 0;
		
		// If the label text is not a number, number stays 0 and the dial then shows 1.
		int.TryParse (keynumber.text, out number);
		
		// Wraps after 9, so "9" becomes 0 and "3" becomes 4, and the dial stays in the range 0 to
		// 9.
		number = number >= 9 ? 0 : number + 1;
		
		keynumber.text = number.ToString();

		return number;
	}

	//フラグのチェック
	void FlagCheck()
	{
		bool clear = true;

		for (int i = 1; i <= 4; i++) {

			string Key = "南京錠" + i;

			// AND over the keys ending in 1 to 4, where an unset flag counts as false, so all four
			// dials must match.
			clear &= Session.GetBoolean (Key, false);
		}

		if (clear) {

			GetTextWindow.IsUICollid = true;
			// Blocks taps for the length of the unlock sequence.
			GetTextWindow.IsObjCollid = true;

			StartCoroutine(IStageClear());
		}
	}

	//鍵に関する演出
	IEnumerator IStageClear()
	{
		AudioObject audioobj = AudioController.Play ("正解");

		//効果音の長さ
		yield return new WaitForSeconds(audioobj.clipLength);

		GetUpScreen.OnUpScreenClose ();

		List<TextData.Data.Content.Line> data = GetStageText.GetText("解錠");

		//会話送りして判定
		yield return StartCoroutine(GetStageTextSend(data,true,0.05f));

		// Runs only after the unlock dialogue has finished.
		GetStageClear.EventStart (null);
	}

	//タンポポのタップ
	public void OnDandelion()
	{
		IEnumerator joint_comSend = GetCommonTextSend ("たんぽぽ通常", 0.05f);
		// Each tap replaces the enumerator stored under this key with a new one and then starts
		// it.
		AddTextSend ("UpRefrigerator", joint_comSend);

		StartCoroutine (textsend ["UpRefrigerator"]);
	}

}
