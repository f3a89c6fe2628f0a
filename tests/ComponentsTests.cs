/*
 * Drives the Player's Host through scripted presses, waits and touches to check components that
 * sit beside the stage flow: the clear screen's screenshot and share panels, touch routing to a
 * stage object, the review and ad prompts, share text fetched over HTTP, the typing text box and
 * several small widgets. Each test builds a new Host, starts a scene and then checks the tagged
 * lines the commands print ("[SE]", "[Ad]", "[URL]" and others) and the objects Find returns.
 * Host.Settle is changed inside some tests, so a timing read there holds only from that assignment
 * on.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Player;
using UnityEngine;
using Xunit;

/// <summary>J32, J34-J40: components outside the stage flow, in a stage scene or in the Player's Parts scene.</summary>
public class ComponentsTests
{
	/// <summary>
	/// The stage scene used by J32, J34, J39 and J40.
	/// </summary>
	const string Stage = "Stage06";

	[Fact]
	public void J32_ScreenshotAndShare()
	{
		Host host = new Host();
		host.Start(Stage);
		// EventStart is called directly to reach the clear screen without playing the stage; the
		// script then taps the clear button with a second's wait on each side.
		host.Capture(() => StageClear.Instance.EventStart());
		host.Script("wait 1\nClearButton OnPress true\nwait 1");
		string shot = host.Run("ScreenShotButton OnPress true");
		Assert.Contains("[Ad] BannerHide", shot);
		Assert.Contains("[SE] 撮影", shot);
		Assert.NotNull(host.Find("ShareUICollBG"));
		UI2DSprite image = host.Find("ScreenShotImage").GetComponent<UI2DSprite>();
		// The screenshot image must be 326 by 580, and no clipboard control may appear on this
		// panel.
		Assert.Equal(new[] { 326, 580 }, new[] { image.width, image.height });
		Assert.Null(host.Find("ClipBoard"));
		string close = host.Run("ScreenShotCloseButton OnPress true");
		Assert.Contains("[Ad] BannerShow 下段バナー", close);
		Assert.Null(host.Find("ScreenShot"));

		Assert.Contains("[Ad] RectangleHide", host.Run("ClearShareButton OnPress true"));
		Assert.NotNull(host.Find("SharePanel"));
		// While the share panel is open the menu must not report its close button.
		Assert.False(host.Find("Menu").GetComponent<Menu>().IsCloseButton);
		Assert.Contains("[Clipboard] テスト1", host.Run("ClipBoardCopyButton OnPress true"));
		Assert.Contains("[Ad] RectangleShow", host.Run("ShareCloseButton OnPress true"));
		Assert.Null(host.Find("SharePanel"));

		// In the Parts scene the camera panel is absent until CameraShotButton opens it, and its
		// shot must be 270 by 380.
		host.Start("Parts");
		Assert.Null(host.Find("CameraPanel"));
		host.Run("CameraShotButton OnPress true");
		UI2DSprite camerashot = host.Find("CameraShot").GetComponent<UI2DSprite>();
		Assert.Equal(new[] { 270, 380 }, new[] { camerashot.width, camerashot.height });
		host.Run("CameraCloseButton OnPress true");
		Assert.Null(host.Find("CameraPanel"));
	}

	[Fact]
	public void J34_TouchInput()
	{
		Host host = new Host();
		host.Start(Stage);
		host.Script("Window OnPress true\nWindow OnPress true");
		StringBuilder log = new StringBuilder();
		// The probe is a stage object placed at world (0, 3, -1) and initialised before its down,
		// move, moved and up lists get handlers that append to the log.
		StageObjEvent probe = Kit.StageObj("Probe", host.Find("StageGroup"));
		probe.transform.position = new Vector3(0f, 3f, -1f);
		probe.Init();
		probe.downevent.Add(new EventDelegate(() => log.Append("down ")));
		probe.moveevent.Add(new EventDelegate(() => log.Append("move ")));
		probe.movedevent.Add(new EventDelegate(() => log.Append("moved ")));
		probe.upevent.Add(new EventDelegate(() => log.Append("up ")));
		// World y 3 is screen y 568 + 3 * 113.6.
		host.Script("touch began 320 909\ntouch moved 330 909\ntouch moved 320 100\ntouch ended 320 909");
		// The four touches must produce down, move, moved and up, one each and in that order, even
		// though the second move ends far from the probe.
		Assert.Equal("down move moved up ", log.ToString());
		// TapPoint is kept in world units: the 909-pixel press must map back to y 3 within two
		// decimals.
		Assert.Equal(3f, InputEventTrigger.TapPoint.y, 2);
	}

	[Fact]
	public void J35_Review()
	{
		Host host = new Host();
		host.Start("Parts");
		// Putting the review off opens no URL, closes the panel and stores no review key.
		Assert.DoesNotContain("[URL]", host.Run("LaterReviewButton OnPress true"));
		Assert.Null(host.Find("ReviewPanel"));
		Assert.False(PlayerPrefs.HasKey("レビュー"));

		// The review URL pref is set before the scene starts again; the review button must open
		// exactly that URL and store 1 under the review key.
		PlayerPrefs.SetString("reviewurl", "market://details?id=game");
		host.Start("Parts");
		Assert.Contains("[URL] market://details?id=game", host.Run("ReviewButton OnPress true"));
		Assert.Equal(1, PlayerPrefs.GetInt("レビュー", 0));
		Assert.Null(host.Find("ReviewPanel"));
	}

	[Fact]
	public void J36_AdConfirmation()
	{
		Host host = new Host();
		host.Start("Parts");
		// With Settle at 0.5 the press's own output lacks the web view opening, and the further
		// 0.6-second wait must bring it.
		host.Settle = 0.5f;
		string yes = host.Run("AdYesButton OnPress true");
		Assert.Contains("[SE] タップ", yes);
		Assert.DoesNotContain("[WebView] open", yes);
		Assert.Contains("[WebView] open", host.Run("wait 0.6"));
		// Once the web view has opened, both buttons must print nothing at all.
		Assert.Equal("", host.Run("AdYesButton OnPress true") + host.Run("AdCloseButton OnPress true"));

		// A fresh start checks the close path: close sound, web view hidden and the confirmation
		// object removed.
		host.Start("Parts");
		string close = host.Run("AdCloseButton OnPress true");
		Assert.Contains("[SE] 閉じる", close);
		Assert.Contains("[WebView] hide", close);
		Assert.Null(host.Find("ActAdConfirmation"));
	}

	[Fact]
	public void J37_InfoPanels()
	{
		// Binding port 0 lets the system pick a free loopback port; the listener is stopped at
		// once so HttpListener can take that port.
		TcpListener free = new TcpListener(IPAddress.Loopback, 0);
		free.Start();
		string url = "http://127.0.0.1:" + ((IPEndPoint)free.LocalEndpoint).Port + "/";
		free.Stop();
		using HttpListener server = new HttpListener();
		server.Prefixes.Add(url);
		server.Start();
		// Serves one request on a background task: only a POST to the share path with the form
		// "com=0" gets status 200, and the body is the share text either way.
		Task.Run(() =>
		{
			HttpListenerContext request = server.GetContext();
			string form = new StreamReader(request.Request.InputStream).ReadToEnd();
			bool ok = request.Request.HttpMethod == "POST" && request.Request.Url.PathAndQuery == "/share/str.php?os=android" && form == "com=0";
			request.Response.StatusCode = ok ? 200 : 404;
			request.Response.OutputStream.Write(Encoding.UTF8.GetBytes("シェア文"));
			request.Response.Close();
		});
		Host host = new Host();
		string before = EngineHost.BaseUrl;
		// Only Start runs with the local server's base URL; the old value is put back before any
		// button is pressed.
		EngineHost.BaseUrl = url;
		host.Start("Parts");
		EngineHost.BaseUrl = before;
		Assert.Null(host.Find("InfoClose"));
		Assert.Null(host.Find("SharePanel"));
		// Pressing InfoButton opens the share panel, and ShareText must hold exactly the text the
		// server returned.
		Assert.Contains("[Label] ShareLogo: SHARE", host.Run("InfoButton OnPress true"));
		Assert.NotNull(host.Find("Android"));
		Assert.Equal("シェア文", host.Find("ShareText").GetComponent<UIInput>().value);
		Assert.Contains("[SE] ボタン", host.Run("ShareShotButton OnPress true"));
		Assert.Equal(480, host.Find("ShareShot").GetComponent<UITexture>().width);
		host.Run("InfoButton OnPress true");
		Assert.Null(host.Find("SharePanel"));
	}

	[Fact]
	public void J38_TypingTextBox()
	{
		Host host = new Host();
		host.Start("Parts");
		// Right after the press the label shows "ab"; half a second later the whole "abc" is shown
		// and the typed event printed.
		Assert.Contains("TypeLabel: ab\n", host.Run("TypeButton OnPress true"));
		string typed = host.Run("wait 0.5");
		Assert.Contains("[TextBox] typed", typed);
		Assert.Contains("TypeLabel: abc", typed);
		Assert.NotNull(host.Find("TypeWindow"));

		host.Run("TypeButton OnPress true");
		// Skipping mid-line prints the skipped event instead of typed and leaves the full text on
		// the label.
		string skipped = host.Run("TypeSkipButton OnPress true") + host.Run("wait 2");
		Assert.Contains("[TextBox] skipped", skipped);
		Assert.DoesNotContain("[TextBox] typed", skipped);
		Assert.Equal("abc", host.Find("TypeLabel").GetComponent<UILabel>().text);
		// A skip tapped once the line has ended does not stop the next one.
		host.Run("TypeSkipButton OnPress true");
		Assert.Contains("TypeLabel: ab\n", host.Run("TypeButton OnPress true"));
		Assert.Contains("[TextBox] typed", host.Run("wait 0.5"));

		Assert.Contains("SendLabel: 次へ", host.Run("SendButton OnPress true"));
		Assert.True(host.Find("SendWindow").animation.isPlaying);
	}

	[Fact]
	public void J39_SmallComponents()
	{
		Host host = new Host();
		// StageLocation.Init indexes its groups' location (both groups stand at 場所).
		Assert.Contains("場所=1", host.Start("Parts"));
		// The low and high haze objects must stand at y -5 and 5.
		Assert.Equal(new[] { -5f, 5f }, new[] { host.Find("HazeLow").transform.position.y, host.Find("HazeHigh").transform.position.y });

		// Settle 0 leaves the waits alone to set the time: the star's scale must be 1.03 at 0.04 s
		// after the press and back to 1 by 0.34 s.
		host.Settle = 0f;
		host.Run("Star OnPress true");
		host.Run("wait 0.04");
		Assert.Equal(1.03f, host.Find("Star").transform.localScale.x, 3);
		host.Run("wait 0.3");
		Assert.Equal(1f, host.Find("Star").transform.localScale.x, 3);

		host.Run("SpriteButton OnPress true");
		Assert.Equal("二枚目", host.Find("AnimSprite").GetComponent<UI2DSprite>().sprite2D.name);

		// The hover colour is kept to check that BlackButton turns only the default and the label
		// colour black; GrayAllButton then sets hover and pressed to gray.
		UIButton button = host.Find("ColorButton").GetComponent<UIButton>();
		Color hover = button.hover;
		host.Run("BlackButton OnPress true");
		Assert.Equal(new[] { Color.black, hover, Color.black }, new[] { button.defaultColor, button.hover, host.Find("ColorLabel").GetComponent<UILabel>().color });
		host.Run("GrayAllButton OnPress true");
		Assert.Equal(new[] { Color.gray, Color.gray }, new[] { button.hover, button.pressed });

		// Pressing GroupBButton swaps the groups: GroupA goes and GroupB appears.
		Assert.Null(host.Find("GroupB"));
		host.Run("GroupBButton OnPress true");
		Assert.Null(host.Find("GroupA"));
		Assert.NotNull(host.Find("GroupB"));

		host.Start(Stage);
		HintArrow arrow = host.Find("HintArrow").GetComponent<HintArrow>();
		// After call i the sprite's parent must be HintPoint min(i, 3): calls 1 to 4 expect
		// HintPoint1, 2, 3 and 3.
		for (int i = 1; i <= 4; i++)
		{
			host.Capture(() => arrow.StartCoroutine(arrow.SetPoint()));
			Assert.Equal("HintPoint" + Math.Min(i, 3), host.Find("HintArrowSprite").transform.parent.name);
		}
	}

	[Fact]
	public void J40_PauseAndResume()
	{
		Host host = new Host();
		host.Start(Stage);
		// Pausing must print the ad's show line exactly once, and resuming through
		// EngineHost.Pause(false) must not print it again.
		Assert.Single(host.Run("pause").Split('\n'), line => line.Contains("[Ad] GoodAdShow"));
		Assert.DoesNotContain("[Ad] GoodAdShow", host.Capture(() => EngineHost.Pause(false)));
	}
}
