/*
 * Runs a school stage where the rabbit must be given two items. The first rabbit tap plays a
 * dialogue whose last line sets the rabbit and picture-book Session flags and shows the book.
 * Tapping the book re-enables the apple's collider and reveals the dandelion item, and the apple
 * and dandelion handlers then give those items. Later rabbit taps use up any selected apple or
 * dandelion and count deliveries with a second flag. The second delivery plays the closing
 * dialogue and clears the stage.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//学校ステージ5
public class GameManager05 : BaseGameManager {
	
	/// <summary>
	/// Shown by IRabbitEvent once the first rabbit dialogue reaches its last line.
	/// </summary>
	GameObject picturebook;
	/// <summary>
	/// Its collider is turned on by OnPictureBook, and its GameObject is handed to GetItem by
	/// OnApple.
	/// </summary>
	UI2DSprite apple;
	/// <summary>
	/// Whether itemdandelion is active chooses which text OnDandelion plays.
	/// </summary>
	GameObject dandelion,itemdandelion;

	protected override IEnumerator Init()
	{
		GetStageGroup.SetLocation("学校");
		GetStageGroup.ActiveStage("飼育小屋内");

		GetTextWindow.IsUICollid = true;
		GetTextWindow.IsObjCollid = true;

		GetUI.GetToolBar.IsToolBarInActive(ToolBar.Type.Bottom);

		picturebook = UpScreenGroup.GetUpObject("Book");

		apple = UpScreenGroup.GetUpObject("Apple").GetComponent<UI2DSprite>();

		dandelion = StageGroup.GetStageObject("Dandelion");
		itemdandelion = UpScreenGroup.GetUpObject("ItemDandelion");

		//アップアイテムの初期化
		apple.enabled = true;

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

	protected override void SetText(){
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

	IEnumerator IStageClear()
	{
		// Waits for the closing dialogue before the stage-clear event starts.
		yield return StartCoroutine(GetStageTextSend("ウサギに渡す(2回目)",false,0.05f));

		GetStageClear.EventStart (null);
	}

	//うさぎをタップ
	public void OnRabbit()
	{
		IEnumerator sendmethod;

		if (Session.GetBoolean ("ウサギSt5フラグ", false)) {

			bool apple = Session.GetBoolean ("アイテム(りんご)", false);
			bool dan = Session.GetBoolean ("アイテム(たんぽぽ)", false);
			// Plain OR over two bools already read, so both item flags stay available for the
			// checks below.
			bool result = apple | dan;

			//どちらかを持っていたら
			if(result)
			{
				// Both items can be used up in one tap, and that tap still counts as one delivery.
				if (apple) {
					//使ったらアイテム解除
					Session.SetBoolean ("アイテム(りんご)", false);
					GetItem.ItemUsed ("アイテム(りんご)");
				}
				if (dan) {
					//使ったらアイテム解除
					Session.SetBoolean ("アイテム(たんぽぽ)", false);
					GetItem.ItemUsed ("アイテム(たんぽぽ)");
				}

				//両方を渡したら(テキストからもらう処理に移動)
				if (Session.GetBoolean ("ウサギSt5フラグ回収2", false)) {

					GetTextWindow.IsUICollid = true;
					GetTextWindow.IsObjCollid = true;

					// Returns before the shared StartCoroutine below, because sendmethod is not
					// assigned on this path.
					StartCoroutine (IStageClear ());

					return;
				}
				else{
					//1回目に渡した時
					Session.SetBoolean ("ウサギSt5フラグ回収2", true);
					sendmethod = GetStageTextSend("ウサギに渡す(1回目)",true,0.05f);
				}

			}
			
			//ウサギのテキスト
			else{
				sendmethod = GetCommonTextSend("ウサギSt5フラグ後",0.05f);
			}

		} else {

			GetTextWindow.IsUICollid = true;
			GetTextWindow.IsObjCollid = true;
			
			List<TextData.Data.Content.Line> data = GetStageText.GetText("ウサギをタップ");

			// Attached to the last line, so the flags and the book appear only when the dialogue
			// is played to its end.
			data[data.Count -1].ClickEvent = IRabbitEvent;

			sendmethod = GetStageTextSend(data,false,0.05f);

		}

		StartCoroutine(sendmethod);
	}

	IEnumerator IRabbitEvent()
	{
		// Waits one frame before setting the flags and showing the book.
		yield return null;

		Session.SetBoolean ("ウサギSt5フラグ", true);
		Session.SetBoolean ("図鑑St5フラグ", true);

		picturebook.SetActive (true);
	}

	//図鑑のタップ処理
	public void OnPictureBook()
	{
		//図鑑のテキストを止める
		StopCoroutine(textsend["UpPictureBook"]);
		
		GetUpScreen.OnUpScreenName("RabbitPicture");
		
		//冷蔵庫の当たり判定復活
		apple.collider2D.enabled = true;
		
		//たんぽぽ発見
		itemdandelion.SetActive (true);
		
		// Set here and cleared again by OnApple.
		Session.SetBoolean ("冷蔵庫St5フラグ", true);
		
		//図鑑をタップして会話進行
		StartCoroutine(GetStageTextSend ("動物図鑑をタップ", true, 0.05f));
	}

	//りんごのタップ処理
	public void OnApple()
	{
		Session.SetBoolean ("冷蔵庫St5フラグ", false);

		StopCoroutine (textsend ["UpRefrigerator"]);

		// Gives the apple through the sprite's own GameObject, then switches the up-screen to it.
		GetItem.OnItemGetToString (apple.cachedGameObject, "Apple");

		GetUpScreen.OnUpScreenName("Apple");

		// Closes the current text before the item-get dialogue starts.
		GetTextWindow.OnTextWindowClose ();

		//アイテム獲得のテキストへ進む
		StartCoroutine(GetStageTextSend("りんごをタップ",true,0.05f));
	}

	//タンポポのタップ
	public void OnDandelion()
	{
		AudioController.Play("タップ");

		IEnumerator joint_comSend;

		//宝箱アイテムのオンオフの状態で通常か後 (獲得したら通常)
		if (itemdandelion.activeSelf) {
			// While the dandelion item is still visible, the after-flag text plays. Once it has
			// been picked up, the normal text plays.
			joint_comSend = GetCommonTextSend ("たんぽぽSt5フラグ後", 0.05f);
		} else {
			joint_comSend = GetCommonTextSend ("たんぽぽ通常", 0.05f);
		}
		AddTextSend ("OnDandelion", joint_comSend);

		StartCoroutine (textsend ["OnDandelion"]);
	}

	//たんぽぽのアイテム処理
	public void OnItemDandelion()
	{
		// Hidden first, so that later dandelion taps play the normal text.
		itemdandelion.SetActive (false);

		StopCoroutine (textsend ["OnDandelion"]);

		// The item is given through the stage dandelion object, not through the up-screen one.
		GetItem.OnItemGetToString (dandelion, "Dandelion");


		GetUpScreen.OnUpScreenName("Dandelion");
		GetTextWindow.OnTextWindowClose ();

		StartCoroutine(GetStageTextSend("たんぽぽをタップ",true,0.05f));
	}
	//アイテムがタップされた時
	public override void OnItem(ItemBox itembox)
	{
		// Stores the item box's framed state as a Session bool named after the item. OnRabbit
		// checks the apple and dandelion flags this way.
		Session.SetBoolean(itembox.ItemName,itembox.IsActiveFrame);
	}
	
	//アイテムがタップされたらここに通知が来る
	public override void ItemUpScreen(ItemBox itembox)
	{
		// A fresh enumerator is registered each time because a finished iterator cannot be started
		// again.
		if(itembox.ItemName.Contains("りんご"))
		{
			SetAppleText();
			StartCoroutine (textsend ["りんごアップ"]);
		}
		else if(itembox.ItemName.Contains("たんぽぽ"))
		{
			SetDandelionText();
			StartCoroutine (textsend ["たんぽぽアップ"]);
		}
	}

	void SetAppleText()
	{
		IEnumerator joint_comSend = GetCommonTextSend ("りんごアップ", 0.05f);
		AddTextSend ("りんごアップ", joint_comSend);
	}

	void SetDandelionText()
	{
		IEnumerator joint_comSend = GetCommonTextSend ("たんぽぽアップ", 0.05f);
		AddTextSend ("たんぽぽアップ", joint_comSend);
	}

}
