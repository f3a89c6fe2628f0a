/*
 * Shows dialogue in the text window one character at a time and waits for a tap between lines.
 * TextSend, HintSend and EDTextSend are coroutines over the same kind of line list. Each one types
 * a line with a delay per character, jumps to the full line when OnNextText sets IsClick, waits
 * for another click, then waits for the line's ClickEvent coroutine before starting the next line.
 * They share the isclose and IsClick flags, so OnTextWindowClose can stop TextSend or HintSend
 * partway through, while EDTextSend never checks isclose. TextSend also lights the speaking side's
 * name plate, plays sounds for some speakers, raises the collider backgrounds, and hides and later
 * restores the bottom toolbar.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TextWindow : Singleton<TextWindow>
{

	[SerializeField]
	private GameObject textwindow;          // テキストウィンドウ
	/// <summary>
	/// Indexed by TextPlate.PointType cast to int, so entry 0 is the left plate and entry 1 the
	/// right; PlateDisable needs at least two entries.
	/// </summary>
	[SerializeField]
	private TextPlate[] textplate;          // テキストプレート
	[SerializeField]
	private UILabel textlabel;              // テキスト
	[SerializeField]
	private GameObject closebtn;            // テキストウィンドウを閉じる
	[SerializeField]
	private GameObject obj_collbg;          // テキストウィンドウ以外のオブジェクトを触らないようにする
	[SerializeField]
	private GameObject ui_collbg;           // テキストウィンドウ以外のUIを触らないようにする
	[SerializeField]
	private GameObject next;                // 次を読みますボタン

	/// <summary>
	/// Set by OnTextWindowClose and polled by TextSend and HintSend on every character and every
	/// frame of the click wait; both reset it to false when they start.
	/// </summary>
	private bool isclose;           // テキストウィンドウを閉じる
	private bool istextsend;        // テキストを送ったかどうか
	private bool ishint;            // ヒント送信

	// このプロジェクトで使用しているUIはすべてここを通ってロードしているので
	// ロードが完了しているかどうか取ってくるのに使う
	public static bool IsLoad
	{
		get;
		private set;
	}

	public bool IsActive
	{
		get
		{
			return textwindow.activeSelf;
		}
		set
		{
			// 有効無効
			bool act = value;
			// Hiding the window also hides both plates, the close button and the object collider;
			// showing it changes nothing else.
			textwindow.SetActive( act );
			if( !(act) ){
				PlateDisable();
				IsCloseButtonActive = false;
				IsObjCollid = false;
			}
		}
	}

	// オブジェクトタッチ
	public bool IsObjCollid
	{
		get
		{
			// obj_collbg may be left unassigned: a null reference reads as false and writes are
			// ignored, which ui_collbg does not allow.
			bool ret = false;
			if( obj_collbg != null ){
				ret = obj_collbg.activeSelf;
			}
			return ret;
		}
		set
		{
			if( obj_collbg != null ){
				obj_collbg.SetActive( value );
			}
		}
	}

	// コリジョン
	public bool IsUICollid
	{
		get
		{
			return ui_collbg.activeSelf;
		}
		set
		{
			ui_collbg.SetActive( value );
		}
	}

	// テキストウィンドウがクリックされたかどうか
	public bool IsClick
	{
		// Set by OnNextText; the send coroutines use it first to skip the typing and then to end
		// the wait after a line, clearing it after each use.
		get;
		set;
	}

	// ボタンが有効かどうか
	public bool IsCloseButtonActive
	{
		get
		{
			return closebtn.activeSelf;
		}
		set
		{
			closebtn.SetActive( value );
		}
	}

	// テキストラベル
	public string TextLabel
	{
		get
		{
			return textlabel.text;
		}
		set
		{
			textlabel.text = value;
		}
	}

	// テキストウィンドウ
	public GameObject Frame
	{
		get
		{
			return textwindow;
		}
	}

	// テキストウィンドウを閉じるボタン
	public GameObject CloseButton
	{
		get
		{
			return closebtn;
		}
	}

	//------------------------------
	/// <summary>
	/// 初期化
	/// </summary>
	//------------------------------
	void Awake()
	{
		// 初期化
		for( int i=0 ; i<textplate.Length ; i++ ){
			textplate[i].Init();
		}
	}

	void Start()
	{
	}

	

	//-----------------------------------
	/// <summary>
	/// テキストを送る
	/// </summary>
	//-----------------------------------
	public IEnumerator TextSend( List<TextData.Data.Content.Line> textlist, float sendtime = 0.05f, bool iswindow = true, bool isobjcoll = false, bool isNextSkip = false )
	{
		if( isNextSkip ){ iswindow = false; }	// 次の処理へ続く: iswindow = false と同じく最後の行もクリックを待ち、ウィンドウを閉じる
		// 無効化されていたら有効化
		if( !(IsActive) ){
			IsActive = true;
			// 下ツールバーを非表示にする
			Singleton<UIManager>.Instance.GetToolBar.IsToolBarInActive( ToolBar.Type.Bottom );
		}

		// 閉じるボタンが有効かどうか
		if( IsCloseButtonActive ){
			IsCloseButtonActive = false;
		}

		// 閉じていいか判定する
		isclose = false;

		// テキストデータがない
		if( textlist == null ){
			// With a null list the window stays open with an error text, and the coroutine ends
			// before it touches the colliders or plates.
			TextLabel = PublicMethod.StringBuild( "テキストデータがありません " );
			yield break;
		}
		
		// The window collider is turned off after the last line of a send, so each send turns it
		// back on first.
		if( !(textwindow.collider2D.enabled) ){
			textwindow.collider2D.enabled = true;
		}

		// The UI collider goes up only when the window is meant to stay open afterwards; the
		// object collider goes up in every case.
		if( iswindow ){
			IsUICollid = true;
		}
		IsObjCollid = true;

		// 初期化
		TextLabel = string.Empty;

		// テキストリストの数分送る
		for( int i=0 ; i<textlist.Count ; i++ ){

			// ネームプラメータ
			TextData.Data.Content.Line linedata = textlist[i];

			// ネームプレート
			string platename = linedata.platename;
			// Three speaker names each pick a sound effect; any other name, or none, plays
			// nothing.
			switch( platename ){
				case "チロ":
					AudioController.Play( "犬" );
					break;

				case "チレット":
					AudioController.Play( "猫" );
					break;

				case "Shiru":
					AudioController.Play( "通知" );
					break;
			}

			// テキスト
			string linetext = linedata.text;

			// プレートを左右どちらに置くか
			int point = (linedata.pointtype == TextPlate.PointType.Left) ? (int)TextPlate.PointType.Left : (int)TextPlate.PointType.Right;
			// The speaking side is drawn normally and the other side greyed. For example,
			// pointtype Right gives point 1, so plate 1 turns white and plate 0 turns grey, and
			// only plates that are shown change colour.
			textplate[point].PlateColor( false );
			textplate[(point==(int)TextPlate.PointType.Left) ? (int)TextPlate.PointType.Right : (int)TextPlate.PointType.Left].PlateColor( true );
			// ネームプレートを表示
			if( !(string.IsNullOrEmpty( platename )) ){
				// Only the speaking side's plate changes, so the other side keeps its last speaker
				// in grey; an empty name hides the plates on both sides.
				textplate[point].PlateChange( linedata.platetype, platename );
			}
			else{
				PlateDisable();
			}

			// このループの間に中断させられたら終了する
			if( isclose ){
				// テキスト初期化
				TextLabel = string.Empty;
				// A close that happened between lines ends the loop here, and control still goes
				// on to the closing steps after the loop.
				if( IsObjCollid ){
					IsObjCollid = false;
				}
				break;
			}
			// 1文字づつ表示していく
			for( int k=0 ; k<linetext.Length ; k++ ){
				// 文字を足す
				TextLabel += linetext[k].ToString();

				// このループの間に中断させられたら終了する
				if( isclose ){
					// テキスト初期化
					TextLabel = string.Empty;
					if( IsObjCollid ){
						IsObjCollid = false;
					}
					// This break leaves only the typing loop; the wait below then sees isclose,
					// and the line's ClickEvent still runs before the next line's check ends the
					// send.
					break;
				}
				// クリックされたら一気に全文表示する
				if( IsClick ){
					// A click during typing shows the whole line at once; that click is cleared
					// right after, so it does not also end the wait below.
					TextLabel = linetext;
					break;
				}
				yield return new WaitForSeconds( sendtime );
			}
			IsClick = false;

			// ボタン有効化
			if( i < textlist.Count - 1 ){
				// The next-line indicator appears on every line but the last. On the last line
				// with iswindow, IsClick is set so there is no wait. Without iswindow, the last
				// line waits for a tap like the others, with no indicator shown.
				next.SetActive( true );
			}
			// ウィンドウ表示だったらネーム終了を宣言する
			else if( iswindow ){
				IsClick = true;
			}
			// クリックされるまで待つ
			while( !(IsClick) ){

				// このループの間に中断させられたら終了する
				if( isclose ){
					// テキスト初期化
					TextLabel = string.Empty;
					if( IsObjCollid ){
						IsObjCollid = false;
					}
					break;
				}

				yield return null;
			}

			// 許容範囲に収まればボタン無効化
			next.SetActive( false );

			// テキストウィンドウ初期化
			if( i < textlist.Count - 1 ){
				TextLabel = string.Empty;
			}
			else{
				// After the last line the window collider stays off until the next send or
				// OnTextWindowClose turns it back on.
				textwindow.collider2D.enabled = false;
			}

			// クリック判定を初期化
			IsClick = false;

			// クリックしたらコルーチンを実行する（これをすると時間を停止できる）
			if( linedata.ClickEvent != null ){
				// Runs after the click and before the next line, and the send waits for this
				// coroutine to finish.
				yield return StartCoroutine( linedata.ClickEvent.Invoke() );
			}
		}
		// 任意のテキスト処理を終えてから次へ進む
		yield return null;

		// メニューが動いているかどうか
		bool ismenu = false;
		// Menu and upper-screen state are read one frame after the last line, and the close-button
		// choice below depends on them.
		ismenu = Singleton<UIManager>.Instance.GetMenu.IsMenu;

		// 上画面が有効かどうか
		bool isupscreen = false;
		isupscreen = Singleton<UpScreenGroup>.Instance.IsUpScreen;

		// 終了
		yield return null;
		if( iswindow ){
			IsUICollid = false;

			// 下画面がボタンが有効なら動かすまで待つ
			if( !(ismenu) || isupscreen ){
				// The close button appears only when the menu is not running or the upper screen
				// is active; otherwise the window stays up without one.
				IsCloseButtonActive = true;
			}
		}

		// The object collider is left the way the caller asked through isobjcoll.
		IsObjCollid = isobjcoll;

		// ウィンドウがなかったらもう一度下画面を表示させる
		if( !(iswindow) ){
			// Without a window, everything this send raised is taken down again and the bottom
			// toolbar comes back.
			IsActive = false;
			Singleton<UIManager>.Instance.GetToolBar.IsToolBarActive( ToolBar.Type.Bottom );

			IsUICollid = false;
			TextLabel = string.Empty;
			IsClick = false;
			IsObjCollid = false;
		}
	}

	//------------------------------
	/// <summary>
	/// 名前プレートを非表示にする
	/// </summary>
	//------------------------------
	public void PlateDisable()
	{
		// Hides whichever plate is showing on each of the two sides.
		textplate[0].PlateActive( false );
		textplate[1].PlateActive( false );
	}

	//----------------------------
	/// <summary>
	/// テキストウィンドウをクリックしたら次のテキストを表示する
	/// </summary>
	//----------------------------
	public void OnNextText()
	{
		AudioController.Play( "送り" );
		IsClick = true;
	}

	//------------------------------
	/// <summary>
	/// テキストウィンドウを閉じる
	/// </summary>
	//------------------------------
	public void OnTextWindowClose()
	{
		// SE再生
		AudioController.Play( "閉じる" );

		// テキストウィンドウの当たり判定を有効に戻す
		textwindow.collider2D.enabled = true;

		// A running TextSend or HintSend sees this flag at its next check; hiding the window also
		// hides the plates and the close button.
		isclose = true;
		IsActive = false;
		IsClick = false;
		IsObjCollid = false;
		TextLabel = string.Empty;

		// 下ツールバーを表示する
		Singleton<UIManager>.Instance.GetToolBar.IsToolBarActive( ToolBar.Type.Bottom );
	}

	//-------------------------------
	/// <summary>
	/// ウィンドウはもう一度表示するオブジェクトテキストの判定
	/// </summary>
	//-------------------------------
	public void OnTextWindowObjClose()
	{
		// オブジェクトテキストの判定だけ非表示
		IsActive = false;
		// Unlike OnTextWindowClose, this leaves isclose, the window collider and the toolbar
		// alone, so a running send keeps going.
		IsClick = false;
		TextLabel = string.Empty;
	}

//--------------------------------------------
//------------------ヒント------------------
//--------------------------------------------

	//------------------------------------
	/// <summary>
	/// ヒント信号を送る
	/// </summary>
	//------------------------------------
	public IEnumerator HintSend( List<TextData.Data.Content.Line> textlist, float sendtime, System.Action lineend )
	{
		// 無効化されていたら有効化
		if( !(IsActive) ){
			IsActive = true;
		}

		// テキストデータがない
		if( textlist == null ){
			TextLabel = PublicMethod.StringBuild( "テキストデータがありません " );
			yield break;
		}

		if( !(textwindow.collider2D.enabled) ){
			textwindow.collider2D.enabled = true;
		}
		
		isclose = false;
		// Hints raise only the object collider; they use no UI collider and no name plates.
		IsObjCollid = true;
		// 初期化
		TextLabel = string.Empty;

		// テキストリストの数分送る
		for( int i=0 ; i<textlist.Count ; i++ ){
			
			
			
			// ネームプラメータ
			TextData.Data.Content.Line linedata = textlist[i];

			// テキスト
			string linetext = linedata.text;

			// 1文字づつ表示していく
			for( int k=0 ; k<linetext.Length ; k++ ){
				// 文字を足す
				TextLabel += linetext[k].ToString();

				if( isclose ){
					// テキスト初期化
					TextLabel = string.Empty;
					// Closing ends HintSend at once, with no ClickEvent and no closing steps.
					yield break;
				}

				// クリックされたら一気に全文表示する
				if( IsClick ){
					TextLabel = linetext;
					break;
				}
				
				yield return new WaitForSeconds( sendtime );
			}
			IsClick = false;

			// ネームプレートではなかったらクリック送りを表示する
			if( linedata.platename != "2" ){
				// A platename of exactly "2" hides the next-line indicator for that line; any
				// other value shows it.
				next.SetActive( true );
			}

			// 一行終了したらコルーチン実行
			if( lineend != null ){
				// lineend is called once per line, after the full line is shown and before the
				// wait for a click.
				lineend();
			}

			// クリックされるまで待つ
			while( !(IsClick) ){

				if( isclose ){
					// テキスト初期化
					TextLabel = string.Empty;
					yield break;
				}

				yield return null;
			}

			// 許容範囲に収まればボタン無効化
			next.SetActive( false );

			// テキストウィンドウ初期化
			if( i < textlist.Count - 1 ){
				TextLabel = string.Empty;
			}
			else{
				textwindow.collider2D.enabled = false;
			}

			// クリック判定を初期化
			IsClick = false;


			// クリックしたらコルーチンを実行する（これをすると時間を停止できる）
			if( linedata.ClickEvent != null ){
				yield return StartCoroutine( linedata.ClickEvent.Invoke() );
			}
		}
		yield return null;
	}

	//------------------------------------
	/// <summary>
	/// エンディング用
	/// </summary>
	//------------------------------------
	public IEnumerator EDTextSend( List<TextData.Data.Content.Line> textlist, float sendtime, System.Func<IEnumerator> lineend )
	{
		// 無効化されていたら有効化
		if( !(IsActive) ){
			IsActive = true;
		}

		// テキストデータがない
		if( textlist == null ){
			TextLabel = PublicMethod.StringBuild( "テキストデータがありません " );
			yield break;
		}

		// 初期化
		TextLabel = string.Empty;

		// テキストリストの数分送る
		for( int i=0 ; i<textlist.Count ; i++ ){

			// Turned back on for every line, because the last line of a previous send leaves it
			// off.
			if( !(textwindow.collider2D.enabled) ){
				textwindow.collider2D.enabled = true;
			}


			// ネームプラメータ
			TextData.Data.Content.Line linedata = textlist[i];

			// テキスト
			string linetext = linedata.text;

			// ネームプレート
			string platename = linedata.platename;

			// プレートを左右どちらに置くか
			int point = (linedata.pointtype == TextPlate.PointType.Left) ? (int)TextPlate.PointType.Left : (int)TextPlate.PointType.Right;
			textplate[point].PlateColor( false );
			textplate[(point==(int)TextPlate.PointType.Left) ? (int)TextPlate.PointType.Right : (int)TextPlate.PointType.Left].PlateColor( true );
			// ネームプレートを表示
			if( !(string.IsNullOrEmpty( platename )) ){
				textplate[point].PlateChange( linedata.platetype, platename );
			}
			else{
				PlateDisable();
			}
			
			// 1文字づつ表示していく
			for( int k=0 ; k<linetext.Length ; k++ ){
				// 文字を足す
				TextLabel += linetext[k].ToString();

				// クリックされたら一気に全文表示する
				if( IsClick ){
					TextLabel = linetext;
					break;
				}
				
				yield return new WaitForSeconds( sendtime );
			}
			IsClick = false;

			// クリック送りを表示する
			next.SetActive( true );

			// クリックされるまで待つ
			while( !(IsClick) ){
				// Only IsClick ends this wait; isclose is never checked, so OnTextWindowClose does
				// not stop the ending text.
				yield return null;
			}

			// 許容範囲に収まればボタン無効化
			next.SetActive( false );

			// テキストウィンドウ初期化
			if( i < textlist.Count - 1 ){
				TextLabel = string.Empty;
			}
			else{
				textwindow.collider2D.enabled = false;
			}

			// クリック判定を初期化
			IsClick = false;


			// クリックしたらコルーチンを実行する（これをすると時間を停止できる）
			if( linedata.ClickEvent != null ){
				yield return StartCoroutine( linedata.ClickEvent.Invoke() );
			}

			// クリックアクションが指定されていたら実行
			if( linedata.ClickActionEvent != null ){
				// Runs after the ClickEvent coroutine has finished, as plain code with no wait.
				linedata.ClickActionEvent();
			}
		}

		if( lineend != null ){
			// Here lineend runs once after all lines, and the coroutine waits for it to finish.
			yield return StartCoroutine( lineend() );
		}
		else{
			yield return null;
		}
	}
}
