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

	static void Cleared(Host host, string output, int next)
	{
		Assert.Contains("[SE] クリア", output);
		Assert.True(host.Find("ClearPanel"));
		Assert.Equal(1, PlayerPrefs.GetInt("ステージ" + next + "_クリア"));
	}

	const string Close = "TextCloseButton OnPress true\nUpScreenCloseButton OnPress true\n";

	[Fact]
	public void J13_Stage11()
	{
		Host host = Stage("Stage11");
		string rinse = host.Script("wait 1\n" + Close + "ItemBox1 OnItem\nGameManager11 OnWater\nwait 2\nWindow OnPress true\n" +
			"GameManager11 OnDustBox\n" + Close + "ItemBox2 OnItem\nGameManager11 OnWater\nwait 2");
		Assert.Contains("[Label] TextLabel: ペットボトル(汚れ)をアクティブにして水道をタップ", rinse);
		Assert.DoesNotContain("排水", rinse);
		string tilt = host.Script("tilt 0 0 1\nwait 3");
		Assert.Contains("[SE] 排水", tilt);
		Assert.Contains("[Label] TextLabel: 水を捨て終わった", tilt);
		string clear = host.Script(Close + "ItemBox2 OnItem\nGameManager11 OnWater\nwait 2\n" + Close +
			"ItemBox2 OnItem\nGameManager11 OnAunt\nwait 2\nWindow OnPress true");
		Cleared(host, clear, 12);
	}

	/// <summary>Selects the flower's item slot, then taps the bed.</summary>
	static string Plant(Host host, string flower, int bed)
	{
		int slot = Enumerable.Range(1, 6).First(i => host.Find("ItemBox" + i).GetComponent<ItemBox>().ItemName == "アイテム(花" + flower + ")");
		return host.Script("ItemBox" + slot + " OnItem\nGameManager12 OnFlowerBed FlowerBed" + bed);
	}

	[Fact]
	public void J14_Stage12()
	{
		Host host = Stage("Stage12");
		Plant(host, "桃", 1); Plant(host, "黄", 2); Plant(host, "赤", 3);
		Assert.Contains("[SE] 不正解", Plant(host, "紫", 4));
		host.Run("TextCloseButton OnPress true");
		Plant(host, "黄", 1); Plant(host, "桃", 2); Plant(host, "赤", 3);
		Assert.Contains("[SE] 正解", Plant(host, "紫", 4));
		host.Script("wait 2\nWindow OnPress true");
		Assert.True(host.Find("UpPressedFlower"));
		Assert.True(host.Find("MapAppli") == null);
		host.Script("wait 1\nWindow OnPress true\nwait 2");
		Assert.True(host.Find("MapAppli"));
		Cleared(host, host.Run("マップ(コンビニ) OnPress true"), 13);
	}

	[Fact]
	public void J15_Stage13()
	{
		Host host = Stage("Stage13");
		host.Script("GameManager13 OnBirdNest\nTextCloseButton OnPress true\nGameManager13 OnCollegeStudents\nwait 1\nWindow OnPress true\nwait 1\n" + Close +
			"ItemBox1 OnItem\nGameManager13 OnBirdNest\nwait 2\nTextCloseButton OnPress true");
		Assert.Contains("[Label] ToolBarLabel: 店内", host.Run("RightArrow OnPress true"));
		host.Script("GameManager13 OnCoin Coin\nwait 1\n" + Close + "ItemBox1 OnItem\nItemBox1 OnItem\nItemBox2 OnItem\nOffScrew OnPress true");
		Assert.True(host.Find("OnScrew"));
		string clear = host.Script("wait 2\n" + Close + "LeftArrow OnPress true\nItemBox1 OnItem\nGameManager13 OnBirdNest\nwait 3\nWindow OnPress true");
		Assert.Contains("[SE] 撮影", clear);
		Cleared(host, clear, 14);
	}

	[Fact]
	public void J16_Stage14()
	{
		Host host = Stage("Stage14");
		host.Run("GameManager14 OnElectronicLock");
		Assert.True(host.Find("UpElectronicLock") == null);
		host.Script("GameManager14 OnStoreRefrigerator\nwait 1\nTextCloseButton OnPress true\nGameManager14 OnElectronicLock");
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
		host.Script("RightArrow OnPress true\nGameManager15 OnContainerToParking ParkingContainer\nwait 1\n" + Close +
			"RightArrow OnPress true\nGameManager15 OnCardboard\nGameManager15 OnContainerToRest RestContainer\nwait 1\n" + Close +
			"LeftArrow OnPress true\nLeftArrow OnPress true");
		string stack = host.Script(string.Concat(Enumerable.Range(1, 4).Select(i => "ItemBox" + i + " OnItem\nGameManager15 OnCheckContainer\nwait 1\nTextCloseButton OnPress true\n")));
		Assert.Contains("[Label] TextLabel: 4つ重ね終わった", stack);
		host.Script("Cat OnFellow\nGameManager15 OnCheckContainer\nwait 2\nWindow OnPress true");
		Assert.True(host.Find("UpkeyRing"));
		Cleared(host, host.Script("wait 1\nWindow OnPress true\nwait 1\nWindow OnPress true\nwait 1\nWindow OnPress true"), 16);
	}

	[Fact]
	public void J27_CommonTaps()
	{
		Host host = Stage("Stage13");
		Assert.DoesNotContain("TextLabel", host.Run("GameManager13 UpBirdNest"));
		Assert.Contains("[Label] TextLabel: おばさんSt13～", host.Run("GameManager13 UpAunt"));
		string tv = host.Script("TextCloseButton OnPress true\nGameManager13 UpTV");
		Assert.Contains("[WebView] show", tv);
		Assert.Contains("[Label] TextLabel: テレビ通常", tv);

		host = Stage("Stage07");
		host.Script("wait 1\nWindow OnPress true\nGameManager07 OnUncle\nwait 2\nWindow OnPress true\nwait 1\nWindow OnPress true\nwait 1\nTextCloseButton OnPress true");
		Assert.Contains("カレンダー通常", host.Script("GameManager07 UpCalendar\nwait 1\nTextCloseButton OnPress true"));
		host.Script("GameManager07 OnLockerKey\nwait 1\nTextCloseButton OnPress true");
		Assert.Contains("カレンダーSt7フラグ後", host.Run("GameManager07 UpCalendar"));
		Assert.True(Session.GetBoolean("カレンダーSt7フラグ", false));

		// The time capsule dug up on stage 7 (Makoto's affection) is read from stage 8 on.
		host = new Host();
		PlayerPrefs.SetInt("まことの親密度", 1);
		host.Start("Stage08");
		Assert.Contains("[Label] TextLabel: 土St7フラグ回収後", host.Script("wait 1\nWindow OnPress true\nGameManager08 UpSoil"));
	}

	[Fact]
	public void J31_Menu()
	{
		Host host = Stage("Stage13");
		host.Run("BirdNest ButtonUp");
		string open = host.Run("MenuButton OnPress true");
		Assert.False(host.Find("Window"));
		Assert.Contains("[Ad] RectangleShow メニュー内レクタングル", open);
		Assert.Contains("[Label] MenuStageLabel: STAGE 13", open);
		string hint = host.Script("ShiruButton OnPress true\nHintButton OnPress true\nwait 1\nWindow OnPress true\nwait 1\nWindow OnPress true\nwait 1\nWindow OnPress true");
		foreach (string line in new[] { "ヒント1の前 1", "ヒント13-1", "ヒント1と2の間", "ヒント13-2" }) Assert.Contains("[Label] TextLabel: " + line, hint);
		Assert.Equal(1, PlayerPrefs.GetInt("ヒント押した回数"));
		Assert.Contains("[Post] hintnum=1", host.Run("ShiruCloseButton OnPress true"));
		Assert.False(host.Find("Shiru"));
		host.Run("MapButton OnPress true");
		Assert.False(host.Find("マップ(神社)").collider2D.enabled);
		Assert.True(host.Find("マップ(公園)").collider2D.enabled);
		host.Script("wait 1\nMapCloseButton OnPress true");
		Assert.False(host.Find("MapAppli"));
		Assert.True(host.Find("MenuPanel"));
		Assert.Contains("[Ad] BannerShow 下段バナー", host.Run("MenuCloseButton OnPress true"));
		Assert.False(host.Find("MenuPanel"));
		host.Run("MenuButton OnPress true");
		host.Run("ShareButton OnPress true");
		Assert.True(host.Find("SharePanel"));
		host.Run("ShareCloseButton OnPress true");
		Assert.Contains("[URL] mailto:", host.Run("ReportButton OnPress true"));
		Assert.Contains("[Ad] MoreAppShow", host.Run("MoreAppButton OnPress true"));
		Assert.Contains("[Scene] StageSelect", host.Run("StageSelectButton OnPress true"));

		host = Stage("Stage20");
		Assert.Contains("[Label] TextLabel: ヒント20-1", host.Script("Window OnPress true\nMenuButton OnPress true\nShiruButton OnPress true\nHintButton OnPress true"));
	}
}
