using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// Typing text window. "$" in the text pauses for one second, and "#" is never shown; a final "#"
/// keeps the window from clearing after a long delay.
/// </summary>
[System.Serializable]
public class BaseTextSend
{
	[SerializeField]
	protected	GameObject				textwindow		= null;		/** テキストウィンドウ */
	
	[SerializeField]
	protected	UILabel					text_label		= null;		/** テキストラベル */
	
	
	private		string					cache_text		= string.Empty;			/** データを格納用 */
	
	/// <summary>
	/// テキスト表示
	/// </summary>
	/// <value><c>true</c> if is active; otherwise, <c>false</c>.</value>
	public bool IsActive
	{
		get{ return textwindow.activeSelf; }
		set{  textwindow.SetActive( value ); }
	}
	
	
	/// <summary>
	/// テキストのフォント 
	/// </summary>
	/// <value>The text label.</value>
	public UIFont TextFont
	{
		set{ text_label.bitmapFont = value; }
	}
	
	/// <summary>
	/// テキストラベルの取得
	/// </summary>
	public string TextLabel
	{
		get{ return text_label.text; }
		set{ text_label.text = value; }
	}


	/// <summary>
	/// セリフ送り中断フラグ
	/// </summary>
	/// <value>True：中断 False：中断しない</value>
	public bool IsSendStop { get; private set; }



	/// <summary>
	/// テキストウィンドウのセットアップ
	/// </summary>
	/// <param name="textdata">セリフデータ</param>
	/// <param name="send">送り flaseで送らない</param>
	/// <param name="action">後処理</param>
	/// <param name="show_interval">テキストが表示されるまでの間隔</param>
	/// <param name="delete_interval">テキストが消え去るまでの間隔</param>
	/// <param name="send_interval">文字送り時の間隔</param>
	/// <param name="active">アクティブ状態</param>
	public virtual IEnumerator SetText( string textdata, bool send, Action action, float show_interval, float delete_interval, float send_interval = 0.05f, bool active = false )
	{
		// Null or empty text does nothing, so the window state and the action are untouched.
		if( string.IsNullOrEmpty( textdata ) )
		{
			yield break;
		}
		
		cache_text	= textdata;										//データを格納
		IsSendStop	= false;										// A skip tapped after the last line ended does not stop this one
		
		if( !textwindow.activeSelf )
		{
			textwindow.SetActive( true );								//テキストウィンドウのアクティブ化
		}
		
		yield return new WaitForSeconds( show_interval );				//指定秒待機
		
		// Read before typing starts so the end check uses the raw text, including any "#".
		string last	= textdata[ textdata.Length - 1 ].ToString();		//末尾の文字を格納
		
		
		if( send )
		{
			//一文字ずつ処理
			for( int i = 0; i < textdata.Length; i++ )
			{
				// Set by SetTextButton; the flag is cleared here so the next SetText types
				// normally. The action is not run on this path.
				if(IsSendStop)
				{
					IsSendStop = false;
					yield break;
				}
				
				bool wait = ( textdata[i].ToString() == "$" );			//"$"が存在するなら待機
				
				if(wait)
				{
					textdata.Replace("$", string.Empty);				//文字を消す
					
					yield return new WaitForSeconds( 1.0f ); 		 	//一秒待機
				}
				
				else if( textdata[i].ToString() != "#" )
				{
					// Appends to the existing label text, so the caller must clear the label when
					// it is reused with active true.
					text_label.text += textdata[i].ToString();			//Labelを更新
					
					yield return new WaitForSeconds( send_interval );   //指定秒待機
				}
			}
		}
		else
		{
			text_label.text	= textdata.Replace( "$", string.Empty ).Replace( "#", string.Empty );	//Labelのセリフを直接変更
		}
		
		
		if( last != "#" )
		{
			//"#"以外の場合は消去
			yield return new WaitForSeconds( delete_interval );			//指定秒待機
		}
		else
		{
			// A trailing "#" waits only 0.1 seconds, so the next line cannot be sent at once by
			// repeated taps.
			yield return new WaitForSeconds( 0.1f );					//連続で送れなくすたための防止処置
		}

		
		// When active is false the label and the window are cleared; when true the text stays on
		// screen.
		text_label.text	= !active ?  string.Empty : text_label.text;	//アクティブ状態がfalseなら空にする
		
		//アクティブ性を切り替える
		if( textwindow.activeSelf )
		{
			textwindow.SetActive( active );
		}

		
		if( action != null )
		{
			action();													//後処理
		}


		yield return null;
	}

	/// <summary>
	/// セットテキスト　ボタン
	/// </summary>
	/// <param name="action"></param>
	public void SetTextButton( Action action )
	{
		if( string.IsNullOrEmpty( cache_text ) )
		{
			return;
		}
		
		IsSendStop  = true;
		
		// Shows the whole line at once, with the markers removed, and stops the typing loop.
		text_label.text = cache_text.Replace( "$", string.Empty ).Replace( "#", string.Empty );
		
		if( action != null )
		{
			action();											//後処理
		}
	}
}
