/*
 * Plays stage 20 up to its QR answer, and the ending scene through to its last screen, checking
 * which ending is posted and where play goes after it. Stage20 starts the stage with all six
 * friendship prefs set or none and clicks past its opening; PlayEnding replays one fixed run of
 * clicks and waits, so both endings must keep the same pacing. The best ending asks for a review
 * unless the review-accepted pref is already 1.
 */
using Player;
using UnityEngine;
using Xunit;

public class Stage20EndingTests
{
	/// <summary>
	/// Each name is the prefix of the friendship pref (name + "の親密度") that Stage20(true) sets to 1.
	/// </summary>
	static readonly string[] Characters = { "まこと", "伊江梨", "おばさん", "なおくんママ", "清呂", "彩花" };
	/// <summary>The stage 20 objects of the six befriended characters.</summary>
	static readonly string[] Talks = { "Makoto", "Ienashi", "Aunt", "ParentAndChild", "Kiyonaga", "Ayaka" };

	[Fact]
	public void J22_Stage20()
	{
		Host host = Stage20(false);
		// Collects the items at home, the net cafe and the convenience store through the map, each
		// by opening its spot, closing the text and tapping the item.
		string items = host.Script(
			"MenuButton OnPress true\nMapButton OnPress true\nマップ(自宅) OnPress true\nRightArrow OnPress true\nDrawerLeft ButtonUp\nTextCloseButton OnPress true\nMedal OnPress true\n" +
			"TextCloseButton OnPress true\nUpScreenCloseButton OnPress true\n" +
			"MenuButton OnPress true\nMapButton OnPress true\nマップ(ネットカフェ) OnPress true\nRightArrow OnPress true\nStaffRoomTissue ButtonUp\nTextCloseButton OnPress true\nPocketTissue OnPress true\n" +
			"TextCloseButton OnPress true\nUpScreenCloseButton OnPress true\n" +
			"MenuButton OnPress true\nMapButton OnPress true\nマップ(コンビニ) OnPress true\nRightArrow OnPress true\nStoreFreePaper ButtonUp\nTextCloseButton OnPress true\nFreePaper OnPress true\n" +
			"Window OnPress true\nwait 1");
		Assert.Contains("[Label] TextLabel: メダルをタップ", items);
		Assert.Contains("[Label] TextLabel: ポケットティッシュをタップ", items);
		Assert.Contains("[Label] TextLabel: QRコードが3つ揃った", items);
		host.Run("Window OnPress true");
		Assert.True(host.Find("QRInput"));
		// A wrong answer in QRInput plays the wrong-answer sound; the second answer is accepted,
		// posts the stage's clear and loads the ending scene.
		Assert.Contains("[SE] 不正解", host.Script("QRInput set_value 有償の愛\nQROKButton OnPress true"));
		string clear = host.Script("Window OnPress true\nQRInput set_value むしょうのあい\nQROKButton OnPress true\nwait 3");
		Assert.Contains("[Post] clearstage=20", clear);
		Assert.Contains("[Scene] Ending", clear);
		Assert.Contains("[Post] ending=1", clear);
		Assert.Equal(1, PlayerPrefs.GetInt("ステージ20_クリア", 0));
	}

	/// <summary>Stage 20 past its opening (the six friendships saved or none); each command then runs long enough for a line to be typed.</summary>
	static Host Stage20(bool befriended)
	{
		Host host = new Host();
		if (befriended) foreach (string name in Characters) PlayerPrefs.SetInt(name + "の親密度", 1);
		host.Start("Stage20");
		host.Script("wait 1\nWindow OnPress true\nwait 1\nWindow OnPress true");
		// Set after the opening script, so the opening's own waits run under the earlier Settle.
		host.Settle = 2f;
		return host;
	}

	/// <summary>From the ending's start to the tap after the end logo (text clicks at each step of the chain).</summary>
	static string PlayEnding(Host host)
	{
		return host.Script("wait 1\nWindow OnPress true\nwait 2\nWindow OnPress true\nWindow OnPress true\nwait 4\n" +
			"Window OnPress true\nwait 1\nWindow OnPress true\nwait 6\nWindow OnPress true\nwait 2\nWindow OnPress true\n" +
			"wait 2\nWindow OnPress true\nwait 30\nEndingTap OnPress true\nwait 1\nWindow OnPress true\nwait 2");
	}

	[Fact]
	public void J23_Ending()
	{
		Host host = new Host();
		// Starting the ending scene directly with no friendship saved posts ending 1, then gives a
		// friend count of 1, the normal ending and a return to the title.
		Assert.Contains("[Post] ending=1", host.Start("Ending"));
		string normal = PlayEnding(host);
		Assert.Contains("[Label] FriendLabel: ともだち（ 1 ）", normal);
		Assert.Contains("[SE] クリア", normal);
		Assert.Contains("[Label] TextLabel: ノーマルエンド", normal);
		Assert.Contains("[Scene] Title", normal);

		// Each befriended character talked to on stage 20.
		host = Stage20(true);
		PlayerPrefs.SetString("reviewurl", "https://store.example/review");
		// Each talk is a tap on the character and a closed text; every one must print a line
		// containing に話しかける.
		foreach (string talk in Talks)
		{
			Assert.Contains("に話しかける", host.Script(talk + " ButtonUp\nTextCloseButton OnPress true"));
		}
		host.Settle = 1f;
		// With all six talked to, loading the ending posts 2; the count becomes 7, Approval1 is
		// absent and the best ending stays on screen with no scene change until the review is
		// answered.
		Assert.Contains("[Post] ending=2", host.Run("load Ending"));
		string best = PlayEnding(host);
		Assert.Contains("[Label] FriendLabel: ともだち（ 7 ）", best);
		Assert.False(host.Find("Approval1"));
		Assert.Contains("[Label] TextLabel: ベストエンド", best);
		Assert.DoesNotContain("[Scene]", best);
		// Accepting the review posts ending 3, opens the review URL set above, returns to the
		// title and stores 1 under レビューOK.
		string review = host.Script("ReviewOK OnPress true\nwait 1");
		Assert.Contains("[Post] ending=3", review);
		Assert.Contains("[Scene] Title", review);
		Assert.Contains("[URL] https://store.example/review", review);
		Assert.Equal(1, PlayerPrefs.GetInt("レビューOK", 0));

		// The best ending once more after the review was accepted: no request, straight back to the title.
		host = Stage20(true);
		// Set after Stage20 so the stored acceptance is in place before the ending loads.
		PlayerPrefs.SetInt("レビューOK", 1);
		foreach (string talk in Talks) host.Script(talk + " ButtonUp\nTextCloseButton OnPress true");
		host.Settle = 1f;
		host.Run("load Ending");
		best = PlayEnding(host);
		Assert.Contains("[Label] TextLabel: ベストエンド", best);
		Assert.Contains("[Scene] Title", best);
	}
}
