/*
 * Plays stages 16 to 19 by feeding Host scripts of "object event" command lines, then checks the
 * returned output log ([SE], [Label] entries), scene objects and PlayerPrefs. Each test runs its
 * scripts in sequence, and each script continues from the scene state the previous one left, so
 * their order matters. Stage opens a scene and dismisses its opening line. Cleared checks the
 * clear sound, the ClearPanel and the next stage's clear flag. The bird test restarts Stage14
 * until the bird sits in the view on screen, then times its hidden wait, flight and re-placement
 * against the "birdupdate" value set before start.
 */
using System.Linq;
using Player;
using UnityEngine;
using Xunit;

/// <summary>Stages 16 to 19 played from their start to the clear screen, with their friendship side quests; the blue bird.</summary>
public class Stages16To19Tests
{
	/// <summary>
	/// Presses the text close button and then the upper-screen close button; each command ends in a
	/// newline, so the string can be concatenated between other commands.
	/// </summary>
	const string Close = "TextCloseButton OnPress true\nUpScreenCloseButton OnPress true\n";
	const string Click = "Window OnPress true\n";

	/// <summary>Starts the scene and clicks through its opening line; each command then runs long enough for a line to be typed.</summary>
	static Host Stage(string scene)
	{
		Host host = new Host();
		host.Start(scene);
		// Settle is assigned after Start, so the scene start does not use it; only the scripts
		// that follow do.
		host.Settle = 2f;
		host.Script("wait 1\n" + Click);
		return host;
	}

	/// <summary>
	/// Example: next 17 reads the key "ステージ17_クリア"; a missing key yields the default 0, so the
	/// check fails unless the clear wrote 1.
	/// </summary>
	static void Cleared(Host host, string output, int next)
	{
		Assert.Contains("[SE] クリア", output);
		Assert.True(host.Find("ClearPanel"));
		Assert.Equal(1, PlayerPrefs.GetInt("ステージ" + next + "_クリア", 0));
	}

	[Fact]
	public void J18_Stage16()
	{
		Host host = Stage("Stage16");
		// Ends by tapping Aunt after three right moves in the park; that talk raises the aunt's
		// friendship once.
		string aunt = host.Script("Yoshioka ButtonUp\n" + Click + Close + "ItemBox1 OnItem\nMenuButton OnPress true\nMapButton OnPress true\n" +
			"マップ(公園) OnPress true\nRightArrow OnPress true\nRightArrow OnPress true\nRightArrow OnPress true\nAunt ButtonUp\n" + Click);
		Assert.Contains("[SE] 親密", aunt);
		Assert.Equal(1, PlayerPrefs.GetInt("おばさんの親密度", 0));
		host.Script("TextCloseButton OnPress true\nLeftArrow OnPress true\nFountain ButtonUp\n" + Close + "LeftArrow OnPress true\nLeftArrow OnPress true\n" +
			"Wood ButtonUp\n" + Click + Close + "ItemBox1 OnItem\nItemBox1 OnItem\n" + Close + "RightArrow OnPress true\n" +
			"Slide ButtonUp\nTextCloseButton OnPress true\nSwypeColl OnDrag 0,40\nSwypeColl OnDragEnd\nSwypeColl OnDrag 0,40\nSwypeColl OnDragEnd");
		// After two swipes the second hint has replaced the first.
		Assert.True(host.Find("SlideHint2"));
		Assert.False(host.Find("SlideHint1"));
		// The third swipe completes the slide, and the swipe area is then gone.
		string swiped = host.Script("SwypeColl OnDrag 0,40\nSwypeColl OnDragEnd");
		Assert.Contains("[Label] TextLabel: 滑り台をスワイプ", swiped);
		Assert.False(host.Find("SwypeColl"));
		// The memo seen again leaves the swipe area off.
		Assert.Contains("メモアップ", host.Script(Close + "ItemBox1 OnItem\nItemBox1 OnItem\nItemBox1 OnItem\n" + Close + "Slide ButtonUp"));
		Assert.False(host.Find("SwypeColl"));
		// Clearing stage 16 must set the flag for stage 17.
		Cleared(host, host.Script(Close + "Tire ButtonUp\n" + Click), 17);
	}

	[Fact]
	public void J19_Stage17()
	{
		Host host = Stage("Stage17");
		// The moves net to zero (one left, three right, two left), so the player ends at the
		// starting view, which is what prints the return line.
		string back = host.Script("LeftArrow OnPress true\nRightArrow OnPress true\nRightArrow OnPress true\n" +
			"RightArrow OnPress true\nLeftArrow OnPress true\nLeftArrow OnPress true");
		Assert.Contains("[Label] TextLabel: 遊具前に戻ってきた", back);
		string toilet = host.Script(Click + "Dog OnFellow\nNaokun ButtonUp\n" + Click + "RightArrow OnPress true\nRightArrow OnPress true");
		Assert.Contains("[Label] TextLabel: 花壇前に移動", toilet);
		string shoes = host.Script("TextCloseButton OnPress true\nLavatory ButtonUp\nCat OnFellow\nTextCloseButton OnPress true\nBushShoes OnPress true\n" + Click);
		Assert.Contains("[Label] TextLabel: 靴ゲット", shoes);
		// Returning with the shoes and talking to Naokun through five line clicks is what makes
		// Shoes appear and recolours the map icons.
		host.Script(Close + "LeftArrow OnPress true\nLeftArrow OnPress true\nItemBox1 OnItem\nNaokun ButtonUp\n" + Click + Click + Click + Click + Click);
		Assert.True(host.Find("Shoes"));
		Assert.Equal(Color.white, host.Find("マップ(神社)").GetComponent<UISprite>().color);
		Assert.Equal(Color.gray, host.Find("マップ(公園)").GetComponent<UISprite>().color);
		// Run sends a single command; tapping the shrine on the map clears stage 17.
		Cleared(host, host.Run("マップ(神社) OnPress true"), 18);
	}

	[Fact]
	public void J20_Stage18()
	{
		Host host = Stage("Stage18");
		// Before the shrine and pamphlet steps the album is not yet tappable, so the host reports
		// the refused tap.
		Assert.Contains("does not take taps", host.Script("MenuButton OnPress true\nMapButton OnPress true\nマップ(自宅) OnPress true\nRightArrow OnPress true\n" +
			"DrawerRight ButtonUp\nTextCloseButton OnPress true\nAlbum OnPress true"));
		host.Script("UpScreenCloseButton OnPress true\nMenuButton OnPress true\nMapButton OnPress true\nマップ(神社) OnPress true\nAyaka ButtonUp\n" + Click + Click +
			"ParentAndChild ButtonUp\nTextCloseButton OnPress true\nMenuButton OnPress true\nMapButton OnPress true\nマップ(自宅) OnPress true\n" +
			"Pamphlet ButtonUp\n" + Click + Close + "RightArrow OnPress true\nDrawerRight ButtonUp\nTextCloseButton OnPress true\nAlbum OnPress true\n" +
			Close + "MenuButton OnPress true\nMapButton OnPress true\nマップ(神社) OnPress true\nItemBox1 OnItem\nParentAndChild ButtonUp\n" + Click);
		// Using the item on ParentAndChild after those steps raises Naokun's mother's friendship
		// to 1.
		Assert.Equal(1, PlayerPrefs.GetInt("なおくんママの親密度", 0));
		// The pressed flower shows partway through the closing talk and is gone four clicks later.
		string clear = host.Script("TextCloseButton OnPress true\nItemBox2 OnItem\nAyaka1 ButtonUp\n" + Click + "wait 3\n" + Click + Click + Click + Click);
		Assert.True(host.Find("UpPressedFlower"));
		// Output of both scripts is joined so Cleared finds the clear sound whichever script
		// produced it.
		clear += host.Script(Click + Click + Click + Click);
		Assert.False(host.Find("UpPressedFlower"));
		Cleared(host, clear, 19);
	}

	[Fact]
	public void J21_Stage19()
	{
		Host host = Stage("Stage19");
		Assert.Contains("[Label] TextLabel: 彩花St19", host.Run("Ayaka ButtonUp"));
		string ayaka = host.Script("TextCloseButton OnPress true\nAunt ButtonUp\n" + Click + "Ayaka ButtonUp\n" + Click);
		Assert.Contains("[SE] 親密", ayaka);
		Assert.Equal(1, PlayerPrefs.GetInt("彩花の親密度", 0));
		// Uncle is absent at this point; the next script taps him only after talking to Yoshioka.
		Assert.Null(host.Find("Uncle"));
		host.Script("TextCloseButton OnPress true\nYoshioka ButtonUp\n" + Click + "Uncle ButtonUp\n" + Click + "ParentAndChild ButtonUp\n" + Click);
		Assert.True(host.Find("Boyfriend"));
		host.Script("Ayaka ButtonUp\n" + Click + Click);
		Assert.True(host.Find("UpEarphonejack"));
		// One more window tap, after the Ayaka talk brings up the earphone jack, clears stage 19.
		Cleared(host, host.Run("Window OnPress true"), 20);
	}

	/// <summary>J33: placed in a view at Init, hidden until the interval, then flies with sparkle and sound (only a bird in the view on screen runs); the flight's end re-places it and, in sight, it flies again after the interval.</summary>
	[Fact]
	public void J33_BlueBird()
	{
		Host host;
		BlueBird bird;
		// Stage 14 starts again until the bird is placed in the view on screen (six times in ten).
		do
		{
			host = new Host();
			// Set before each Start so the interval is in place when the scene initialises the
			// bird.
			PlayerPrefs.SetFloat("birdupdate", 4f);
			host.Start("Stage14");
			// Takes the first BlueBird among scene objects; the loop repeats while it is inactive,
			// that is, placed in a view other than the one on screen.
			bird = EngineHost.SceneObjects().Select(go => go.GetComponent<BlueBird>()).First(b => b != null);
		} while (!bird.gameObject.activeInHierarchy);
		StageGroup stage = host.Find("StageGroup").GetComponent<StageGroup>();
		Assert.Equal(stage.GroupList[bird.NowStageID].BackGround, bird.transform.parent);
		// About one second in, the interval has not passed: no bird sound, the bird stays hidden
		// and there is no sparkle.
		Assert.DoesNotContain("[SE] 鳥", host.Script("wait 1\nWindow OnPress true"));
		Assert.False(bird.renderer.enabled);
		Assert.False(host.Find("Kirakira"));
		// Two seconds later the interval has passed, so the bird shows, sparkles and plays its
		// sound and animation.
		Assert.Contains("[SE] 鳥", host.Run("wait 2"));
		Assert.True(bird.renderer.enabled);
		Assert.True(host.Find("Kirakira"));
		Assert.True(bird.GetComponent<Animator>().isPlaying);

		// After two more seconds the flight is over; the bird is hidden again and re-placed under
		// the background of its current group.
		host.Run("wait 2");
		Assert.False(bird.renderer.enabled);
		Assert.Equal(stage.GroupList[bird.NowStageID].BackGround, bird.transform.parent);
		// Only a bird in the view on screen flies again, so the sound after four seconds appears
		// exactly when the re-placed bird is active.
		Assert.Equal(bird.gameObject.activeInHierarchy, host.Run("wait 4").Contains("[SE] 鳥"));

		host = new Host();
		PlayerPrefs.SetInt("birdrate", 0);
		host.Start("Stage14");
		// With "birdrate" set to 0, no bird sound occurs in ten seconds.
		Assert.DoesNotContain("[SE] 鳥", host.Run("wait 10"));
	}
}
