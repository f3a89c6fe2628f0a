/*
 * Plays stages 11 to 15 to their clear screens, then checks taps shared across stages and the
 * menu, all through Host scripts whose printed output is searched for sound, label, ad, post and
 * scene lines. Stage starts a scene and clicks through its first line, Close is a reusable pair of
 * close taps, and Plant finds a flower's slot before tapping a bed. As in the earlier stages, each
 * script relies on the state the previous ones left behind. Saved PlayerPrefs values are read back
 * to confirm clear flags, the hint count and stored affection.
 */
using System.Linq;
using Player;
using UnityEngine;
using Xunit;

/// <summary>Stages 11 to 15 played from their start to the clear screen; the common object taps; the menu.</summary>
public class Stages11To15Tests
{
	/// <summary>Starts the scene and clicks through its opening line.</summary>
	static Host Stage(string scene)
	{
		Host host = new Host();
		host.Start(scene);
		host.Script("wait 1\nWindow OnPress true");
		return host;
	}

	/// <summary>
	/// Takes the number of the unlocked stage itself, not the cleared one, so stage 11 passes 12.
	/// Unlike the earlier helper, it checks the ClearPanel object rather than a label.
	/// </summary>
	static void Cleared(Host host, string output, int next)
	{
		Assert.Contains("[SE] クリア", output);
		Assert.True(host.Find("ClearPanel"));
		Assert.Equal(1, PlayerPrefs.GetInt("ステージ" + next + "_クリア", 0));
	}

	/// <summary>
	/// Ends with a newline, so it can sit in front of further commands inside one script.
	/// </summary>
	const string Close = "TextCloseButton OnPress true\nUpScreenCloseButton OnPress true\n";

	[Fact]
	public void J13_Stage11()
	{
		Host host = Stage("Stage11");
		// The convenience store's map icon is grey on this stage: the tap is refused and the player stays.
		string grey = host.Script("wait 1\n" + Close + "MenuButton OnPress true\nMapButton OnPress true\nwait 1\nマップ(コンビニ) OnPress true");
		Assert.Contains("[Tap] マップ(コンビニ) does not take taps now", grey);
		Assert.DoesNotContain("[SE] 移動", grey);
		Assert.True(host.Find("公園の花壇前"));
		string rinse = host.Script("MapCloseButton OnPress true\nwait 1\nMenuCloseButton OnPress true\nItemBox1 OnItem\nWater ButtonUp\nwait 2\n" +
			"Window OnPress true\nDustBox ButtonUp\n" + Close + "ItemBox2 OnItem\nWater ButtonUp\nwait 2");
		// Rinsing at the tap leaves the water in the bottle; no drain sound plays before the tilt.
		Assert.Contains("[Label] TextLabel: ペットボトル(汚れ)をアクティブにして水道をタップ", rinse);
		Assert.DoesNotContain("排水", rinse);
		// The tilt command together with the three-second wait is what empties the bottle.
		string tilt = host.Script("tilt 0 0 1\nwait 3");
		Assert.Contains("[SE] 排水", tilt);
		Assert.Contains("[Label] TextLabel: 水を捨て終わった", tilt);
		string clear = host.Script(Close + "ItemBox2 OnItem\nWater ButtonUp\nwait 2\n" + Close +
			"ItemBox2 OnItem\nAunt ButtonUp\nwait 2\nWindow OnPress true");
		Cleared(host, clear, 12);
	}

	/// <summary>Selects the flower's item slot, then taps the bed.</summary>
	static string Plant(Host host, string flower, int bed)
	{
		// Scans ItemBox1 to ItemBox6 for the flower's item name. First throws if no slot holds it,
		// which fails the test at once.
		int slot = Enumerable.Range(1, 6).First(i => host.Find("ItemBox" + i).GetComponent<ItemBox>().ItemName == "アイテム(花" + flower + ")");
		return host.Script("ItemBox" + slot + " OnItem\nFlowerBed" + bed + " ButtonUp");
	}

	[Fact]
	public void J14_Stage12()
	{
		Host host = Stage("Stage12");
		// This first planting order is refused with the wrong-answer sound.
		Plant(host, "桃", 1); Plant(host, "黄", 2); Plant(host, "赤", 3);
		Assert.Contains("[SE] 不正解", Plant(host, "紫", 4));
		host.Run("TextCloseButton OnPress true");
		// Swapping the first two flowers gives the accepted order.
		Plant(host, "黄", 1); Plant(host, "桃", 2); Plant(host, "赤", 3);
		Assert.Contains("[SE] 正解", Plant(host, "紫", 4));
		host.Script("wait 2\nWindow OnPress true");
		Assert.True(host.Find("UpPressedFlower"));
		// The map app appears only after the next line and wait, and the convenience store icon
		// can then be tapped for the clear.
		Assert.True(host.Find("MapAppli") == null);
		host.Script("wait 1\nWindow OnPress true\nwait 2");
		Assert.True(host.Find("MapAppli"));
		Cleared(host, host.Run("マップ(コンビニ) OnPress true"), 13);
	}

	[Fact]
	public void J15_Stage13()
	{
		Host host = Stage("Stage13");
		host.Script("BirdNest ButtonUp\nTextCloseButton OnPress true\nCollegeStudents ButtonUp\nwait 1\nWindow OnPress true\nwait 1\n" + Close +
			"ItemBox1 OnItem\nBirdNest ButtonUp\nwait 2\nTextCloseButton OnPress true");
		Assert.Contains("[Label] ToolBarLabel: 店内", host.Run("RightArrow OnPress true"));
		host.Script("Coin ButtonUp\nwait 1\n" + Close + "ItemBox1 OnItem\nItemBox1 OnItem\nTextCloseButton OnPress true\nItemBox2 OnItem\nOffScrew OnPress true");
		Assert.True(host.Find("OnScrew"));
		string clear = host.Script("wait 2\n" + Close + "LeftArrow OnPress true\nItemBox1 OnItem\nBirdNest ButtonUp\nwait 3\nWindow OnPress true");
		Assert.Contains("[SE] 撮影", clear);
		Cleared(host, clear, 14);
	}

	[Fact]
	public void J16_Stage14()
	{
		Host host = Stage("Stage14");
		// Before the refrigerator has been looked at, tapping the lock opens no close-up.
		host.Run("ElectronicLock ButtonUp");
		Assert.True(host.Find("UpElectronicLock") == null);
		host.Script("StoreRefrigerator ButtonUp\nwait 1\nTextCloseButton OnPress true\nElectronicLock ButtonUp\nwait 1\nTextCloseButton OnPress true");
		// Entry i is the number of presses for LockSwitch i. For example, index 2 holds 3, so
		// "LockSwitch2 OnPress true" is sent three times, for 18 presses in all.
		int[] taps = { 1, 2, 3, 3, 1, 2, 2, 3, 1 };
		string clear = host.Script(string.Concat(taps.Select((n, i) => string.Concat(Enumerable.Repeat("LockSwitch" + i + " OnPress true\n", n)))) +
			"wait 1\nWindow OnPress true");
		Assert.Contains("[SE] 正解", clear);
		Assert.True(host.Find("Terado"));
		Cleared(host, clear, 15);
	}

	[Fact]
	public void J17_Stage15()
	{
		Host host = Stage("Stage15");
		host.Script("RightArrow OnPress true\nParkingContainer ButtonUp\nwait 1\n" + Close +
			"RightArrow OnPress true\nCardboard ButtonUp\nRestContainer ButtonUp\nwait 1\n" + Close +
			"LeftArrow OnPress true\nLeftArrow OnPress true");
		// Sends slots 1 to 4 onto the stepladder in turn, each with a wait and a close.
		string stack = host.Script(string.Concat(Enumerable.Range(1, 4).Select(i => "ItemBox" + i + " OnItem\nStepladder ButtonUp\nwait 1\nTextCloseButton OnPress true\n")));
		Assert.Contains("[Label] TextLabel: 4つ重ね終わった", stack);
		// The cat is selected before the stepladder is tapped, and the key ring close-up follows.
		host.Script("Cat OnFellow\nStepladder ButtonUp\nwait 2\nWindow OnPress true");
		Assert.True(host.Find("UpkeyRing"));
		Cleared(host, host.Script("wait 1\nWindow OnPress true\nwait 1\nWindow OnPress true\nwait 1\nWindow OnPress true"), 16);
	}

	[Fact]
	public void J27_CommonTaps()
	{
		// Makoto's affection saved on stage 7 (the time capsule dug up): the soil reads it from stage 8 on.
		Host host = new Host();
		// Stored after the host is built and before Stage13 starts, so the stage finds it when it
		// loads.
		PlayerPrefs.SetInt("まことの親密度", 1);
		host.Start("Stage13");
		string nest = host.Script("wait 1\nWindow OnPress true\nBirdNest ButtonUp");
		// UpBirdNest is silent on stage 13; the nest's line is GameManager13's own.
		Assert.DoesNotContain("鳥の巣St", nest);
		Assert.Contains("[Label] TextLabel: 鳥の巣をタップ", nest);
		Assert.Contains("[Label] TextLabel: おばさんSt13～", host.Script("TextCloseButton OnPress true\nAunt ButtonUp"));
		// Opens the map from the menu; each destination tap is added to this prefix.
		const string map = "TextCloseButton OnPress true\nMenuButton OnPress true\nMapButton OnPress true\nwait 1\n";
		string tv = host.Script(map + "マップ(自宅) OnPress true\nwait 2\nTV ButtonUp");
		// On the TV tap at home, the web view opens next to the normal line.
		Assert.Contains("[WebView] show", tv);
		Assert.Contains("[Label] TextLabel: テレビ通常", tv);
		Assert.Contains("[Label] TextLabel: 土St7フラグ回収後", host.Script(map + "マップ(学校) OnPress true\nwait 2\nSoil ButtonUp"));

		// Stage 7's calendar reads its own flag once the locker key has been looked at; Makoto answers there with
		// the stage's own talk, from stage 8 on with a common line.
		host = new Host();
		host.Start("Stage07");
		host.Script("Window OnPress true\nWindow OnPress true\nwait 1\nWindow OnPress true\nRightArrow OnPress true\nUncle ButtonUp\nWindow OnPress true\nwait 1");
		// Makoto's line here is stage 7's own talk.
		Assert.Contains("[Label] TextLabel: まことに話しかける", host.Run("Makoto ButtonUp"));
		host.Script("Window OnPress true\nLeftArrow OnPress true");
		// Before the locker key is seen, the calendar gives its normal line.
		Assert.Contains("カレンダー通常", host.Script("Calendar ButtonUp\nwait 1\nTextCloseButton OnPress true"));
		host.Script("LockerKey ButtonUp\nwait 1\nTextCloseButton OnPress true\nUpScreenCloseButton OnPress true");
		Assert.Contains("カレンダーSt7フラグ後", host.Run("Calendar ButtonUp"));
		Assert.True(Session.GetBoolean("カレンダーSt7フラグ", false));

		host = new Host();
		host.Start("Stage08");
		Assert.Contains("[Label] TextLabel: まことSt8～", host.Script("Window OnPress true\nWindow OnPress true\nwait 1\nMakoto ButtonUp"));
	}

	[Fact]
	public void J31_Menu()
	{
		Host host = Stage("Stage13");
		host.Run("BirdNest ButtonUp");
		// Opening the menu hides the text window and shows the rectangle ad and the stage number.
		string open = host.Run("MenuButton OnPress true");
		Assert.False(host.Find("Window"));
		Assert.Contains("[Ad] RectangleShow メニュー内レクタングル", open);
		Assert.Contains("[Label] MenuStageLabel: STAGE 13", open);
		// The hint runs as four lines, one per window tap, and saves a single hint count.
		string hint = host.Script("ShiruButton OnPress true\nHintButton OnPress true\nwait 1\nWindow OnPress true\nwait 1\nWindow OnPress true\nwait 1\nWindow OnPress true");
		foreach (string line in new[] { "ヒント1の前 1", "ヒント13-1", "ヒント1と2の間", "ヒント13-2" }) Assert.Contains("[Label] TextLabel: " + line, hint);
		Assert.Equal(1, PlayerPrefs.GetInt("ヒント押した回数", 0));
		// The hint count is posted only when the panel is closed.
		Assert.Contains("[Post] hintnum=1", host.Run("ShiruCloseButton OnPress true"));
		Assert.False(host.Find("Shiru"));
		host.Run("MapButton OnPress true");
		// On stage 13 the map disables the shrine icon's collider and keeps the park enabled.
		Assert.False(host.Find("マップ(神社)").collider2D.enabled);
		Assert.True(host.Find("マップ(公園)").collider2D.enabled);
		// Closing the map returns to the still open menu.
		host.Script("wait 1\nMapCloseButton OnPress true");
		Assert.False(host.Find("MapAppli"));
		Assert.True(host.Find("MenuPanel"));
		Assert.Contains("[Ad] BannerShow 下段バナー", host.Run("MenuCloseButton OnPress true"));
		Assert.False(host.Find("MenuPanel"));
		host.Run("MenuButton OnPress true");
		host.Run("ShareButton OnPress true");
		Assert.True(host.Find("SharePanel"));
		host.Run("ShareCloseButton OnPress true");
		// The report button opens a mail link, and the last button changes the scene.
		Assert.Contains("[URL] mailto:", host.Run("ReportButton OnPress true"));
		Assert.Contains("[Ad] MoreAppShow", host.Run("MoreAppButton OnPress true"));
		Assert.Contains("[Scene] StageSelect", host.Run("StageSelectButton OnPress true"));

		host = Stage("Stage20");
		// The opening click from Stage is not enough here: one more window tap comes first, and
		// the hint reads stage 20's first line.
		Assert.Contains("[Label] TextLabel: ヒント20-1", host.Script("Window OnPress true\nMenuButton OnPress true\nShiruButton OnPress true\nHintButton OnPress true"));
	}
}
