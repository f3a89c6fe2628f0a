using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Player;
using UIInfo;
using UnityEngine;
using Xunit;

/// <summary>J32, J34-J40: components outside the stage flow, in a stage scene or in a scene the test builds.</summary>
public class ComponentsTests
{
	const string Stage = "Stage06";

	/// <summary>A host whose scene holds what build makes.</summary>
	static Host Scene(Action<string> build, string name = "Test")
	{
		Host host = new Host();
		EngineHost.SceneBuilder = build;
		host.Start(name);
		return host;
	}

	[Fact]
	public void J32_ScreenshotAndShare()
	{
		Host host = new Host();
		host.Start(Stage);
		host.Capture(() => StageClear.Instance.EventStart());
		string shot = host.Run("ScreenShotButton OnPress true");
		Assert.Contains("[Ad] BannerHide", shot);
		Assert.Contains("[SE] 撮影", shot);
		Assert.NotNull(host.Find("ShareUICollBG"));
		UI2DSprite image = host.Find("ScreenShotImage").GetComponent<UI2DSprite>();
		Assert.Equal(new[] { 326, 580 }, new[] { image.width, image.height });
		Assert.Null(host.Find("ClipBoard"));
		string close = host.Run("ScreenShotCloseButton OnPress true");
		Assert.Contains("[Ad] BannerShow 下段バナー", close);
		Assert.Null(host.Find("ScreenShot"));

		Assert.Contains("[Ad] RectangleHide", host.Run("ClearShareButton OnPress true"));
		Assert.NotNull(host.Find("SharePanel"));
		Assert.False(host.Find("Menu").GetComponent<Menu>().IsCloseButton);
		Assert.Contains("[Ad] RectangleShow", host.Run("ShareCloseButton OnPress true"));
		Assert.Null(host.Find("SharePanel"));
		Assert.Contains("[Clipboard] テスト1", host.Run("ClipBoardCopyButton OnPress true"));

		host = Scene(name =>
		{
			CameraObj camera = Kit.Add<CameraObj>("CameraObj");
			GameObject panel = Kit.Obj("CameraPanel", camera.gameObject);
			Kit.Set(camera, "obj", panel);
			Kit.Set(camera, "screenshot", Kit.Add<UI2DSprite>("CameraShot", panel));
		});
		Assert.Null(host.Find("CameraPanel"));
		host.Run("CameraObj OnScreenShot");
		UI2DSprite camerashot = host.Find("CameraShot").GetComponent<UI2DSprite>();
		Assert.Equal(new[] { 270, 380 }, new[] { camerashot.width, camerashot.height });
		host.Run("CameraObj OnClose");
		Assert.Null(host.Find("CameraPanel"));
	}

	[Fact]
	public void J34_TouchInput()
	{
		Host host = new Host();
		host.Start(Stage);
		host.Run("TextCloseButton OnPress true");
		StringBuilder log = new StringBuilder();
		StageObjEvent probe = Kit.StageObj("Probe", host.Find("StageGroup"));
		probe.transform.position = new Vector3(0f, 3f, -1f);
		probe.Init();
		probe.downevent.Add(new EventDelegate(() => log.Append("down ")));
		probe.moveevent.Add(new EventDelegate(() => log.Append("move ")));
		probe.movedevent.Add(new EventDelegate(() => log.Append("moved ")));
		probe.upevent.Add(new EventDelegate(() => log.Append("up ")));
		// World y 3 is screen y 568 + 3 * 113.6.
		host.Script("touch began 320 909\ntouch moved 330 909\ntouch moved 320 100\ntouch ended 320 909");
		Assert.Equal("down move moved up ", log.ToString());
		Assert.Equal(3f, InputEventTrigger.TapPoint.y, 2);
	}

	[Fact]
	public void J35_Review()
	{
		Action<string> review = name =>
		{
			PlayerPrefs.SetString("reviewurl", "market://details?id=game");
			Kit.Set(Kit.Add<Review>("Review"), "obj", Kit.Obj("ReviewPanel"));
		};
		Host host = Scene(review);
		Assert.Contains("[URL] market://details?id=game", host.Run("Review OnReview"));
		Assert.Equal(1, PlayerPrefs.GetInt("レビュー"));
		Assert.Null(host.Find("ReviewPanel"));

		host = Scene(review);
		Assert.DoesNotContain("[URL]", host.Run("Review OnLaterReview"));
		Assert.Null(host.Find("ReviewPanel"));
		Assert.False(PlayerPrefs.HasKey("レビュー"));
	}

	[Fact]
	public void J36_AdConfirmation()
	{
		Host host = Scene(name =>
		{
			Kit.Add<UIManager>("UIManager");
			ActAdConfirmation panel = Kit.Add<ActAdConfirmation>("ActAdConfirmation");
			Kit.Set(panel, "bg", Kit.Add<UI2DSprite>("AdBG", panel.gameObject));
		});
		ActAdConfirmation ad = host.Find("ActAdConfirmation").GetComponent<ActAdConfirmation>();
		host.Run("ActAdConfirmation Init");
		Assert.Equal(Screen.height, host.Find("AdBG").GetComponent<UI2DSprite>().height);
		host.Settle = 0.5f;
		string yes = host.Run("ActAdConfirmation OnYes");
		Assert.Contains("[SE] タップ", yes);
		Assert.DoesNotContain("[WebView] open", yes);
		Assert.Contains("[WebView] open", host.Run("wait 0.6"));
		Assert.Equal("", host.Run("ActAdConfirmation OnYes") + host.Run("ActAdConfirmation OnClose"));
		ad.IsActive = false;
		ad.IsActive = true;
		string close = host.Run("ActAdConfirmation OnClose");
		Assert.Contains("[SE] 閉じる", close);
		Assert.Contains("[WebView] hide", close);
		Assert.False(ad.IsActive);
	}

	[Fact]
	public void J37_InfoPanels()
	{
		TcpListener free = new TcpListener(IPAddress.Loopback, 0);
		free.Start();
		string url = "http://127.0.0.1:" + ((IPEndPoint)free.LocalEndpoint).Port + "/";
		free.Stop();
		using HttpListener server = new HttpListener();
		server.Prefixes.Add(url);
		server.Start();
		Task.Run(() =>
		{
			HttpListenerContext request = server.GetContext();
			string form = new StreamReader(request.Request.InputStream).ReadToEnd();
			bool ok = request.Request.HttpMethod == "POST" && request.Request.Url.PathAndQuery == "/share/str.php?os=android" && form == "com=0";
			request.Response.StatusCode = ok ? 200 : 404;
			request.Response.OutputStream.Write(Encoding.UTF8.GetBytes("シェア文"));
			request.Response.Close();
		});
		Host host = Scene(name =>
		{
			EngineHost.BaseUrl = url;
			InfoObject info = Kit.Add<InfoObject>("InfoObject");
			Kit.Set(info, "close", Kit.Obj("InfoClose", info.gameObject));
			Kit.Set(info, "logo_label", Kit.Label("InfoLogo", info.gameObject));
			ShareInfo share = Kit.Add<ShareInfo>("ShareInfo", info.gameObject);
			GameObject panel = Kit.Obj("SharePanel", share.gameObject);
			Kit.Set(share, "obj", panel);
			Kit.Set(share, "logo_label", Kit.Label("ShareLogo", Kit.Clip(Kit.Obj("LogoFrame", panel), "点滅", 1f).gameObject, "SHARE"));
			Kit.Set(share, "screenshot", Kit.Add<UITexture>("ShareShot", panel));
			Kit.Set(share, "android_label", Kit.Add<UIInput>("ShareText", panel));
			Kit.Set(Kit.Get(share, "button"), "android", Kit.Obj("Android", panel, false));
			Kit.Set(info, "infos", new BaseUIInfo[] { share });
		});
		host.Run("InfoObject Init");
		host.Run("wait 5");
		Assert.Null(host.Find("InfoClose"));
		Assert.Null(host.Find("SharePanel"));
		Assert.Equal(true, host.Call("ShareInfo", "OnMenu"));
		Assert.NotNull(host.Find("Android"));
		Assert.Equal("シェア文", host.Find("ShareText").GetComponent<UIInput>().value);

		ShareInfo info = host.Find("ShareInfo").GetComponent<ShareInfo>();
		info.LogoAnimation = false;
		Assert.Null(host.Find("LogoFrame"));
		info.LogoAnimation = true;
		Assert.NotNull(host.Find("LogoFrame"));
		Assert.Contains("[SE] ボタン", host.Run("ShareInfo OnScreenShotShare"));
		Assert.Equal(480, host.Find("ShareShot").GetComponent<UITexture>().width);
		Assert.Equal(false, host.Call("ShareInfo", "OnMenu"));
	}

	[Fact]
	public void J38_TypingTextBox()
	{
		Host host = new Host();
		UIWidget box = Kit.Add<UIWidget>("TextBox");
		GameObject window = Kit.Obj("TypeWindow", box.gameObject, false);
		TextSend send = new TextSend();
		Kit.Set(send, "textwindow", window);
		Kit.Set(send, "text_label", Kit.Label("TypeLabel", window));
		bool done = false;
		box.StartCoroutine(send.SetText("ab$c#", true, () => done = true, 0f, 2f, 0.1f, true));
		Assert.True(send.IsActive);
		host.Run("wait 1");
		Assert.Equal("ab", send.TextLabel);
		Assert.False(done);
		Assert.Contains("TypeLabel: abc", host.Run("wait 0.5"));
		Assert.True(done && send.IsActive);

		send.TextLabel = "";
		box.StartCoroutine(send.SetText("xy$z", true, null, 0f, 0.5f, 0.1f));
		host.Run("wait 0.1");
		send.SetTextButton(() => done = false);
		Assert.Equal("xyz", send.TextLabel);
		Assert.False(done);
		host.Run("wait 2");
		Assert.Equal("xyz", send.TextLabel);
		box.StartCoroutine(send.SetText("pq", false, null, 0f, 0.5f));
		Assert.Contains("TypeLabel: pq", host.Run("wait 0.1"));
		host.Run("wait 0.5");
		Assert.Equal("", send.TextLabel);
		Assert.False(send.IsActive);

		GUITextWindow gui = new GUITextWindow();
		Animation anima = (Animation)Kit.Clip(Kit.Obj("GUIWindow"), "送り", 1f);
		Kit.Set(gui, "anima", anima);
		Kit.Set(gui, "send_label", Kit.Label("SendLabel", anima.gameObject));
		gui.SendLabel = "";
		Assert.False(anima.isPlaying);
		gui.SendLabel = "next";
		Assert.True(anima.isPlaying);
	}

	[Fact]
	public void J39_SmallComponents()
	{
		Host host = Scene(name =>
		{
			Scenes.Build(name);
			GameObject bg = Kit.Obj("Sky");
			bg.tag = "BackGround";
			bg.AddComponent<SpriteRenderer>().sprite = Kit.Sprite2D("空", 100, 800);
			Kit.Set(Kit.Add<Haze>("Haze"), "haze", new[] { Kit.Obj("HazeLow").transform, Kit.Obj("HazeHigh").transform });
			Kit.Add<ButtonTweenScale>("Star");
			Kit.Add<UI2DSprite>("Anim").gameObject.AddComponent<UI2dAnimation>();
			NGUIButtons buttons = Kit.Add<NGUIButtons>("Buttons");
			Kit.Set(buttons, "button", Kit.Add<UIButton>("Button", buttons.gameObject));
			Kit.Set(buttons, "label", Kit.Label("ButtonLabel", buttons.gameObject));
			StageLocation location = Kit.Add<StageLocation>("StageLocation");
			foreach (string tag in new[] { "B", "A" }) Kit.Set(Kit.Add<StageEventGroup>(tag, location.gameObject), "_tag", tag);
			Kit.StageObj("Cup", Kit.Obj("Background", Kit.Child(location.gameObject, "B")));
		}, Stage);
		Assert.Equal(-4f, host.Find("HazeLow").transform.position.y, 3);
		Assert.Equal(4f, host.Find("HazeHigh").transform.position.y, 3);

		host.Settle = 0f;
		host.Run("Star StarUp");
		host.Run("wait 0.04");
		Assert.Equal(1.03f, host.Find("Star").transform.localScale.x, 3);
		host.Run("wait 0.3");
		Assert.Equal(1f, host.Find("Star").transform.localScale.x, 3);

		UnityEngine.Sprite sprite = Kit.Sprite2D("二枚目");
		host.Find("Anim").GetComponent<UI2dAnimation>().SetSprite(sprite);
		Assert.Same(sprite, host.Find("Anim").GetComponent<UI2DSprite>().sprite2D);

		UIButton button = host.Find("Button").GetComponent<UIButton>();
		Color hover = button.hover;
		host.Find("Buttons").GetComponent<NGUIButtons>().SetColor(Color.black);
		Assert.Equal(new[] { Color.black, hover, Color.black }, new[] { button.defaultColor, button.hover, host.Find("ButtonLabel").GetComponent<UILabel>().color });
		host.Find("Buttons").GetComponent<NGUIButtons>().SetColor(Color.gray, NGUIButtons.ColorMode.All);
		Assert.Equal(new[] { Color.gray, Color.gray }, new[] { button.hover, button.pressed });

		for (int i = 1; i <= 4; i++)
		{
			host.Run("HintArrow SetPoint");
			Assert.Equal("HintPoint" + Math.Min(i, 3), host.Find("HintArrowSprite").transform.parent.name);
		}

		StageLocation stages = host.Find("StageLocation").GetComponent<StageLocation>();
		stages.Init();
		Assert.Equal(new[] { "A", "B" }, new[] { stages.StageTag(0), stages.StageTag(1) });
		Assert.Equal("バグです", stages.StageTag(2));
		Assert.NotNull(stages.GetStageObject("Cup"));
		stages.FirstEventGroupActive(1);
		Assert.Null(host.Find("A"));
		stages.EventGroupActive(0);
		Assert.Null(host.Find("B"));
		Assert.NotNull(host.Find("A"));
	}

	[Fact]
	public void J40_PauseAndResume()
	{
		Host host = new Host();
		host.Start(Stage);
		host.Run("ClearReportButton OnPress true");
		Assert.Contains("[Ad] GoodAdShow skipped", host.Run("pause"));
		string resumed = host.Run("pause");
		Assert.Single(resumed.Split('\n'), line => line.Contains("[Ad] GoodAdShow"));
		Assert.DoesNotContain("skipped", resumed);
	}
}
