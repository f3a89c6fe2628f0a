/*
 * Plays stages 06 to 10 through a Host that loads a scene, runs newline-separated commands such as
 * taps, drags and waits, and returns what the run printed as text. Each test sends one route's
 * commands in order and checks the printed sound, label, ad and post lines, the objects Find
 * returns, item slot contents, and saved PlayerPrefs or Session flags. Each script depends on the
 * state that earlier scripts left in the same host, so the calls cannot be reordered. Start
 * combines the scene start with an opening script, and Cleared holds the checks shared by the five
 * stage clears.
 */
using Player;
using UnityEngine;
using Xunit;

/// <summary>J8-J12: stages 06-10 played from their start to the clear screen; J29 items and companions; J30 close-ups.</summary>
public class Stages06To10Tests
{
	/// <summary>
	/// Starts the scene and then runs the commands at once, so a test can skip the opening taps.
	/// With the default empty string, only the scene start happens before the test's own calls.
	/// </summary>
	static Host Start(string stage, string commands = "")
	{
		Host host = new Host();
		host.Start(stage);
		host.Script(commands);
		return host;
	}

	/// <summary>
	/// Checks a clear from the output of the final script alone, so that output must contain the
	/// clear's post, sound and label lines. For stage 6, the label must read "STAGE 06" because of
	/// the d2 format, and the saved key is ステージ7_クリア, because the flag belongs to the next stage.
	/// </summary>
	static void Cleared(string output, int stage)
	{
		Assert.Contains("[Post] clearstage=" + stage, output);
		Assert.Contains("[SE] クリア", output);
		Assert.Contains("[Label] ClearStageLabel: STAGE " + stage.ToString("d2"), output);
		Assert.Equal(1, PlayerPrefs.GetInt("ステージ" + (stage + 1) + "_クリア", 0));
	}

	/// <summary>
	/// Looks slots up by name, so n counts from 1, as in ItemBox1.
	/// </summary>
	static ItemBox Box(Host host, int n)
	{
		return host.Find("ItemBox" + n).GetComponent<ItemBox>();
	}

	[Fact]
	public void J8_Stage06()
	{
		Host host = Start("Stage06", "Window OnPress true\nWindow OnPress true");
		// The opening taps have already filled slot 3, so the later route can use it first.
		Assert.Equal("アイテム(黄亀)", Box(host, 3).ItemName);
		// The net cafe icon is grey until the turtles are stacked.
		string early = host.Script("MenuButton OnPress true\nMapButton OnPress true\nマップ(ネットカフェ) OnPress true");
		Assert.Contains("[Tap] マップ(ネットカフェ) does not take taps now", early);
		Assert.DoesNotContain("[SE] クリア", early);
		// The refused tap must not save the next stage's flag either.
		Assert.Equal(0, PlayerPrefs.GetInt("ステージ7_クリア", 0));
		// The slots go onto Hutch in the order 3, 1, 2, each with its own tap, and the one-second
		// wait lets the stacking finish before the check.
		string stack = host.Script("MapCloseButton OnPress true\nMenuCloseButton OnPress true\n" +
			"ItemBox3 OnItem\nHutch ButtonUp\nItemBox1 OnItem\nHutch ButtonUp\nItemBox2 OnItem\nHutch ButtonUp\nwait 1");
		Assert.Contains("[SE] 正解", stack);
		// Stacking moves the red turtle onto the Point3 marker.
		Assert.Equal(host.Find("Point3").transform.position, host.Find("TurtleRed").transform.position);
		Assert.Contains("[Ad] BannerShow アップ画面下段バナー", host.Run("Window OnPress true"));
		// The bool conversion of UnityEngine.Object makes these checks pass only for a live
		// object, and Assert.False passes when Find returns null or a destroyed one.
		Assert.True(host.Find("UpWing"));
		Cleared(host.Script("Window OnPress true\nWindow OnPress true\nwait 1\nマップ(ネットカフェ) OnPress true"), 6);
	}

	[Fact]
	public void J9_Stage07()
	{
		// Makoto's talk sets the time capsule flag; the soil dug with the Dog selected saves his friendship.
		Host host = Start("Stage07", "Window OnPress true\nWindow OnPress true\nwait 1\nWindow OnPress true\n" +
			"RightArrow OnPress true\nMakoto ButtonUp\nWindow OnPress true\nLeftArrow OnPress true\nSoil ButtonUp\nDog OnFellow");
		// The friendship sound comes only from digging with the Dog selected, as set up by the
		// last command of the start script.
		Assert.Contains("[SE] 親密", host.Script("SoilDig OnPress true\nWindow OnPress true\nwait 2\nWindow OnPress true\nwait 1\nWindow OnPress true"));
		Assert.Equal(1, PlayerPrefs.GetInt("まことの親密度", 0));
		host.Script("wait 1\nTextCloseButton OnPress true\nRightArrow OnPress true\nUncle ButtonUp\nWindow OnPress true\nwait 1\nLeftArrow OnPress true\n" +
			"LockerKey ButtonUp\nTextCloseButton OnPress true\nKeyNumber1 OnPress true\nKeyNumber3 OnPress true");
		// After keys 1 and 3 the locker has still not appeared.
		Assert.False(host.Find("Locker"));
		// Nine more presses of key 4, followed by the one-second wait, bring the locker out.
		for (int i = 0; i < 9; i++) host.Run("KeyNumber4 OnPress true");
		host.Run("wait 1");
		Assert.True(host.Find("Locker"));
		host.Script("TextCloseButton OnPress true\nDustCloth ButtonUp\n" +
			"TextCloseButton OnPress true\nUpScreenCloseButton OnPress true\nItemBox1 OnItem\nRightArrow OnPress true");
		Assert.Equal("アイテム(ぞうきん)", Box(host, 1).ItemName);
		// Two drag pairs are needed on DrinkDirt; after them it is gone, while Uncle stays in the
		// scene.
		string wipe = host.Script("DrinkDirt ButtonMove\nDrinkDirt ButtonMoved\nDrinkDirt ButtonMove\nDrinkDirt ButtonMoved");
		Assert.False(host.Find("DrinkDirt"));
		Assert.True(host.Find("Uncle"));
		Cleared(wipe + host.Script("Window OnPress true\nWindow OnPress true"), 7);
	}

	[Fact]
	public void J10_Stage08()
	{
		Host host = Start("Stage08", "Window OnPress true\nWindow OnPress true\nwait 1\nPC ButtonUp\nTextCloseButton OnPress true\n" +
			"GardenFile OnPress true\nTextCloseButton OnPress true");
		Assert.True(host.Find("Pass"));
		// Both inputs use the same four digits, and only the order with the last two swapped
		// unlocks.
		Assert.Contains("パスワードが間違ってる", host.Script("PassInput set_value 4832\nPassOK OnPress true"));
		Assert.Contains("[SE] 解錠", host.Script("TextCloseButton OnPress true\nPassInput set_value 4823\nPassOK OnPress true"));
		// The single window tap after the unlock both opens the garden and removes the password
		// panel, and its output carries the clear.
		string clear = host.Run("Window OnPress true");
		Assert.True(host.Find("Garden"));
		Assert.False(host.Find("Pass"));
		Cleared(clear, 8);
	}

	[Fact]
	public void J11_Stage09()
	{
		Host host = Start("Stage09", "wait 1\nWindow OnPress true\nWindow OnPress true\nSearchMachine ButtonUp\nTextCloseButton OnPress true\n" +
			"SearchStart OnPress true\nWindow OnPress true\nwait 1\nTextCloseButton OnPress true\nInputAnswer set_value P341\n" +
			"SearchOK OnPress true\nTextCloseButton OnPress true\nUpScreenCloseButton OnPress true");
		// The shelf tap prints its hint and also puts the book into slot 1.
		Assert.Contains("[Label] TextLabel: Pの棚をタップ", host.Run("Shelf ButtonUp"));
		Assert.Equal("アイテム(本)", Box(host, 1).ItemName);
		host.Script("Window OnPress true\nTextCloseButton OnPress true\nUpScreenCloseButton OnPress true\nItemBox1 OnItem\n" +
			"Ienashi ButtonUp\nWindow OnPress true\nwait 1");
		Assert.True(host.Find("MapAppli"));
		Cleared(host.Run("マップ(公園) OnPress true"), 9);
	}

	[Fact]
	public void J12_Stage10()
	{
		Host host = Start("Stage10", "Window OnPress true\nWindow OnPress true");
		// The broom refuses taps until the talks and the Children, Wood and Window steps below
		// have run.
		Assert.Contains("does not take taps", host.Run("Broom ButtonUp"));
		// Ienashi's talk after the Uncle's saves her friendship.
		Assert.Contains("[SE] 親密", host.Script("Uncle ButtonUp\nWindow OnPress true\nIenashi ButtonUp\nWindow OnPress true\nwait 4\nWindow OnPress true"));
		Assert.Equal(1, PlayerPrefs.GetInt("伊江梨の親密度", 0));
		host.Run("TextCloseButton OnPress true");
		host.Script("Children ButtonUp\nWindow OnPress true\nWood ButtonUp\nWindow OnPress true\nBroom ButtonUp\n" +
			"TextCloseButton OnPress true\nUpScreenCloseButton OnPress true\nItemBox1 OnItem");
		// Six drag pairs use up the leaves; the broom in slot 1 is spent as well, and the slot
		// holds no item.
		for (int i = 0; i < 6; i++) host.Script("Leave ButtonMove\nLeave ButtonMoved");
		Assert.False(host.Find("Leave"));
		Assert.False(Box(host, 1).IsItem);
		host.Script("Window OnPress true\nWindow OnPress true\nCat OnFellow\nBalloon ButtonUp\nWindow OnPress true\n" +
			"Window OnPress true\nTextCloseButton OnPress true\nUpScreenCloseButton OnPress true\nItemBox1 OnItem");
		string clear = host.Script("Children ButtonUp\nWindow OnPress true\nWindow OnPress true");
		// The clear also switches on the renderer of the children's face.
		Assert.True(host.Find("ChildFace").renderer.enabled);
		Cleared(clear, 10);
	}

	[Fact]
	public void J29_ItemsAndCompanions()
	{
		// Using the slot-3 turtle on Hutch empties the slot and gives it the plain frame name.
		Host host = Start("Stage06", "Window OnPress true\nWindow OnPress true\nItemBox3 OnItem\nHutch ButtonUp");
		Assert.False(Box(host, 3).IsItem);
		Assert.Equal("枠(基本)", Box(host, 3).ItemName);
		// Selecting slot 2 right after slot 1 moves the active frame.
		host.Script("ItemBox1 OnItem\nItemBox2 OnItem");
		Assert.False(Box(host, 1).IsActiveFrame);
		Assert.True(Box(host, 2).IsActiveFrame);
		// The switch away from slot 1 reset it, although the slot selected before it had been used up.
		Assert.DoesNotContain("亀アップ", host.Run("ItemBox1 OnItem"));
		Assert.True(Box(host, 1).IsActiveFrame);
		// The default false means the flag must be stored as true, not just left absent.
		Assert.True(Session.GetBoolean("アイテム(青亀)", false));
		// A second tap on the slot that is already active opens the close-up, and a third tap
		// closes it again.
		Assert.Contains("[Label] TextLabel: 亀アップ", host.Run("ItemBox1 OnItem"));
		Assert.True(host.Find("UpTurtleBlue"));
		host.Run("ItemBox1 OnItem");
		Assert.False(host.Find("UpTurtleBlue"));
		// With the manager's item_upscreen field set to OFF, the second tap on a slot turns its
		// frame off instead of opening a close-up.
		Kit.Set(host.Find("ItemManager").GetComponent<ItemManager>(), "item_upscreen", ItemManager.ItemUpScreen.OFF);
		host.Run("ItemBox2 OnItem");
		Assert.True(Box(host, 2).IsActiveFrame);
		host.Run("ItemBox2 OnItem");
		Assert.False(Box(host, 2).IsActiveFrame);

		host = Start("Stage10", "Window OnPress true\nWindow OnPress true\nChildren ButtonUp\nWindow OnPress true\n" +
			"Wood ButtonUp\nWindow OnPress true\nBroom ButtonUp");
		Assert.Equal("アイテム(ほうき)", Box(host, 1).ItemName);
		// Picking the broom up removes it from the scene and puts it into slot 1.
		Assert.False(host.Find("Broom"));
		Assert.Equal("アイコン(チレット)", host.Find("Cat").GetComponent<CatBox>().SpriteName);
		host.Run("Cat OnFellow");
		Assert.True(Session.GetBoolean("チレット押した", false));
		host.Run("Dog OnFellow");
		Assert.True(host.Find("DogFrame"));
		Assert.False(host.Find("CatFrame"));
		host.Run("Dog OnFellow");
		// The default true means this passes only if the second Dog press stored false for its
		// flag.
		Assert.False(Session.GetBoolean("チロ押した", true));
	}

	[Fact]
	public void J30_CloseUps()
	{
		Host host = Start("Stage07", "Window OnPress true\nWindow OnPress true\nwait 1\nWindow OnPress true");
		Assert.Contains("[Ad] BannerShow アップ画面下段バナー", host.Run("Soil ButtonUp"));
		Assert.True(host.Find("UpSoil"));
		Assert.True(host.Find("UpScreenBg"));
		Assert.False(host.Find("ToolBarBottom"));
		// The static lookup finds close-up objects by name while the close-up is open.
		Assert.Equal("SoilDig", UpScreenGroup.GetUpObject("SoilDig").name);
		// Closing the text and then the close-up swaps the banner back and restores the bottom
		// toolbar.
		Assert.Contains("[Ad] BannerShow 下段バナー", host.Script("TextCloseButton OnPress true\nUpScreenCloseButton OnPress true"));
		Assert.False(host.Find("UpSoil"));
		Assert.False(host.Find("UpScreenBg"));
		Assert.True(host.Find("ToolBarBottom"));
		// An item's second tap opens its close-up object; the next one shown hides it.
		host = Start("Stage06", "Window OnPress true\nWindow OnPress true\nItemBox1 OnItem\nItemBox1 OnItem");
		Assert.True(host.Find("UpTurtleBlue"));
		host.Script("ItemBox2 OnItem\nItemBox2 OnItem");
		Assert.True(host.Find("UpTurtleRed"));
		Assert.False(host.Find("UpTurtleBlue"));
		host.Run("TextCloseButton OnPress true");
		UpScreenGroup group = UpScreenGroup.Instance;
		// An object built in the test and passed straight to OnUpScreen opens as a close-up, and
		// closing it prints the web view hide line.
		group.OnUpScreen(Kit.Obj("UpTV", group.gameObject, false));
		Assert.True(host.Find("UpTV"));
		Assert.Contains("[WebView] hide", host.Run("UpScreenCloseButton OnPress true"));
	}
}
