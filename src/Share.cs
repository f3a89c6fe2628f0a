/*
 * Drives the screenshot and share overlays that sit over the menu. Awake hides both panels and the
 * input collider, turns the menu close button on, and hides the "ClipBoard" child under the
 * screenshot panel's "Frame". OnScreenShot raises the collider, captures the screen through
 * ScreenShot, puts the loaded shot into the panel's sprite, and shows the panel inside a fade
 * while hiding the banner ad. OnSNS instead opens the share panel, hides the rectangle ad and
 * hides the menu close button. OnClose restores the collider and close button, then closes
 * whichever panel is open and shows again the ads its open path hid.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;

//----------------------------
/// <summary>
/// SNSシェア
/// </summary>
//-----------------------------
public class Share : MonoBehaviour
{

	/// <summary>
	/// Collider object that OnScreenShot and OnSNS switch on and Awake and OnClose switch off.
	/// </summary>
	[SerializeField]
	private GameObject uicoll;          // コリジョン
	[SerializeField]
	private Menu menu;                  // メニュー
	[SerializeField]
	private ScreenShotObj screenshot;   // スクリーンショット
	[SerializeField]
	private ShareObj shareobj;          // シェア

	// スクリーンショットかシェアがアクティブ状態かどうか
	public bool IsActive
	{
		get
		{
			// True while either panel is shown; the setter shows or hides both panels together.
			return screenshot.IsActive || shareobj.IsActive;
		}
		set
		{
			screenshot.IsActive = value;
			shareobj.IsActive = value;
		}
	}

	public bool IsUICollActive
	{
		get
		{
			return uicoll.activeSelf;
		}
		set
		{
			uicoll.SetActive( value );
		}
	}

	/// <summary>
	/// Mirrors the menu's close button: OnSNS turns it off, and Awake and OnClose turn it back on.
	/// </summary>
	public bool IsMenuCloseActive
	{
		get
		{
			return menu.IsCloseButton;
		}
		set
		{
			menu.IsCloseButton = value;
		}
	}

	//---------------------
	/// <summary>
	/// 初期化
	/// </summary>
	//---------------------
	void Awake()
	{
		// 無効化
		if( IsActive ){
			IsActive = false;
		}
		// 無効化
		if( IsUICollActive ){
			IsUICollActive = false;
		}
		// 有効化
		if( !IsMenuCloseActive ){
			IsMenuCloseActive = true;
		}
		// Looks through the screenshot panel's direct children for one named exactly "Frame", then
		// hides each child of it named exactly "ClipBoard"; a renamed object is silently skipped.
		foreach( Transform t in screenshot.GetTransform.Cast<Transform>().OrderBy( t => t.name ) ){
			if( t.name == "Frame" ){
				foreach( Transform radio in t.Cast<Transform>().OrderBy( t2 => t2.name ) ){
					// クリップボード
					if( radio.name == "ClipBoard" ){
						radio.SetActive( false );
					}
				}
			}
		}
	}

	//---------------------------------------
	/// <summary>
	/// スクリーンショット実行
	/// </summary>
	//---------------------------------------
	public void OnScreenShot()
	{
		// Raised before the capture coroutine starts, so it is already up during both the capture
		// and the flash.
		IsUICollActive = true;
		StartCoroutine( IScreenShot() );
	}
	//スクリーンショットを作る
	IEnumerator IScreenShot()
	{
		// Started without a yield, so the capture and the fade below run side by side; the
		// callback loads the shot at screenshot.Size into the panel's sprite.
		StartCoroutine( ScreenShot.ITakeScreenShot( () => {
			
			
			    // The banner is hidden here, and OnClose shows both named banners again when it
			    // closes the screenshot panel.
			    if(AdManager.Instance != null) AdManager.Instance.BannerHide("");
			
			
			
			// The shot is loaded at the size it was taken at, then cropped by screen aspect; with Size
			// 580 on a 1080x1920 screen, width = 580/1920*1080 = 326, so the sprite rect is 326x580.
			Texture2D	t2d = (Texture2D)ScreenShot.LoadScreenShot( screenshot.Size );      // ロード
			int width = (int)( screenshot.Size/(float)Mathf.Max( Screen.width, Screen.height )*Screen.width );
			Sprite		screenobj = Sprite.Create( t2d, new Rect( 0, 0, width, screenshot.Size ), Vector2.zero, 100f );
			// Point filtering samples the texture without blending neighbouring pixels, and
			// MakePixelPerfect then sizes the widget to the sprite rect.
			screenobj.texture.filterMode = FilterMode.Point;
			screenobj.texture.Apply();
			screenshot.GetScreenShot.sprite2D = screenobj;
			screenshot.GetScreenShot.MakePixelPerfect();
			
		}, screenshot.Size ) );
		// IScreenShot waits only for this fade, which uses TakeFlash; the panel is shown and the
		// shutter sound plays from inside the fade's callback.
		yield return StartCoroutine( Singleton<FadeManager>.Instance.TransFade( screenshot.TakeFlash, () => {
			// シャッター音
			AudioController.Play( "撮影" );
			// アクティブに
			screenshot.IsActive = true;
		} ) );
	}

	//------------------------------
	/// <summary>
	/// SNSシェア
	/// </summary>
	//------------------------------
	public void OnSNS()
	{
		// Hidden when the share panel opens; OnClose shows it again 0.1 seconds after that panel
		// is closed.
		if(AdManager.Instance != null) AdManager.Instance.RectangleHide("");
		
		// アクティブに
		IsUICollActive = true;
		shareobj.IsActive = true;
		IsMenuCloseActive = false;
	}

	//---------------------------------
	/// <summary>
	/// シェアウィンドウを閉じる
	/// </summary>
	//---------------------------------
	public void OnClose()
	{
		// SE再生
		AudioController.Play( "閉じる" );

		// These run whatever is open, so closing restores input and the menu close button even
		// when neither panel was shown.
		IsUICollActive = false;
		IsMenuCloseActive = true;
		// アクティブなら無効化
		if( screenshot.IsActive ){
			// 広告表示
			if(AdManager.Instance != null){
				AdManager.Instance.BannerShow("上段バナー");
				AdManager.Instance.BannerShow("下段バナー");
			}
			screenshot.IsActive = false;
		}
		// The rectangle ad comes back through CoroutineCommon after a 0.1 second delay rather than
		// at once.
		if( shareobj.IsActive ){
			shareobj.IsActive = false;
			// 広告表示
			CoroutineCommon.CallWaitForSeconds(0.1f, () => {
				if(AdManager.Instance != null) AdManager.Instance.RectangleShow("");
			});
		}
	}

	//----------------------------------
	/// <summary>
	/// クリップボードにコピー
	/// </summary>
	//----------------------------------
	public void OnClipBoardCopy()
	{
		// Writes a fixed text through ClipBoardHelper; the "ClipBoard" object is hidden in Awake.
		ClipBoardHelper.ClipBoard = "テスト1";
	}

	//--------------------------------
	/// <summary>
	/// スクリーンショットオブジェクト
	/// </summary>
	//--------------------------------
	[System.Serializable]
	public class ScreenShotObj
	{
		[SerializeField]
		private GameObject obj;                 // オブジェクト
		[SerializeField]
		private UI2DSprite screenshot;          // スクリーンショット
		/// <summary>
		/// Pixel height used to take and to load the shot and as the sprite rect height; the width
		/// comes from it and the screen aspect.
		/// </summary>
		[SerializeField]
		private int size = 580;                 // スクリーンショットのサイズ
		/// <summary>
		/// Passed to FadeManager.TransFade as the value for the flash shown when a shot is taken.
		/// </summary>
		[SerializeField]
		private float takeflash = 0.05f;        // スクリーンショットを投影する

		public Transform GetTransform
		{
			get
			{
				return obj.transform;
			}
		}

		public bool IsActive
		{
			get
			{
				return obj.activeSelf;
			}
			set
			{
				 obj.SetActive( value );
			}
		}

		public int Size
		{
			get
			{
				return size;
			}
		}

		public float TakeFlash
		{
			get
			{
				return takeflash;
			}
		}

		public UI2DSprite GetScreenShot
		{
			get
			{
				return screenshot;
			}
		}

	}

	//--------------------------------
	/// <summary>
	/// シェアオブジェクト
	/// </summary>
	//--------------------------------
	[System.Serializable]
	public class ShareObj
	{
		/// <summary>
		/// The share panel object whose active state ShareObj.IsActive reads and sets.
		/// </summary>
		[SerializeField]
		private GameObject shareobj;            // オブジェクト

		public bool IsActive
		{
			get
			{
				return shareobj.activeSelf;
			}
			set
			{
				shareobj.SetActive( value );
			}
		}
	}

}
