/*
 * Runs this stage's flow from opening to clear. Init fills the closeness list from PlayerPrefs and
 * finds the item objects, and IFade then starts the opening event. Tap handlers run dialogue and
 * item pickups. The medal, pocket tissue and free paper are each tracked by Session booleans. Each
 * pickup coroutine ends in Check, which, once all three "ゲット" flags are set, starts the Siru
 * sequence that shows the password input. The OK handler then runs either the clear routine or the
 * wrong-answer dialogue. Most coroutines set GetTextWindow.IsUICollid and IsObjCollid around their
 * dialogue, and the values left afterwards stay in force until the next routine changes them.
 */
using UnityEngine;
using System.Linq;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// ステージ20のメインルーチン.
/// </summary>
public class GameManager20 : BaseGameManager
{
	
	#region SerializeField

	/// <summary>
	/// Shown and tweened in IShiruAppearance, then read by both password handlers.
	/// </summary>
	[SerializeField]
	private		UIInput					input		= null;		/** 入力したパスワード */
	
	/// <summary>
	/// IQRCordActive plays these in list order, 0.2 s apart, so three entries take about 0.6 s.
	/// </summary>
	[SerializeField]
	private		List<TweenColor>		qrcords		= null;		/** QRコード */
	
	/// <summary>
	/// Hidden inside the fade callback of IShiruAppearance once all three items are held.
	/// </summary>
	[SerializeField]
	private		GameObject				shiruclose	= null;		/** Siruを消す */
	
	/// <summary>
	/// Hidden in the same callback as shiruclose.
	/// </summary>
	[SerializeField]
	private		GameObject				hintbutton	= null;		/** ヒント用ボタンの取得 */

	#endregion


	#region Serializable

	/// <summary>
	/// Looked up by name in Init and hidden by OnMedal when the medal is taken.
	/// </summary>
	private		GameObject	drawerleft			= null;		/** アイテム 自宅引き出し(左) */
	/// <summary>
	/// Its collider is disabled by OnMedal so the medal cannot be taken twice.
	/// </summary>
	private		GameObject	medal				= null;		/** アイテム メダル */
	/// <summary>
	/// Its collider is enabled in Init and disabled on pickup in OnPocketTissue.
	/// </summary>
	private		GameObject	pocket				= null;		/** アイテム スタッフルーム(ポケットティッシュ) */
	/// <summary>
	/// Its collider is disabled on pickup in OnFreePaper.
	/// </summary>
	private		GameObject	freepaper			= null;		/** アイテム コンビニ(フリーペーパー) */
	
	/// <summary>
	/// Holds one entry per name in Init's tags array, in the same order, so index 0 is "まこと" and
	/// index 5 is "彩花". The talk handlers index it directly. It must be filled before any of them
	/// runs, or the indexing throws ArgumentOutOfRangeException.
	/// </summary>
	private		List<bool>	closeness			= new List<bool>();

	#endregion

	/// <summary>
	/// 初期化処理
	/// </summary>
	protected override IEnumerator Init ()
	{
		// Sets the location, then the active stage within it.
		GetStageGroup.SetLocation( "神社" );										//ロケーション情報
		GetStageGroup.ActiveStage( "境内" );
		
		GetUI.GetToolBar.IsToolBarInActive( ToolBar.Type.Bottom );					//常に表示
		
		
		// The order of this array fixes the closeness indexes that the talk handlers and the
		// Kiyonaga visibility check use, so reordering it changes which character each handler
		// tests.
		string[]	tags	= new string[]{ "まこと", "伊江梨", "おばさん", "なおくんママ", "清呂", "彩花" };
		
		for( int i = 0; i < tags.Length; i++ )
		{
			// Builds the PlayerPrefs key from the name and the suffix; a stored value of exactly 1
			// gives true, and a missing key gives the default 0 and so false.
			string _tag	= PublicMethod.StringBuild( tags[ i ], "の親密度" );			//親密度チェック用の文字列を生成
			
			//親密度状況での会話の可否を切り替え
			closeness.Add( PlayerPrefs.GetInt( _tag, 0 ) == 1 ); //親密度が存在したら真を格納
		}
		
		//清呂
		StageGroup.GetStageObject( "Kiyonaga" ).SetActive( closeness[ 4 ] );
		
		// Found before the medal lookup so OnMedal can hide it.
		drawerleft		= StageGroup.GetStageObject( "DrawerLeft" );		//アイテム 自宅引き出し(左)
		
		medal			= UpScreenGroup.GetUpObject( "Medal" );				//メダル
		pocket			= UpScreenGroup.GetUpObject( "PocketTissue" );		//アイテム スタッフルーム(ポケットティッシュ)
		freepaper		= UpScreenGroup.GetUpObject( "FreePaper" );			//アイテム コンビニ入り口(フリーペーパー)
		
		// OnPocketTissue disables this collider again when the tissue is taken.
		pocket.collider2D.enabled = true;									//ポケットティッシュのコライダー有効化
		
		//親子
		if( PlayerPrefs.GetInt( "なおくんママの親密度", 0 ) == 1 )
		{
			// This key is read straight from PlayerPrefs, not from closeness.
			StageGroup.GetStageObject( "Pamphlet" ).SetActive( false );
		}
		
		yield return null;
	}
	
	/// <summary>
	/// プロローグの実行
	/// </summary>
	protected override IEnumerator IFade()
	{
		// Runs before the base fade, so the menu change happens first.
		GetUI.GetMenu.MapIconActive();                                      //ステージセレクト画面の表示を切り替える.
		yield return StartCoroutine(base.IFade());
		
		// Started without waiting, so IFade finishes while the opening event keeps running.
		StartCoroutine( IEventStrat() );
	}

	/// <summary>
	/// テキストの設定
	/// </summary>
	protected override void SetText(){}

	/// <summary>
	/// イベント開始
	/// </summary>
	/// <returns>The coroutine.</returns>
	private IEnumerator IEventStrat()
	{
		//フラグの初期化
		GetTextWindow.IsUICollid		= true;								//バツ、選択リストのアクティブ性
		// Both flags are true while the opening dialogue plays. They are set again after the
		// dialogue and inside the fade callback, and stay true until the end of the event.
		GetTextWindow.IsObjCollid		= true;								//背景MAP
		
		// The caller waits for this dialogue before the fade starts.
		yield return StartCoroutine( GetStageTextSend("ステージ開始イベント", false, 0.05f) );
		
		//フラグの初期化
		GetTextWindow.IsUICollid		= true;								//バツ、選択リストのアクティブ性
		GetTextWindow.IsObjCollid		= true;								//背景MAP
		
		// Siru is shown inside the fade callback, so it appears while the screen is covered.
		yield return StartCoroutine( GetFade.TransFade( 0.25f, ()=>
		                                               {
			GetUI.GetMenu.ShiruAppearance();
			
			//フラグの初期化
			GetTextWindow.IsUICollid		= true;							//バツ、選択リストのアクティブ性
			GetTextWindow.IsObjCollid		= true;							//背景MAP
		}) );
		
		
		// Plays only after the fade that shows Siru has finished.
		yield return StartCoroutine( GetStageTextSend("Siru起動", false, 0.05f) );
		
		//徐々に暗転
		yield return StartCoroutine( GetFade.TransFade( 0.25f, ()=> 
		                                               {
			// Siru is hidden inside the fade callback, mirroring how it was shown.
			GetUI.GetMenu.ShiruDisappearance();
		}) );
		
		// Undoes the bottom toolbar setting applied in Init, now that the opening is over.
		GetUI.GetToolBar.IsToolBarActive( ToolBar.Type.Bottom );
		
		//フラグの初期化
		GetTextWindow.IsUICollid		= false;							//バツ、選択リストのアクティブ性
		// The opening leaves both flags false, unlike the item routines, which leave IsObjCollid
		// true.
		GetTextWindow.IsObjCollid		= false;							//背景MAP
		
		//バナーの表示
		if(Singleton<AdManager>.Instance != null)
		{
			// Banners are shown only when the AdManager singleton exists; Check later hides them.
			Singleton<AdManager>.Instance.BannerShow("上段バナー");
			Singleton<AdManager>.Instance.BannerShow("下段バナー");
		}
	}

	/// <summary>
	/// ステージクリア時の処理
	/// </summary>
	private IEnumerator IStageClear()
	{
		// The clear flag is saved before the log call and the fade.
		PlayerPrefs.SetInt( "ステージ20_クリア", 1 );
		// 通信待ち行列に登録：ステージ20をクリア.
		var clearstage	= new ActTransmission.PostData( "clearstage", 20 );
		
		// Not awaited, so the fade starts at once while the log coroutine runs.
		StartCoroutine( ActTransmission.DataTransmission.LogToServer( false, clearstage ) );
		
		// Fades out over 3 seconds into the "Ending" scene.
		yield return StartCoroutine( GetFade.Darkly("Ending", 3.0f) );
	}

	/// <summary>
	/// アイテム処理
	/// </summary>
	/// <param name="itembox">オブジェクト情報</param>
	public override void OnItem( ItemBox itembox )
	{
		// The item name itself serves as the Session key, storing the frame state.
		Session.SetBoolean( itembox.ItemName, itembox.IsActiveFrame );			//セッションにアイテム取得情報を格納
	}

	/// <summary>
	/// アップ時の処理
	/// </summary>
	/// <param name="itembox">オブジェクト情報</param>
	public override void ItemUpScreen( ItemBox itembox )
	{
		// Uses Contains, so names only need to include the word; the first matching branch wins,
		// and a name matching none shows nothing.
		if(itembox.ItemName.Contains( "メダル" ))
		{
			StartCoroutine( GetCommonTextSend( "メダルアップ", 0.05f ) );
		}
		else if( itembox.ItemName.Contains( "ポケットティッシュ" ))
		{
			StartCoroutine( GetCommonTextSend( "ポケットティッシュアップ", 0.05f ) );
		}
		else if( itembox.ItemName.Contains( "フリーペーパー" ) )
		{
			StartCoroutine( GetCommonTextSend( "フリーペーパーアップ", 0.05f ) );
		}
	}




	/// <summary>
	/// まことに話しかける
	/// </summary>
	public void OnMakoto()
	{
		AudioController.Play( "タップ" );						//効果音再生
		
		// With closeness[0] set, the stage dialogue plays and a talk flag is recorded; otherwise a
		// common line plays.
		if( closeness[0] )
		{
			// The ContainsKey guard stops repeat talks from adding the same key again.
			if(! Ending.TalkFlags.ContainsKey("まことに話しかける") )
			{
				Ending.TalkFlags.Add( "まことに話しかける", true );
			}

			StartCoroutine( GetStageTextSend("まことに話しかける", true, 0.05f) );
		}
		else
		{
			StartCoroutine( GetCommonTextSend( "まことSt8～", 0.05f ) );	//話しかける
		}
	}

	/// <summary>
	/// 伊江梨に話しかける
	/// </summary>
	public void OnIenashi()
	{
		AudioController.Play( "タップ" );						//効果音再生
		
		if( closeness[1] )
		{
			if(! Ending.TalkFlags.ContainsKey("伊江梨に話しかける") )
			{
				Ending.TalkFlags.Add( "伊江梨に話しかける", true );
			}

			StartCoroutine( GetStageTextSend("伊江梨に話しかける", true, 0.05f) );
		}
		else
		{
			StartCoroutine( GetCommonTextSend( "伊江梨St11～", 0.05f ) );	//話しかける
		}
	}

	/// <summary>
	/// おばさんに話しかける
	/// </summary>
	public void OnAunt()
	{
		AudioController.Play( "タップ" );						//効果音再生
		
		// Same pattern as OnMakoto, using index 2.
		if( closeness[2] )
		{
			if(! Ending.TalkFlags.ContainsKey("おばさんに話しかける") )
			{
				Ending.TalkFlags.Add( "おばさんに話しかける", true );
			}

			StartCoroutine( GetStageTextSend("おばさんに話しかける", true, 0.05f) );
		}
		else
		{
			StartCoroutine( GetCommonTextSend( "おばさんSt13～", 0.05f ) );	//話しかける
		}
	}

	/// <summary>
	/// なおくんママに話しかける
	/// </summary>
	public void OnParentAndChild()
	{
		AudioController.Play( "タップ" );						//効果音再生

		// Index 3 matches "なおくんママ" in Init's tags.
		if( closeness[3] )
		{
			if(! Ending.TalkFlags.ContainsKey("なおくんママに話しかける") )
			{
				Ending.TalkFlags.Add( "なおくんママに話しかける", true );
			}

			StartCoroutine( GetStageTextSend("なおくんママに話しかける", true, 0.05f) );
		}
		else
		{
			StartCoroutine( GetCommonTextSend( "親子St18フラグ回収後", 0.05f ) );	//話しかける
		}
	}

	/// <summary>
	/// 清呂に話しかける
	/// </summary>
	public void OnKiyonaga()
	{
		AudioController.Play( "タップ" );
		
		// No closeness check here. Init shows this character only when closeness[4] is true.
		if(! Ending.TalkFlags.ContainsKey("清呂に話しかける") )
		{
			Ending.TalkFlags.Add( "清呂に話しかける", true );
		}

		StartCoroutine( GetStageTextSend("清呂に話しかける", true, 0.05f) );
	}

	/// <summary>
	/// 彩花に話しかける
	/// </summary>
	public void OnAyaka()
	{
		AudioController.Play( "タップ" );						//効果音再生

		// Index 5 matches "彩花", the last entry in tags.
		if( closeness[5] )
		{
			if(! Ending.TalkFlags.ContainsKey("彩花に話しかける") )
			{
				Ending.TalkFlags.Add( "彩花に話しかける", true );
			}

			StartCoroutine( GetStageTextSend("彩花に話しかける", true, 0.05f) );
		}
		else
		{
			StartCoroutine( GetCommonTextSend( "彩花St20", 0.05f ) );	//話しかける
		}
	}

	/// <summary>
	/// 自宅の左引き出しをタップ(勝手に開く)
	/// </summary>
	public void OnDrawerLeft()
	{
		AudioController.Play( "タップ" );										//効果音再生

		GetUpScreen.OnUpScreenName("DrawerLeft");								//指定オブジェクトの表示
		
		// The coroutine is stored under this key so that OnMedal can stop the same running
		// instance.
		AddTextSend(  "自宅の左の引き出しをタップ",
		            GetStageTextSend( "自宅の左の引き出しをタップ", true, 0.05f ) );  //辞書&実行
		
		// Looks up the stored coroutine by the key just added and starts it.
		StartCoroutine( textsend[ "自宅の左の引き出しをタップ" ] );				//テキスト送り
	}

	/// <summary>
	/// アップ(メダル)
	/// </summary>
	public void OnMedal()
	{
		// Disabling the collider first keeps a second tap from repeating the pickup.
		medal.collider2D.enabled	= false;									//メダルコライダー無効化
		// Set before IGetMedal runs, so Check and the other pickup routines can see it.
		Session.SetBoolean( "メダルゲット", true );								//セッション
		drawerleft.SetActive( false );											//背景非表示

		// Stops the drawer dialogue started by OnDrawerLeft so it does not run alongside the
		// pickup text.
		StopCoroutine( textsend[ "自宅の左の引き出しをタップ" ] );				//テキスト送りを停止
		
		StartCoroutine( IGetMedal() );
	}

	/// <summary>
	/// アイテムをゲットする( medal )
	/// </summary>
	/// <returns>The get hint.</returns>
	IEnumerator IGetMedal()
	{
		GetTextWindow.IsUICollid	= true;											//バツ、選択リストのアクティブ性
		GetTextWindow.IsObjCollid	= true;											//背景MAP
		
		GetItem.OnItemGetTwoString("アイテム(メダル)", "Medal");					//アイテム欄に反映
		
		GetUpScreen.OnUpScreenName("Medal");										//画面中央で拡大表示
		
		// send is true only when the other two items are already held. It is passed negated, so
		// the last item's text plays with false. For example, if the tissue and paper are held,
		// send is true and the call receives false.
		bool send	= Session.GetBoolean("ポケットティッシュゲット", false)
					& Session.GetBoolean("フリーペーパーゲット", false);
		
		yield return StartCoroutine( GetStageTextSend( "メダルをタップ", !send, 0.05f ) );
		
		//フラグの初期化
		GetTextWindow.IsUICollid	= false;										//バツ、選択リストのアクティブ性
		GetTextWindow.IsObjCollid	= true;											//背景MAP
		
		// Runs after the dialogue ends; whichever pickup finishes last moves the stage on.
		Check();
	}

	/// <summary>
	/// アップ(ポケットティッシュ)
	/// </summary>
	public void OnPocketTissue()
	{
		//スタッフルームへ移動する前
		if( ! Session.GetBoolean( "ポケットティッシュアップ", false ) )
		{
			// First tap: shows the tissue up close and starts its stored dialogue. The second tap
			// takes it, and later taps show the normal text.
			AudioController.Play( "タップ" );											//効果音再生
			
			Session.SetBoolean( "ポケットティッシュアップ", true );						//セッション
			
			GetUpScreen.OnUpScreenName("PocketTissue");									//指定オブジェクトの表示
			
			AddTextSend(  "スタッフルームのポケットティッシュをタップ",
			            GetStageTextSend( "スタッフルームのポケットティッシュをタップ", true, 0.05f ) );  //辞書&実行
			
			StartCoroutine( textsend[ "スタッフルームのポケットティッシュをタップ" ] );  //テキスト送り
		}
		else if( ! Session.GetBoolean( "ポケットティッシュゲット", false ) )
		{
			// The pickup tap plays no tap sound, unlike the other two branches.
			pocket.collider2D.enabled	= false;									//ポケットティッシュコライダー無効化
			Session.SetBoolean( "ポケットティッシュゲット", true );						//セッション

			// Stops the dialogue that the first tap stored under this key.
			StopCoroutine( textsend[ "スタッフルームのポケットティッシュをタップ" ] );  //テキスト送りを停止
			
			StartCoroutine( IGetPocketTissue() );
		}
			else
			{
				AudioController.Play( "タップ" );											//効果音再生
				
				GetUpScreen.OnUpScreenName("PocketTissue");									//指定オブジェクトの表示
				
				StartCoroutine( GetCommonTextSend("ポケットティッシュ通常", 0.05f ) );  //テキスト送り -> 通常
			}
	}
	
	/// <summary>
	/// アイテムをゲットする( ポケットティッシュ )
	/// </summary>
	/// <returns>The get pocket tissue.</returns>
	IEnumerator IGetPocketTissue()
	{
		//フラグの初期化
		GetTextWindow.IsUICollid	= true;											//バツ、選択リストのアクティブ性
		GetTextWindow.IsObjCollid	= true;											//背景MAP
		
		GetItem.OnItemGetTwoString("アイテム(ポケットティッシュ)", "PocketTissue");	//アイテム欄に反映
		
		GetUpScreen.OnUpScreenName("PocketTissue");									//画面中央で拡大表示
		
		// Same rule as in IGetMedal, with the medal and paper as the other two items.
		bool send	= Session.GetBoolean("メダルゲット", false)
					& Session.GetBoolean("フリーペーパーゲット", false);
		
		yield return StartCoroutine( GetStageTextSend("ポケットティッシュをタップ", !send, 0.05f) );
		
		//フラグの初期化
		GetTextWindow.IsUICollid	= false;										//バツ、選択リストのアクティブ性
		GetTextWindow.IsObjCollid	= true;											//背景MAP
		
		Check();
	}

	/// <summary>
	/// アップ(フリーペーパー)
	/// </summary>
	public void OnFreePaper()
	{
		// Same three-state tap flow as OnPocketTissue, keyed on the "フリーペーパー" Session flags.
		if( ! Session.GetBoolean( "フリーペーパーアップ", false ) )
		{
			AudioController.Play( "タップ" );									//効果音再生
			
			Session.SetBoolean( "フリーペーパーアップ", true );					//セッション
			
			GetUpScreen.OnUpScreenName("FreePaper");							//指定オブジェクトの表示
			
			AddTextSend(  "コンビニ店内のフリーペーパーをタップ",
			            GetStageTextSend( "コンビニ店内のフリーペーパーをタップ", true, 0.05f ) );  //辞書&実行
			
			StartCoroutine( textsend[ "コンビニ店内のフリーペーパーをタップ" ] );  //テキスト送り
		}
		else if( ! Session.GetBoolean( "フリーペーパーゲット", false ) )
		{
			// Disabled before the pickup coroutine starts, so repeat taps during it do nothing.
			freepaper.collider2D.enabled = false;								//フリーペーパーコライダー無効化
			Session.SetBoolean( "フリーペーパーゲット", true );					//セッション
			
			StopCoroutine( textsend[ "コンビニ店内のフリーペーパーをタップ" ] );  //テキスト送りを停止
			
			StartCoroutine( IGetFreePaper() );
		}
			else
			{
				AudioController.Play( "タップ" );									//効果音再生
				
				GetUpScreen.OnUpScreenName("FreePaper");							//指定オブジェクトの表示
				
				StartCoroutine( GetCommonTextSend("フリーペーパー通常", 0.05f ) );	 //テキスト送り -> 通常
			}
	}
	
	/// <summary>
	/// アイテムをゲットする( フリーペーパー )
	/// </summary>
	/// <returns>The get free paper.</returns>
	IEnumerator IGetFreePaper()
	{
		//フラグの初期化
		GetTextWindow.IsUICollid	= true;											//バツ、選択リストのアクティブ性
		GetTextWindow.IsObjCollid	= true;											//背景MAP
		
		GetItem.OnItemGetTwoString("アイテム(フリーペーパー)", "FreePaper");		//アイテム欄に反映
		
		GetUpScreen.OnUpScreenName("FreePaper");									//画面中央で拡大表示
		
		// Same rule as in IGetMedal, with the medal and tissue as the other two items.
		bool send	= Session.GetBoolean("メダルゲット", false)
					& Session.GetBoolean("ポケットティッシュゲット", false);
		
		yield return StartCoroutine( GetStageTextSend("フリーペーパーをタップ", !send, 0.05f) );
		
		//フラグの初期化
		GetTextWindow.IsUICollid	= false;										//バツ、選択リストのアクティブ性
		GetTextWindow.IsObjCollid	= true;											//背景MAP
		
		Check();
	}

	/// <summary>
	/// 三つのオブジェクトをゲットしたか否か
	/// </summary>
	void Check()
	{
		// All three flags must be set. Earlier calls do nothing, so only the last pickup passes.
		if( Session.GetBoolean("メダルゲット", false)
		   && Session.GetBoolean("ポケットティッシュゲット", false)
		   && Session.GetBoolean("フリーペーパーゲット", false))
		{
			GetUpScreen.UpScreenObjClose();
			// Hides the close button before the Siru sequence takes over the text window.
			GetTextWindow.IsCloseButtonActive	= false;
			
			GetTextWindow.IsUICollid			= true;
			GetTextWindow.IsObjCollid			= true;
			
			//バナーの非表示
			if(Singleton<AdManager>.Instance != null)
			{
				// Passes an empty name, unlike the named calls that showed the banners.
				Singleton<AdManager>.Instance.BannerHide( string.Empty );	
			}
			
			StartCoroutine( IShiruAppearance() );
		}
	}




	/// <summary>
	/// シルに使用するため表示
	/// </summary>
	IEnumerator IShiruAppearance()
	{
		//フラグの初期化
		GetTextWindow.IsUICollid		= true;								//バツ、選択リストのアクティブ性
		GetTextWindow.IsObjCollid		= true;								//背景MAP
		
		// The one-second fade covers the swap: the up screen and text close, Siru appears, and the
		// close and hint objects are hidden.
		yield return StartCoroutine( GetFade.TransFade( 1.0f, ()=>
		                                               {
			GetUpScreen.UpScreenObjClose();									//アップオブジェクトを閉じる処理
			GetTextWindow.OnTextWindowClose();								//セリフを閉じる
			GetUI.GetMenu.ShiruAppearance();
			shiruclose.SetActive( false );
			
			//フラグの初期化
			GetTextWindow.IsUICollid		= false;						//バツ、選択リストのアクティブ性
			GetTextWindow.IsObjCollid		= true;							//背景MAP
			
			hintbutton.SetActive( false );
		}) );
		
		// The fetched list must have at least one line, or indexing the first line throws.
		List<TextData.Data.Content.Line> data	= GetStageText.GetText("QRコードが3つ揃った");	//会話内容取得
		// Attaches IQRCordActive to the first line, so the QR glow is tied to that line.
		data[0].ClickEvent		= IQRCordActive;										//ラインにコールバックを付加
		
		//2D会話（シル）
		yield return StartCoroutine( GetStageTextSend( data, false,	0.05f ) );
		
		// The password input appears only after the Siru dialogue ends.
		input.gameObject.SetActive( true );												//Labelを登場させる
		input.GetComponent<TweenColor>().Play();										//有効化
		
		//フラグの初期化
		GetTextWindow.IsUICollid		= false;										//バツ、選択リストのアクティブ性
		GetTextWindow.IsObjCollid		= true;											//背景MAP
	}
	
	/// <summary>
	/// 輝き演出
	/// </summary>
	IEnumerator IQRCordActive()
	{
		// Each code starts 0.2 s after the previous one, giving a staggered glow.
		for( int i = 0; i < qrcords.Count; i++ )
		{
			qrcords[ i ].Play();
			yield return new WaitForSeconds( 0.2f );
		}
		
		yield return null;
	}
	
	/// <summary>
	/// 入力終了後に改行を削除
	/// </summary>
	public void OnInputQRCordSubmit()
	{
		// Reads the label text, removes newlines and writes the result back. For example,
		// "むしょう\nのあい" becomes "むしょうのあい" and then "無償の愛".
		input.value = input.label.text.Replace("\n", string.Empty);
		
		if( input.value == "むしょうのあい" || input.value == "無償の愛" )
		{
			input.value = "無償の愛";
		}
	}
	
	/// <summary>
	/// 入力枠のOKボタン押下
	/// </summary>
	public void OnInputQRCordOK()
	{
		AudioController.Play( "タップ" );											//効果音再生
		
		// Accepts both spellings, so the answer passes even if the submit handler has not run.
		if( input.value == "むしょうのあい" || input.value == "無償の愛" )
		{
			// ステージクリア時の処理.
			StartCoroutine( IStageClear() );
		}
		else
		{
			// Any other value, including empty, plays the wrong-answer dialogue.
			StartCoroutine( IHuseikai() );											//不正解時の処理
		}
	}
	
	/// <summary>
	/// パスワード不正解
	/// </summary>
	IEnumerator IHuseikai()
	{
		AudioController.Play( "不正解" );											//効果音再生
		
		//フラグの初期化
		GetTextWindow.IsUICollid		= true;										//バツ、選択リストのアクティブ性
		GetTextWindow.IsObjCollid		= true;										//背景MAP
		
		// Flags stay true until this dialogue ends.
		yield return StartCoroutine( GetStageTextSend("不正解", false, 0.05f) );
		
		//フラグの初期化
		GetTextWindow.IsUICollid		= false;									//バツ、選択リストのアクティブ性
		// Leaves the input usable for another try.
		GetTextWindow.IsObjCollid		= true;										//背景MAP
	}
}
