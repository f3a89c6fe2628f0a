/*
 * Runs a stage where three turtle items must be stacked on three points in a fixed order. Init
 * caches the turtle transforms and points and fills turtlelist. After the opening dialogue,
 * TurtleClear hides the turtles, resets count and the Session answer string, and gives all three
 * turtle items again. Each OnTurtle call places the selected turtle at point[count] and adds its
 * digit to the answer. On the third placement TurtleCheck either starts the clear sequence or
 * resets everything. The clear sequence shows the wing, then fades to a map with one icon enabled,
 * and OnNetCafe ends the stage.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameManager06 : BaseGameManager {

	Transform y_turtle,b_turtle,r_turtle;

	struct ItemTurtle{
		public string itemname;
		public string objname;
	}

	/// <summary>
	/// Number of placements made so far, which is also the index into point and the sorting order.
	/// TurtleClear sets it back to 0.
	/// </summary>
	int count;
	/// <summary>
	/// Filled in the order Point1, Point2, Point3, so the first placement lands on Point1.
	/// </summary>
	List<Transform> point = new List<Transform> ();
	List<ItemTurtle> turtlelist = new List<ItemTurtle>();
	/// <summary>
	/// Passed as true on the first hand-out of the turtle items only, and as false on every reset
	/// after that.
	/// </summary>
	bool iteminit = true;

	protected override IEnumerator Init()
	{
		GetStageGroup.SetLocation("学校");
		GetStageGroup.ActiveStage("飼育小屋内");

		//テキストウィンドウの当たり判定を消す
		GetTextWindow.IsUICollid = true;
		GetTextWindow.IsObjCollid = true;

		GetUI.GetToolBar.IsToolBarInActive(ToolBar.Type.Bottom);

		y_turtle = StageGroup.GetStageObject ("TurtleYellow").transform;
		b_turtle = StageGroup.GetStageObject ("TurtleBlue").transform;
		r_turtle = StageGroup.GetStageObject ("TurtleRed").transform;

		point.Add (StageGroup.GetStageObject ("Point1").transform);
		point.Add (StageGroup.GetStageObject ("Point2").transform);
		point.Add (StageGroup.GetStageObject ("Point3").transform);

		ItemInit ();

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

		// Turtles are hidden and the items handed out only after the opening dialogue has
		// finished.
		TurtleClear ();

		//ツールバー表示
		GetUI.GetToolBar.IsToolBarActive(ToolBar.Type.Bottom);

		//テキストウィンドウの当たり判定を戻す
		GetTextWindow.IsUICollid = false;
	}

	public override void OnNetCafe(System.Action action)
	{
		// The action argument is ignored, and the stage ends with no callback.
		GetStageClear.EventStart (null);
	}

	IEnumerator IStageClear()
	{
		//効果音を鳴らして中断
		AudioObject audioobj = AudioController.Play ("正解");
		
		//効果音の長さ
		yield return new WaitForSeconds(audioobj.clipLength);

		GetTextWindow.IsUICollid = true;
		GetTextWindow.IsObjCollid = true;
		
		//正解した時の演出
		List<TextData.Data.Content.Line> data = GetStageText.GetText("亀を重ね終わった");

		//羽を獲得
		data[0].ClickEvent = IGetWing;
		data[2].ClickEvent = ICloseWing;
	
		//次のステージへ
		yield return StartCoroutine(GetStageTextSend(data,false,0.05f));

		GetUI.GetMenu.MapIconInActive ();
		GetUI.GetMenu.MapIconActive ("ネットカフェ");

		// Inside the fade, object hits are blocked, banners are hidden if an AdManager exists, and
		// the map opens.
		yield return StartCoroutine(GetFade.TransFade(0.25f, delegate {
			GetTextWindow.IsObjCollid = true;

			if (Singleton<AdManager>.Instance != null) {
				Singleton<AdManager>.Instance.BannerHide(string.Empty);
			}
			GetUI.GetMenu.MapAppearance ();
		}));
	}

	IEnumerator IGetWing()
	{
		AudioController.Play("ゲット");

		GetUpScreen.OnUpScreenName ("Wing");
		// The close button is turned off so the wing up-screen stays open until ICloseWing runs.
		GetTextWindow.IsCloseButtonActive = false;

		yield return null;
	}

	IEnumerator ICloseWing()
	{
		yield return null;

		GetUpScreen.UpScreenObjClose();
	}

	//亀をタップした時
	public void OnTurtle()
	{
		bool turtle_y = Session.GetBoolean ("アイテム(黄亀)", false);
		bool turtle_b = Session.GetBoolean ("アイテム(青亀)", false);
		bool turtle_r = Session.GetBoolean ("アイテム(赤亀)", false);
		string answer = Session.GetString ("答え", string.Empty);

		// With no turtle selected, only the common text plays and nothing is placed.
		bool result = turtle_y | turtle_b | turtle_r;

		//何も手に持ってない時
		if (!result) {
			StartCoroutine (GetCommonTextSend("カメSt6～",0.05f));
		}
		else{
			if (turtle_y) {
				y_turtle.renderer.enabled = true;
				// Later placements get a higher order, so they draw above earlier ones: the first
				// gets 0 and the second gets 1.
				y_turtle.renderer.sortingOrder = count;
				y_turtle.position = point [count].position;

				Session.SetBoolean ("アイテム(黄亀)", false);

				// Yellow adds 0, blue adds 1 and red adds 2, which builds the answer that
				// TurtleCheck compares.
				answer += "0";

				GetItem.ItemUsed ("アイテム(黄亀)");
			}
			if (turtle_b) {
				b_turtle.renderer.enabled = true;
				b_turtle.renderer.sortingOrder = count;
				b_turtle.position = point [count].position;

				Session.SetBoolean ("アイテム(青亀)", false);
				
				answer += "1";

				GetItem.ItemUsed ("アイテム(青亀)");
			}
			if (turtle_r) {
				r_turtle.renderer.enabled = true;
				r_turtle.renderer.sortingOrder = count;
				r_turtle.position = point [count].position;

				Session.SetBoolean ("アイテム(赤亀)", false);
				
				answer += "2";

				GetItem.ItemUsed ("アイテム(赤亀)");
			}

			Session.SetString ("答え",answer);
			
			count++;
			
			// Checked only when the third placement is made. Placing yellow, blue, then red gives
			// "012" and clears the stage.
			if(count == 3)
			{
				TurtleCheck ();
			}
			else{
				AudioController.Play("タップ");
			}
		}
	}

	//亀のアイテム処理の構造体
	void ItemInit()
	{
		ItemTurtle data = new ItemTurtle();
		data.itemname = "アイテム(黄亀)";
		data.objname = "TurtleYellow";
		turtlelist.Add(data);

		data = new ItemTurtle();
		data.itemname = "アイテム(青亀)";
		data.objname = "TurtleBlue";
		turtlelist.Add(data);
		
		data = new ItemTurtle();
		data.itemname = "アイテム(赤亀)";
		data.objname = "TurtleRed";
		turtlelist.Add(data);

	}

	void TurtleClear()
	{
		count = 0;
		
		Session.SetString ("答え", string.Empty);
		
		y_turtle.renderer.enabled = false;
		b_turtle.renderer.enabled = false;
		r_turtle.renderer.enabled = false;

		// Gives the items in list order 1, 2, 0, with the same iteminit value for all three calls.
		GetItem.OnItemGetTwoStringToSound(turtlelist[1].itemname,turtlelist[1].objname,iteminit);
		GetItem.OnItemGetTwoStringToSound(turtlelist[2].itemname,turtlelist[2].objname,iteminit);
		GetItem.OnItemGetTwoStringToSound(turtlelist[0].itemname,turtlelist[0].objname,iteminit);
		
		iteminit = false;
	}
	//亀重ね合わせの処理
	void TurtleCheck()
	{
		string answer = Session.GetString ("答え", string.Empty);
		
		// Any other string, for example "021", plays the wrong-answer sound and resets through
		// TurtleClear.
		if (answer == "012") {
				StartCoroutine (IStageClear ());
		}
		else{
			AudioController.Play("不正解");
			TurtleClear();
		}
	}

	//アイテムがタップされた時
	public override void OnItem(ItemBox itembox)
	{
		// Stores the framed state under the item's name. OnTurtle reads the three turtle flags
		// from this.
		Session.SetBoolean(itembox.ItemName,itembox.IsActiveFrame);
	}
	
	//アイテムがタップされたらここに通知が来る
	public override void ItemUpScreen(ItemBox itembox)
	{
		// Any item whose name contains the turtle character opens the shared turtle text, which is
		// registered fresh each time.
		if(itembox.ItemName.Contains("亀"))
		{
			SetTurtleText();
			StartCoroutine (textsend ["亀アップ"]);
		}
	}

	void SetTurtleText()
	{
		IEnumerator joint_comSend = GetCommonTextSend ("亀アップ", 0.05f);
		AddTextSend ("亀アップ", joint_comSend);
	}

}
