using Player;
using UnityEngine;
using Xunit;

/// <summary>J8-J12: stages 06-10 played from their start to the clear screen; J29 items and companions; J30 close-ups.</summary>
public class Stages06To10Tests
{
	static Host Start(string stage, string commands = "")
	{
		Host host = new Host();
		host.Start(stage);
		host.Script(commands);
		return host;
	}

	static void Cleared(string output, int stage)
	{
		Assert.Contains("[Post] clearstage=" + stage, output);
		Assert.Contains("[SE] クリア", output);
		Assert.Contains("[Label] ClearStageLabel: STAGE " + stage.ToString("d2"), output);
		Assert.Equal(1, PlayerPrefs.GetInt("ステージ" + (stage + 1) + "_クリア"));
	}

	static ItemBox Box(Host host, int n)
	{
		return host.Find("ItemBox" + n).GetComponent<ItemBox>();
	}

	[Fact]
	public void J8_Stage06()
	{
		Host host = Start("Stage06", "Window OnPress true\nWindow OnPress true");
		Assert.Equal("アイテム(黄亀)", Box(host, 3).ItemName);
		string stack = host.Script("ItemBox3 OnItem\nGameManager06 OnTurtle\nItemBox1 OnItem\nGameManager06 OnTurtle\nItemBox2 OnItem\nGameManager06 OnTurtle\nwait 1");
		Assert.Contains("[SE] 正解", stack);
		Assert.Equal(host.Find("Point3").transform.position, host.Find("TurtleRed").transform.position);
		Assert.Contains("[Ad] BannerShow アップ画面下段バナー", host.Run("Window OnPress true"));
		Assert.True(host.Find("UpWing"));
		Cleared(host.Script("Window OnPress true\nWindow OnPress true\nwait 1\nマップ(ネットカフェ) OnPress true"), 6);
	}

	[Fact]
	public void J9_Stage07()
	{
		Host host = Start("Stage07", "Window OnPress true\nWindow OnPress true\nwait 1\nWindow OnPress true\n" +
			"RightArrow OnPress true\nGameManager07 OnUncle\nWindow OnPress true\nwait 1\nLeftArrow OnPress true\n" +
			"GameManager07 OnLockerKey\nUpScreenGroup OnUpScreenName LockerKey\nKeyNumber1 OnPress true\nKeyNumber3 OnPress true");
		Assert.False(host.Find("Locker"));
		for (int i = 0; i < 9; i++) host.Run("KeyNumber4 OnPress true");
		Assert.True(host.Find("Locker"));
		host.Script("TextCloseButton OnPress true\nItemManager OnItemGetToString DustCloth DustCloth\nGameManager07 OnDustCloth\n" +
			"TextCloseButton OnPress true\nUpScreenCloseButton OnPress true\nItemBox1 OnItem\nRightArrow OnPress true");
		Assert.Equal("アイテム(ぞうきん)", Box(host, 1).ItemName);
		string wipe = host.Script("GameManager07 OnDragDrinkDirt\nGameManager07 OnDragedDrinkDirt\nGameManager07 OnDragDrinkDirt\nGameManager07 OnDragedDrinkDirt");
		Assert.False(host.Find("DrinkDirt"));
		Assert.True(host.Find("Uncle"));
		Cleared(wipe + host.Script("Window OnPress true\nWindow OnPress true"), 7);
	}

	[Fact]
	public void J10_Stage08()
	{
		Host host = Start("Stage08", "Window OnPress true\nWindow OnPress true\nwait 1\nGameManager08 OnPC\nGardenFile OnPress true");
		Assert.True(host.Find("Pass"));
		Assert.Contains("パスワードが間違ってる", host.Script("PassInput set_value 4832\nPassOK OnPress true"));
		Assert.Contains("[SE] 解錠", host.Script("PassInput set_value 4823\nPassOK OnPress true"));
		string clear = host.Run("Window OnPress true");
		Assert.True(host.Find("Garden"));
		Assert.False(host.Find("Pass"));
		Cleared(clear, 8);
	}

	[Fact]
	public void J11_Stage09()
	{
		Host host = Start("Stage09", "wait 1\nWindow OnPress true\nWindow OnPress true\nGameManager09 OnSearchMachine\n" +
			"SearchStart OnPress true\nWindow OnPress true\nwait 1\nInputAnswer set_value P341\nSearchOK OnPress true\n" +
			"TextCloseButton OnPress true\nUpScreenCloseButton OnPress true");
		Assert.Contains("[Label] TextLabel: Pの棚をタップ", host.Run("GameManager09 OnShelf"));
		Assert.Equal("アイテム(本)", Box(host, 1).ItemName);
		host.Script("Window OnPress true\nTextCloseButton OnPress true\nUpScreenCloseButton OnPress true\nItemBox1 OnItem\n" +
			"GameManager09 OnIenashi\nWindow OnPress true\nwait 1");
		Assert.True(host.Find("MapAppli"));
		Cleared(host.Run("マップ(公園) OnPress true"), 9);
	}

	[Fact]
	public void J12_Stage10()
	{
		Host host = Start("Stage10", "Window OnPress true\nWindow OnPress true");
		Assert.Contains("does not take taps", host.Run("Broom ButtonUp"));
		host.Script("GameManager10 OnChild\nWindow OnPress true\nGameManager10 OnWood\nWindow OnPress true\nBroom ButtonUp\n" +
			"TextCloseButton OnPress true\nUpScreenCloseButton OnPress true\nItemBox1 OnItem");
		for (int i = 0; i < 6; i++) host.Script("GameManager10 OnDragBroom\nGameManager10 OnDragOutBroom");
		Assert.False(host.Find("Leave"));
		Assert.False(Box(host, 1).IsItem);
		host.Script("Window OnPress true\nWindow OnPress true\nCat OnFellow\nGameManager10 OnBalloon\nWindow OnPress true\n" +
			"Window OnPress true\nTextCloseButton OnPress true\nUpScreenCloseButton OnPress true\nItemBox1 OnItem");
		string clear = host.Script("GameManager10 OnChild\nWindow OnPress true\nWindow OnPress true");
		Assert.True(host.Find("ChildFace").renderer.enabled);
		Cleared(clear, 10);
	}

	[Fact]
	public void J29_ItemsAndCompanions()
	{
		Host host = Start("Stage06", "Window OnPress true\nWindow OnPress true\nItemBox3 OnItem\nGameManager06 OnTurtle");
		Assert.False(Box(host, 3).IsItem);
		Assert.Equal("枠(基本)", Box(host, 3).ItemName);
		host.Script("ItemBox1 OnItem\nItemBox2 OnItem");
		Assert.False(Box(host, 1).IsActiveFrame);
		Assert.True(Box(host, 2).IsActiveFrame);
		// The switch away from slot 1 reset it, although the slot selected before it had been used up.
		Assert.DoesNotContain("亀アップ", host.Run("ItemBox1 OnItem"));
		Assert.True(Box(host, 1).IsActiveFrame);
		Assert.True(Session.GetBoolean("アイテム(青亀)", false));
		Assert.Contains("[Label] TextLabel: 亀アップ", host.Run("ItemBox1 OnItem"));
		Assert.True(host.Find("UpTurtleBlue"));
		host.Run("ItemBox1 OnItem");
		Assert.False(host.Find("UpTurtleBlue"));
		Kit.Set(host.Find("ItemManager").GetComponent<ItemManager>(), "item_upscreen", ItemManager.ItemUpScreen.OFF);
		host.Run("ItemBox2 OnItem");
		Assert.True(Box(host, 2).IsActiveFrame);
		host.Run("ItemBox2 OnItem");
		Assert.False(Box(host, 2).IsActiveFrame);

		host = Start("Stage10", "ItemManager OnItemGetToString Broom Broom");
		Assert.Equal("アイテム(ほうき)", Box(host, 1).ItemName);
		Assert.False(host.Find("Broom"));
		Assert.Equal("アイコン(チレット)", host.Find("Cat").GetComponent<CatBox>().SpriteName);
		host.Run("Cat OnFellow");
		Assert.True(Session.GetBoolean("チレット押した", false));
		host.Run("Dog OnFellow");
		Assert.True(host.Find("DogFrame"));
		Assert.False(host.Find("CatFrame"));
		host.Run("Dog OnFellow");
		Assert.False(Session.GetBoolean("チロ押した", true));
	}

	[Fact]
	public void J30_CloseUps()
	{
		Host host = Start("Stage07", "Window OnPress true\nWindow OnPress true\nwait 1\nWindow OnPress true");
		Assert.Contains("[Ad] BannerShow アップ画面下段バナー", host.Run("UpScreenGroup OnUpScreenName LockerKey"));
		Assert.True(host.Find("UpLockerKey"));
		Assert.True(host.Find("UpScreenBg"));
		Assert.False(host.Find("ToolBarBottom"));
		host.Run("UpScreenGroup OnUpScreenName Soil");
		Assert.False(host.Find("UpLockerKey"));
		Assert.Equal("Soil Dig", UpScreenGroup.GetUpObject("SoilDig").name);
		Assert.Contains("[Ad] BannerShow 下段バナー", host.Run("UpScreenCloseButton OnPress true"));
		Assert.False(host.Find("UpSoil"));
		Assert.False(host.Find("UpScreenBg"));
		Assert.True(host.Find("ToolBarBottom"));
		UpScreenGroup group = UpScreenGroup.Instance;
		group.OnUpScreen(Kit.Obj("UpTV", group.gameObject, false));
		Assert.True(host.Find("UpTV"));
		Assert.Contains("[WebView] hide", host.Run("UpScreenCloseButton OnPress true"));
	}
}
