/*
 * Plays stages 01 to 05 in the Player with fixed command scripts, checking printed labels, sounds
 * and objects at each step, and ends each stage with ClearAndNext, which asserts the next stage's
 * unlock flag and loads it through the clear screen. J24 drives a clear screen started by hand and
 * each button that leaves it; J28 checks the toolbar arrows, map moves and a wrapping toolbar.
 * Kit.Get and Kit.Set reach private fields by name, so these tests hang on the fields "hintarrow",
 * "time" and "behaviortype".
 */
using System.Linq;
using Player;
using UnityEngine;
using Xunit;

/// <summary>
/// J3-J7: stages 01-05, each played in the Player from the scene's start to its clear screen and on to the next
/// stage; J24: the clear screen's buttons; J28: moving around with the map app and the toolbar arrows.
/// </summary>
public class Stages01To05Tests
{
	/// <summary>That many clicks on the text window, one command a line.</summary>
	static string Clicks(int clicks)
	{
		// Joins the clicks with line breaks so Play.Script runs them one by one; zero clicks gives
		// an empty script, whose one blank line Script skips.
		return string.Join("\n", Enumerable.Repeat("Window OnPress true", clicks));
	}

	static string Sprite(Host host, string name)
	{
		// Reads the UISprite's current sprite name; a name Find does not return throws here.
		return host.Find(name).GetComponent<UISprite>().spriteName;
	}

	/// <summary>From a stage's clear screen: the clear button, then the joint panel's next button loads the next stage.</summary>
	static void ClearAndNext(Host host, int stage)
	{
		// The scene name is padded to two digits and the unlock pref is not: for stage 5 it checks
		// ステージ6_クリア, expects Stage06 and the clear label "STAGE 05".
		string next = "Stage" + (stage + 1).ToString("d2");
		host.Settle = 1f;
		Assert.Equal(1, PlayerPrefs.GetInt("ステージ" + (stage + 1) + "_クリア", 0));
		Assert.Equal("STAGE " + stage.ToString("d2"), host.Find("ClearStageLabel").GetComponent<UILabel>().text);
		host.Script("wait 1\nClearButton OnPress true\nwait 1");
		Assert.NotNull(host.Find("ClearJoint"));
		string output = host.Run("NextButton OnPress true");
		Assert.Contains("[Scene] " + next, output);
		Assert.DoesNotContain("[Error]", output);
		// Both the printed scene line and Application.loadedLevelName must name the next stage,
		// and the press must print no error.
		Assert.Equal(next, Application.loadedLevelName);
	}

	[Fact]
	public void J3_Stage01()
	{
		Host host = new Host();
		host.Start("Stage01");
		// Stage 1's unlock flag is already 1 when its scene starts, before any smartphone or text
		// window exists.
		Assert.Equal(1, PlayerPrefs.GetInt("ステージ1_クリア", 0));
		Assert.Null(host.Find("Smartphone"));
		Assert.Null(host.Find("Window"));

		// The opening tap removes the opening object and starts the first line of the stage's
		// start event.
		string opening = host.Script("Opening OnPress true\nwait 1");
		Assert.Null(host.Find("Opening"));
		Assert.Contains("[Label] TextLabel: ステージ開始イベント 1", opening);
		Assert.Contains("[SE] 通知", host.Script(Clicks(3)));
		host.Script("Window OnPress true\nwait 1");
		Assert.NotNull(host.Find("MailUp"));
		Assert.NotNull(host.Find("Window"));
		// The mail's URL takes no tap while the text types (UICollBG is up); the seventh line's click runs Event2,
		// which lowers UICollBG and hides the window.
		Assert.Contains("[Tap] URL is covered by UICollBG", host.Run("URL OnPress true"));
		Assert.NotNull(host.Find("MailUp"));

		// Three more clicks finish the lines and close the window; only then does the URL tap play
		// the tap sound and swap the mail for the download page.
		host.Script(Clicks(3));
		Assert.Null(host.Find("Window"));
		Assert.Contains("[SE] タップ", host.Run("URL OnPress true"));
		Assert.Null(host.Find("MailUp"));
		Assert.NotNull(host.Find("AppDLPage"));
		Assert.NotNull(host.Find("Window"));

		host.Script(Clicks(3));
		Assert.Null(host.Find("Window"));
		// Installing shows the gauge bar; two seconds later the get sound has played and the gauge
		// is gone.
		host.Run("Install OnPress true");
		Assert.NotNull(host.Find("DLGaugeBar"));
		Assert.Contains("[SE] ゲット", host.Run("wait 2"));
		Assert.Null(host.Find("DLGauge"));
		string back = host.Run("CloseDLPage OnPress true");
		Assert.NotNull(host.Find("AppPage"));
		Assert.Contains("[Label] TextLabel: ステージ開始イベント 11", back);
		// The last line leaves a text close button and no UICollBG, so the app icon can be tapped
		// to clear.
		Assert.Contains("[Label] TextLabel: ステージ開始イベント 12", host.Run("Window OnPress true"));
		Assert.NotNull(host.Find("TextCloseButton"));
		Assert.Null(host.Find("UICollBG"));

		string clear = host.Run("App OnPress true");
		Assert.Contains("[SE] クリア", clear);
		ClearAndNext(host, 1);
		Assert.NotNull(host.Find("GameManager02"));
	}

	[Fact]
	public void J4_Stage02()
	{
		Host host = new Host();
		host.Start("Stage02");
		Assert.NotNull(host.Find("Shiru"));
		// Object taps are blocked until the tutorial ends.
		Assert.DoesNotContain("チロをタップ", host.Run("Dog ButtonUp"));

		host.Script("wait 1\nWindow OnPress true\nwait 1");
		Assert.Null(host.Find("Shiru"));
		// The arrow is read from HintArrow's private field and followed through its parent, from
		// HintPoint1 on to HintPoint3.
		Transform arrow = (Transform)Kit.Get(host.Find("HintArrow").GetComponent<HintArrow>(), "hintarrow");
		Assert.Equal("HintPoint1", arrow.parent.name);
		host.Run("Window OnPress true");
		Assert.False(arrow.gameObject.activeSelf);
		// Line 3 moves the arrow to the map icon; the last line hides it once typed.
		host.Script(Clicks(3) + "\nwait 1");
		Assert.Equal("HintPoint2", arrow.parent.name);
		Assert.False(arrow.gameObject.activeSelf);
		Assert.NotNull(host.Find("ToolBarBottom"));

		// After the tutorial the dog takes taps; the next click sets its icon, hides the dog
		// object and shows the arrow at HintPoint3.
		Assert.Contains("[Label] TextLabel: チロをタップ", host.Run("Dog ButtonUp"));
		host.Run("Window OnPress true");
		Assert.Equal("アイコン(チロ)", Sprite(host, "DogIcon"));
		Assert.False(StageGroup.GetStageObject("Dog").activeSelf);
		Assert.Equal("HintPoint3", arrow.parent.name);
		Assert.True(arrow.gameObject.activeSelf);
		host.Script("Window OnPress true\nwait 1\nTextCloseButton OnPress true");
		Assert.False(arrow.gameObject.activeSelf);

		// The right arrow leads to the veranda and its cat; after the tap the first click leaves
		// the empty frame in the icon slot, the second gives the cat's icon and the clear sound.
		Assert.Contains("[Label] ToolBarLabel: ベランダ", host.Run("RightArrow OnPress true"));
		Assert.Contains("[Label] TextLabel: ベランダSt2フラグ後", host.Run("Veranda ButtonUp"));
		Assert.NotNull(host.Find("UpVeranda"));
		host.Run("TextCloseButton OnPress true");
		Assert.Contains("[SE] 猫", host.Run("Cat OnPress true"));
		host.Run("Window OnPress true");
		Assert.Equal("枠(基本)", Sprite(host, "CatIcon"));
		Assert.Contains("[SE] クリア", host.Run("Window OnPress true"));
		Assert.Equal("アイコン(チレット)", Sprite(host, "CatIcon"));
		Assert.Null(host.Find("UpVeranda"));
		ClearAndNext(host, 2);
		Assert.NotNull(host.Find("GameManager03"));
	}

	[Fact]
	public void J5_Stage03()
	{
		Host host = new Host();
		host.Start("Stage03");
		host.Script("wait 1\nWindow OnPress true");
		Assert.Contains("[Label] TextLabel: クッキー缶をタップ", host.Run("CookieCan ButtonUp"));
		Assert.NotNull(host.Find("UpOpenCookieCan"));
		// The can opens only after the dog's icon was tapped.
		host.Run("TextCloseButton OnPress true");
		Assert.DoesNotContain("チロのアイコンをタップ", host.Run("Can OnPress true"));
		// OnFellow on the dog shows DogFrame; the can tap then succeeds, removing the frame and
		// the can object and filling item slot 1.
		host.Run("Dog OnFellow");
		Assert.NotNull(host.Find("DogFrame"));
		Assert.Contains("[SE] ゲット", host.Run("Can OnPress true"));
		Assert.Null(host.Find("DogFrame"));
		Assert.Equal("アイテム(クッキー缶)", Sprite(host, "Item1"));
		Assert.NotNull(host.Find("UpCookieCan"));
		Assert.Null(host.Find("CookieCan"));
		host.Script("TextCloseButton OnPress true\nUpScreenCloseButton OnPress true\nRightArrow OnPress true");

		Assert.Contains("[Label] TextLabel: ネットSt3", host.Run("Net ButtonUp"));
		host.Run("TextCloseButton OnPress true");
		Assert.Contains("[Label] TextLabel: ワイヤー部分をタップ", host.Run("Wire OnPress true"));
		Assert.Equal("アイテム(ネット)", Sprite(host, "Item2"));
		host.Script("TextCloseButton OnPress true\nUpScreenCloseButton OnPress true");

		// Two OnItem calls on slot 1 are needed before its close-up text shows.
		Assert.Contains("[Label] TextLabel: クッキー缶アップ", host.Script("ItemBox1 OnItem\nItemBox1 OnItem"));
		// Slot 2 then Synthesis combines the two items: the bird cage appears and both slots go
		// back to the empty frame.
		host.Script("TextCloseButton OnPress true\nItemBox2 OnItem\nSynthesis OnPress true");
		Assert.NotNull(host.Find("UpBirdCage"));
		Assert.Equal("枠(基本)", Sprite(host, "Item1"));
		Assert.Equal("枠(基本)", Sprite(host, "Item2"));
		host.Run("Window OnPress true");
		Assert.NotNull(host.Find("MapAppli"));
		// On stage 3's map the school is white and home's collider is off; tapping the school
		// clears the stage.
		Assert.Equal(Color.white, host.Find("マップ(学校)").GetComponent<UISprite>().color);
		Assert.False(host.Find("マップ(自宅)").collider2D.enabled);
		Assert.Contains("[SE] クリア", host.Run("マップ(学校) OnPress true"));
		ClearAndNext(host, 3);
		Assert.NotNull(host.Find("GameManager04"));
	}

	[Fact]
	public void J6_Stage04()
	{
		Host host = new Host();
		host.Start("Stage04");
		host.Script("wait 1\nWindow OnPress true");
		Assert.Contains("[Label] TextLabel: たんぽぽ通常", host.Run("Dandelion ButtonUp"));
		host.Script("TextCloseButton OnPress true\nRightArrow OnPress true");
		Assert.Contains("[Label] TextLabel: 小屋の扉をタップ", host.Run("DoorKey ButtonUp"));
		Assert.NotNull(host.Find("UpPadlock"));
		host.Run("TextCloseButton OnPress true");

		host.Settle = 0.1f;
		// Pressing wheel n as many times as its digit must leave that digit on its label, e.g.
		// KeyNumber2 pressed nine times reads 9.
		int[] code = { 7, 9, 6, 3 };
		// Only the last press's output is kept, then the three-second wait is added, so the
		// right-answer and clear sounds must come from those.
		string open = "";
		for (int wheel = 1; wheel <= 4; wheel++)
		{
			for (int i = 0; i < code[wheel - 1]; i++) open = host.Run("KeyNumber" + wheel + " OnPress true");
			Assert.Equal(code[wheel - 1].ToString(), host.Find("KeyNumber" + wheel).GetComponent<UILabel>().text);
		}
		open += host.Run("wait 3");
		Assert.Contains("[SE] 正解", open);
		Assert.Contains("[SE] クリア", open);
		Assert.Null(host.Find("UpPadlock"));
		ClearAndNext(host, 4);
		Assert.NotNull(host.Find("GameManager05"));
	}

	[Fact]
	public void J7_Stage05()
	{
		Host host = new Host();
		host.Start("Stage05");
		host.Script("wait 1\nWindow OnPress true");
		Assert.Contains("[Label] TextLabel: ウサギをタップ", host.Run("Rabbit ButtonUp"));
		host.Run("Window OnPress true");

		Assert.Contains("[Label] ToolBarLabel: リビング", host.Script("MenuButton OnPress true\nMapButton OnPress true\nマップ(自宅) OnPress true\nwait 1"));
		// The apple takes no tap before the picture book was read.
		Assert.Contains("[Label] TextLabel: 冷蔵庫通常", host.Run("Refrigerator ButtonUp"));
		host.Run("TextCloseButton OnPress true");
		// Before the picture book is read the apple refuses taps.
		Assert.Contains("[Tap] Apple does not take taps now", host.Run("Apple OnPress true"));
		host.Run("UpScreenCloseButton OnPress true");
		Assert.Contains("[Label] TextLabel: 図鑑St5フラグ後", host.Run("PictureBook ButtonUp"));
		host.Run("TextCloseButton OnPress true");
		Assert.Contains("[Label] TextLabel: 動物図鑑をタップ", host.Run("Book OnPress true"));
		Assert.NotNull(host.Find("UpRabbitPicture"));
		host.Script("TextCloseButton OnPress true\nUpScreenCloseButton OnPress true");
		Assert.Contains("[Label] TextLabel: 冷蔵庫St5フラグ後", host.Run("Refrigerator ButtonUp"));
		host.Run("TextCloseButton OnPress true");
		Assert.Contains("[Label] TextLabel: りんごをタップ", host.Run("Apple OnPress true"));
		Assert.Equal("アイテム(りんご)", Sprite(host, "Item1"));
		host.Script("TextCloseButton OnPress true\nUpScreenCloseButton OnPress true");

		// The school's dandelion is picked and is then gone from the scene.
		host.Script("MenuButton OnPress true\nMapButton OnPress true\nマップ(学校) OnPress true\nwait 1");
		Assert.Contains("[Label] TextLabel: たんぽぽSt5フラグ後", host.Run("Dandelion ButtonUp"));
		host.Run("TextCloseButton OnPress true");
		Assert.Contains("[Label] TextLabel: たんぽぽをタップ", host.Run("ItemDandelion OnPress true"));
		Assert.Equal("アイテム(たんぽぽ)", Sprite(host, "Item2"));
		host.Script("TextCloseButton OnPress true\nUpScreenCloseButton OnPress true");
		Assert.Null(host.Find("Dandelion"));

		// The left arrow returns to the rabbit; slot 1's apple is given first, slot 2's dandelion
		// second, and the click after the second gift clears the stage.
		host.Script("LeftArrow OnPress true\nItemBox1 OnItem");
		Assert.Contains("[Label] TextLabel: ウサギに渡す(1回目)", host.Run("Rabbit ButtonUp"));
		Assert.Equal("枠(基本)", Sprite(host, "Item1"));
		host.Script("TextCloseButton OnPress true\nItemBox2 OnItem");
		Assert.Contains("[Label] TextLabel: ウサギに渡す(2回目)", host.Run("Rabbit ButtonUp"));
		Assert.Contains("[SE] クリア", host.Run("Window OnPress true"));
		ClearAndNext(host, 5);
	}

	[Fact]
	public void J24_StageClear()
	{
		Host host = new Host();
		host.Start("Stage03");
		Assert.Null(host.Find("ClearPanel"));
		host.Settle = 0.1f;
		// Within 0.1 s of EventStart the stage must post its clear, play the clear sound, hide the
		// banner, label the stage and unlock stage 4.
		string start = host.Capture(() => StageClear.Instance.EventStart()) + host.Run("wait 0.1");
		Assert.Contains("[Post] clearstage=3", start);
		Assert.Contains("[SE] クリア", start);
		Assert.Contains("[Ad] BannerHide", start);
		Assert.Contains("[Label] ClearStageLabel: STAGE 03", start);
		Assert.Equal(1, PlayerPrefs.GetInt("ステージ4_クリア", 0));
		Assert.NotNull(host.Find("ClearObjCollBG"));
		// The clear button takes taps once the clear animation has played.
		Assert.False(host.Find("ClearButton").collider2D.enabled);
		host.Run("wait 1");
		Assert.True(host.Find("ClearButton").collider2D.enabled);

		Assert.Contains("[SE] タップ", host.Run("ClearButton OnPress true"));
		// A second press on the clear button plays no tap sound.
		Assert.DoesNotContain("[SE] タップ", host.Run("ClearButton OnPress true"));
		Assert.Contains("[Ad] RectangleShow クリア時レクタングル", host.Run("wait 1"));
		// One second on, the rectangle ad is shown, the background alpha lies between 0.29 and
		// 0.51, the clear button is gone and only the first app page is up.
		Assert.InRange(host.Find("ClearUICollBG").GetComponent<AnimatedAlpha>().alpha, 0.29f, 0.51f);
		Assert.Null(host.Find("ClearButton"));
		Assert.NotNull(host.Find("ClearApplis1"));
		Assert.Null(host.Find("ClearApplis2"));

		host.Settle = 1f;
		Assert.Contains("[SE] タップ", host.Run("ClearShareButton OnPress true"));
		Assert.NotNull(host.Find("SharePanel"));
		Assert.Contains("[SE] 閉じる", host.Run("ShareCloseButton OnPress true"));
		Assert.Null(host.Find("SharePanel"));
		// The report button opens a mail URL whose text carries "ver100", and
		// AdManager.IsExclusion must then be true.
		string report = host.Run("ClearReportButton OnPress true");
		Assert.Contains("[URL] mailto:support@mail.example?subject=", report);
		Assert.Contains("ver100\n", report);
		Assert.True(AdManager.IsExclusion);
		Assert.Contains("[Ad] MoreAppShow", host.Run("ClearMoreAppButton OnPress true"));

		// Each of the buttons that leave, from the clear screen of a new start.
		foreach ((string button, string scene) in new[] { ("RetryButton", "Stage03"), ("ClearStageSelectButton", "StageSelect"), ("HomeButton", "Title"), ("NextButton", "Stage04") })
		{
			// Stage 3 is reloaded each round; NextButton before the clear must change no scene,
			// then the clear screen is opened as above and the leaving button must load its scene.
			host.Run("load Stage03");
			Assert.DoesNotContain("[Scene]", host.Run("NextButton OnPress true"));
			host.Capture(() => StageClear.Instance.EventStart());
			host.Script("wait 1\nClearButton OnPress true\nwait 1");
			Assert.Contains("[Scene] " + scene, host.Run(button + " OnPress true"));
			Assert.Equal(scene, Application.loadedLevelName);
		}
		// The last round leaves through NextButton, so stage 4's game manager must be present.
		Assert.NotNull(host.Find("GameManager04"));
	}

	/// <summary>The toolbar's place label, its arrows, and where the bottom bar sits (its anchor offset).</summary>
	static void ToolBarShows(Host host, string place, bool left, bool right)
	{
		Assert.Equal(place, host.Find("ToolBarLabel").GetComponent<UILabel>().text);
		Assert.Equal(left, host.Find("LeftArrow") != null);
		Assert.Equal(right, host.Find("RightArrow") != null);
		// AnchorHeight 8 and local y -522 must hold in every view; only the place label and arrows
		// vary.
		Assert.Equal(8f, host.Find("ToolBar").GetComponent<ToolBar>().GetBottom.AnchorHeight);
		Assert.Equal(-522f, host.Find("ToolBarBottom").transform.localPosition.y, 3);
	}

	[Fact]
	public void J28_MovingAround()
	{
		Host host = new Host();
		host.Start("Stage05");
		host.Script("wait 1\nWindow OnPress true");
		ToolBarShows(host, "飼育小屋内", false, true);

		// The arrows step through the school's views; a move away from the bird's view re-places the bird.
		BlueBird bird = EngineHost.SceneObjects().Select(go => go.GetComponent<BlueBird>()).First(b => b != null);
		// Counts presses that changed the view away from the bird's; the final check fails if none
		// did, so the loop cannot pass while checking nothing.
		int replaced = 0;
		foreach (string arrow in new[] { "RightArrow", "LeftArrow" })
		{
			int birdview = bird.NowStageID;
			float since = (float)Kit.Get(bird, "time");
			host.Run(arrow + " OnPress true");
			// The bird's view is read before the press; a press that lands on that same view is
			// not checked.
			if (birdview == StageGroup.Instance.NowStageID()) continue;
			replaced++;
			// A move away must raise the private time field and parent the bird to the background
			// of the group at its NowStageID as it stands after the move.
			Assert.True((float)Kit.Get(bird, "time") > since);
			Assert.Same(StageGroup.Instance.GroupList[bird.NowStageID].BackGround, bird.transform.parent);
		}
		Assert.True(replaced > 0);
		// At 校門前 only the left arrow shows, so the school's views end there.
		host.Run("RightArrow OnPress true");
		ToolBarShows(host, "校門前", true, false);
		Assert.NotNull(host.Find("学校の校門前"));
		Assert.Null(host.Find("学校の飼育小屋内"));

		// The map: only home and school take taps on stage 5; a move switches the view at once, under the fade.
		host.Script("MenuButton OnPress true\nMapButton OnPress true");
		Assert.True(host.Find("マップ(自宅)").collider2D.enabled);
		Assert.False(host.Find("マップ(公園)").collider2D.enabled);
		// Settle 0.1 exposes the state just after the move: the living room already shows while
		// the fade, the menu panel and ObjCollBG stay until the 1.5-second wait.
		host.Settle = 0.1f;
		Assert.Contains("[SE] 移動", host.Run("マップ(自宅) OnPress true"));
		Assert.NotNull(host.Find("自宅のリビング"));
		Assert.Null(host.Find("学校の校門前"));
		Assert.NotNull(host.Find("FadeOverlay"));
		Assert.NotNull(host.Find("MenuPanel"));
		Assert.NotNull(host.Find("ObjCollBG"));
		host.Run("wait 1.5");
		Assert.Null(host.Find("FadeOverlay"));
		Assert.Null(host.Find("MenuPanel"));
		Assert.Null(host.Find("ObjCollBG"));
		// The living room has neither arrow.
		ToolBarShows(host, "リビング", false, false);

		// Loop: both arrows always, wrapping around the location's views.
		Kit.Set(host.Find("ToolBar").GetComponent<ToolBar>(), "behaviortype", ToolBar.BehaviorType.Loop);
		host.Settle = 1f;
		host.Script("MenuButton OnPress true\nMapButton OnPress true\nマップ(学校) OnPress true\nwait 1");
		ToolBarShows(host, "校門前", true, true);
		host.Run("RightArrow OnPress true");
		// From 校門前 the right press wrapped to 飼育小屋内; the left press must wrap back.
		ToolBarShows(host, "飼育小屋内", true, true);
		host.Run("LeftArrow OnPress true");
		ToolBarShows(host, "校門前", true, true);
	}
}
