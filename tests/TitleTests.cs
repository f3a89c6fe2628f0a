/*
 * Checks the title and stage-select screens through Host commands and their output log. The title
 * shows an ActPackage ad that blocks buttons until closed; Start then loads Stage01 and Select
 * loads StageSelect. Stage select reads "ステージN_クリア" flags: with stage 2's flag set, Scene02 opens
 * Stage02 while Scene03 stays gray and refuses taps. Its frame can be closed, and the title button
 * returns to Title.
 */
using Player;
using UnityEngine;
using Xunit;

public class TitleTests
{
	[Fact]
	public void J1_Title()
	{
		Host host = new Host();
		string start = host.Start("Title");
		Assert.Contains("[Ad] Display ActPackage", start);
		Assert.Contains("[BGM] タイトル", start);
		Assert.False(host.Find("FadeOverlay"));
		Assert.Contains("[Ad] Close ActPackage", host.Run("ActPackageCloseButton OnPress true"));
		string started = host.Run("StartButton OnPress true");
		Assert.Contains("[Label] NowLoadingLabel: Now Loading...", started);
		Assert.Contains("[Scene] Stage01", started);

		host = new Host();
		host.Start("Title");
		// While the ad is up, the select button sits under it and the tap is refused.
		Assert.Contains("covered by ActPackage", host.Run("SelectButton OnPress true"));
		host.Run("ActPackageCloseButton OnPress true");
		Assert.Contains("[Scene] StageSelect", host.Run("SelectButton OnPress true"));
		Assert.Equal("StageSelect", Application.loadedLevelName);
	}

	[Fact]
	public void J2_StageSelect()
	{
		Host host = new Host();
		// Set before Start so stage select reads it when building the map.
		PlayerPrefs.SetInt("ステージ2_クリア", 1);
		host.Start("StageSelect");
		Assert.False(host.Find("Scene01"));
		host.Run("MapIcon1 OnPress true");
		Assert.Equal(Vector3.one, host.Find("Frame").transform.localScale);
		Assert.Equal(Color.gray, host.Find("Title03").GetComponent<UILabel>().color);
		Assert.Equal(Color.white, host.Find("Title02").GetComponent<UILabel>().color);
		Assert.Contains("does not take taps", host.Run("Scene03 OnScene"));
		Assert.Contains("[Scene] Stage02", host.Run("Scene02 OnScene"));

		host = new Host();
		PlayerPrefs.SetInt("ステージ5_クリア", 1);
		host.Start("StageSelect");
		host.Run("MapIcon2 OnPress true");
		// With stage 5's flag set, the second map icon's frame opens Stage05.
		Assert.Contains("[Scene] Stage05", host.Run("Scene05 OnPress true"));
		host = new Host();
		host.Start("StageSelect");
		host.Run("MapIcon2 OnPress true");
		// Closing the frame removes it entirely.
		host.Run("FrameCloseButton OnPress true");
		Assert.False(host.Find("Frame"));
		host = new Host();
		host.Start("StageSelect");
		Assert.Contains("[Scene] Title", host.Run("TitleButton OnPress true"));
	}
}
