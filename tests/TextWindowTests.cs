/*
 * Starts Stage01, closes its opening text, then drives TextWindow.TextSend directly with two lines
 * at 0.05. It checks partial typing, a click that completes the line, a second click that runs the
 * first line's ClickEvent and advances, plate sprites and colours, closing, and the placeholder
 * shown for null input.
 */
using System.Collections;
using System.Collections.Generic;
using Player;
using UnityEngine;
using Xunit;
using Line = TextData.Data.Content.Line;

public class TextWindowTests
{
	/// <summary>J25: the stage text window types a line, a click completes it and the next advances, plates, close, missing text.</summary>
	[Fact]
	public void J25_TextWindow()
	{
		Host host = new Host();
		host.Start("Stage01");
		host.Settle = 0.1f;
		host.Run("TextCloseButton OnPress true");
		TextWindow window = host.Find("TextWindow").GetComponent<TextWindow>();
		bool clicked = false;
		// Stands in for a line's ClickEvent and records that it ran.
		IEnumerator Clicked() { clicked = true; yield break; }
		List<Line> lines = new List<Line> { new Line("チロ", "無", "左", "ABCDEFGHIJ"), new Line("Shiru", "有", "右", "XYZ") };
		lines[0].ClickEvent = Clicked;
		window.StartCoroutine(window.TextSend(lines, 0.05f));

		string typing = host.Run("wait 0.1");
		Assert.Contains("[Label] LeftName: チロ", typing);
		// After 0.1 s the ten-character line is only partly typed, between one and nine
		// characters.
		Assert.InRange(window.TextLabel.Length, 1, 9);
		Assert.Contains("[Label] TextLabel: ABCDEFGHIJ", host.Run("Window OnPress true"));
		Assert.NotNull(host.Find("Next"));
		// Completing the line does not run its ClickEvent; only the next click, which advances,
		// does.
		Assert.False(clicked);

		string next = host.Run("Window OnPress true") + host.Run("wait 1");
		Assert.True(clicked);
		Assert.Contains("[SE] 通知", next);
		Assert.Contains("[Label] TextLabel: XYZ", next);
		// "有" makes the speaker an icon plate named "顔(Shiru)", lit white while the left plate is
		// gray.
		Assert.Equal("顔(Shiru)", host.Find("RightIconPlate").GetComponent<UISprite>().spriteName);
		Assert.Equal(Color.white, host.Find("RightIconPlate").GetComponent<UISprite>().color);
		Assert.Equal(Color.gray, host.Find("LeftNamePlate").GetComponent<UISprite>().color);
		Assert.NotNull(host.Find("TextCloseButton"));

		Assert.Contains("[SE] 閉じる", host.Run("TextCloseButton OnPress true"));
		Assert.Null(host.Find("Window"));
		Assert.Equal("", window.TextLabel);

		// With null lines, the window shows a placeholder message instead.
		window.StartCoroutine(window.TextSend(null, 0.05f));
		Assert.Contains("[Label] TextLabel: テキストデータがありません", host.Run("wait 0.1"));
	}
}
