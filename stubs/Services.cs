// Stand-ins for the outside services the game calls (the ad manager and its title-screen panels, the
// log-to-server client, the web view and the clipboard): only the members the game's scripts call.
// Nothing is shown or sent; each action logs one line saying what would be ("[Ad] ...", "[Post] ...",
// "[WebView] ...", "[Clipboard] ...").
using System.Collections;
using UnityEngine;

/// <summary>Banners, rectangles, icons and interstitials of the ad networks, by name.</summary>
public class AdManager : Singleton<AdManager>
{
	/// <summary>Set by the game while leaving the app is expected (map or hint panel open, mail app opened).</summary>
	public static bool IsExclusion { get; set; }

	static void Log(string method, string name = "")
	{
		Debug.Log(string.IsNullOrEmpty(name) ? "[Ad] " + method : "[Ad] " + method + " " + name);
	}

	public void BannerShow(string name) { Log("BannerShow", name); }
	public void BannerHide(string name = "") { Log("BannerHide", name); }
	public void RectangleShow(string name) { Log("RectangleShow", name); }
	public void RectangleHide(string name = "") { Log("RectangleHide", name); }
	public void IconShow(string name) { Log("IconShow", name); }
	public void IconHide() { Log("IconHide"); }
	public void MoreAppShow() { Log("MoreAppShow"); }
	public void NendInterstitialShow() { Log("NendInterstitialShow"); }

	public void GoodAdShow() { Log("GoodAdShow"); }
}

/// <summary>The title screen's system back-button banner.</summary>
public class AdEscapeBaner : MonoBehaviour
{
	bool hidden;

	public void VisibilityOff()
	{
		if (hidden) return;
		hidden = true;
		Debug.Log("[Ad] VisibilityOff AdEscapeBaner");
	}
}

/// <summary>The title screen's panel of the publisher's other apps: shown once, until closed.</summary>
public class ActPackage : MonoBehaviour
{
	bool shown;
	bool closed;

	public bool EnableDisplay()
	{
		return !shown && !closed;
	}

	public void Display()
	{
		shown = true;
		gameObject.SetActive(true);
		Debug.Log("[Ad] Display ActPackage");
	}

	public void Close()
	{
		shown = false;
		closed = true;
		gameObject.SetActive(false);
		Debug.Log("[Ad] Close ActPackage");
	}
}

namespace ActTransmission
{
	/// <summary>One record for the log server.</summary>
	public class PostData
	{
		public readonly string key;
		public readonly int value;

		public PostData(string key, int value)
		{
			this.key = key;
			this.value = value;
		}
	}

	public static class DataTransmission
	{
			/// <summary>Posts the record when the coroutine starts: logs "[Post] key=value".</summary>
		public static IEnumerator LogToServer(bool flag, PostData data)
		{
			Debug.Log("[Post] " + data.key + "=" + data.value);
			yield break;
		}
	}
}

/// <summary>The native web view overlay (the TV's page, the ad confirmation's link).</summary>
public static class CommonWebView
{
	public static bool onimage;

	public static void Show()
	{
		Debug.Log("[WebView] show");
	}

	public static void Hide()
	{
		Debug.Log("[WebView] hide");
	}

	public static void OnOpenURL()
	{
		Debug.Log("[WebView] open");
	}
}

public static class ClipBoardHelper
{
	/// <summary>Copies the text to the device's clipboard.</summary>
	public static string ClipBoard
	{
		set { Debug.Log("[Clipboard] " + value); }
	}
}
