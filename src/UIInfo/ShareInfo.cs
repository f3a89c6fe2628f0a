/*
 * Fills the share panel. Init clears the share text and starts downloading it; when the download
 * succeeds, the Android button appears and the text goes into the input field. OnShare shows the
 * saved screenshot at size 480 in the panel's texture. OnScreenShotShare takes a new shot at that
 * size first and shows it from the capture callback. Both paths play a button sound and size the
 * texture widget to the image.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace UIInfo
{
	/// <summary>
	/// シェア用テキスト
	/// </summary>
	public class ShareInfo : BaseUIInfo
	{

		[SerializeField]
		private GameObject colliderbg;		// コライダー
		[SerializeField]
		private UITexture screenshot;		// スクリーンショットを表示するオブジェクト
		[SerializeField]
		private ShareButton button;			// OSでどちらかを表示するためのボタン
		[SerializeField]
		private UIInput android_label;      // シェアするテキスト

		// サーバーから取ってきたもの
		public string ShareText
		{
			get;
			private set;
		}

		//-----------------------------
		/// <summary>
		/// 初期化
		/// </summary>
		//-------------------------------
		public override void Init()
		{
			// 初期化
			ShareText = string.Empty;
			// Started by its method name as a string, so StopCoroutine with the same name can stop
			// it.
			StartCoroutine( "ShareTextDL" );
		}

		//-------------------------------
		/// <summary>
		/// シェアするテキストをセットする
		/// </summary>
		//-------------------------------
		public void SetShareText()
		{
			android_label.value = ShareText;
		}

		//----------------------------------
		/// <summary>
		/// シェアするテキストをダウンロードする
		/// </summary>
		//----------------------------------
		private IEnumerator ShareTextDL()
		{
			WWWForm form = new WWWForm();
			form.AddField( "com", 0 );

			string texturl = PublicMethod.StringBuild(
				 "share/str.php",
				 "?os=android"
			);

			// Posts the form to a relative path carrying an os=android query, and the WWW is
			// disposed when the using block ends.
			using( WWW www = new WWW( texturl, form ) ){
				yield return www;
				try{
					// On an error or an exception the coroutine ends early, so ShareText stays
					// empty and the Android button is left as it was.
					if( www.isDone && string.IsNullOrEmpty( www.error ) ){
						ShareText = www.text;
					}
					else{
						Debug.Log( www.error );
						yield break;
					}
				}
				catch( System.Exception e ){
					Debug.LogError( e.Message );
					yield break;
				}
			}
			// Only the Android button is switched on; the ios object is never touched here.
			button.android.SetActive( true );
			SetShareText();
		}

		//-------------------------------
		/// <summary>
		/// ボタン押下
		/// </summary>
		//-------------------------------
		public void OnShare()
		{
			// 保存されているスクリーンショットを取る
			Texture t2d = null;
			// The same size of 480 that OnScreenShotShare captures at.
			t2d = ScreenShot.LoadScreenShot( 480 );
			ShareOpne( t2d );
		}

		//------------------------------
		/// <summary>
		/// スクリーンショットからシェアウィンドウを開く
		/// </summary>
		//------------------------------
		public void OnScreenShotShare()
		{
			// 今現在のスクリーンショットを取る
			Texture _screenshot = null;
			StartCoroutine( ScreenShot.ITakeScreenShot( () => {
				// Runs inside the capture callback, so the panel shows the new shot only after the
				// capture has finished.
				_screenshot = ScreenShot.LoadScreenShot( 480 );
				ShareOpne( _screenshot );
			}, 480 ) );
		}

		//-------------------------------
		/// <summary>
		/// 指定されたテキストを開く
		/// </summary>
		//-------------------------------
		private void ShareOpne( Texture t2d )
		{
			AudioController.Play( "ボタン" );
			screenshot.mainTexture = t2d;       // 画像を投影
			screenshot.MakePixelPerfect();      // そのサイズに合わせる
		}

		//------------------------------
		/// <summary>
		/// OSを判別する
		/// </summary>
		//------------------------------
		[System.Serializable]
		public class ShareButton
		{
			public GameObject android;      // Android
			public GameObject ios;          // iOS
		}

	}

}
