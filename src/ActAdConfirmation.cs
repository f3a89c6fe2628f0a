using UnityEngine;

/// <summary>
/// Ad confirmation panel; after Yes, the taps ignore further input until it is hidden.
/// </summary>
public class ActAdConfirmation : MonoBehaviour
{
	[SerializeField]
	private	UI2DSprite	bg			= null;		/** 強制パネル */
	
	/** URLオープンの呼び出し防止 */
	private		bool		isopenurl	= false;
	
	
	/// <summary>
	/// アクトパッケージの表示状態の取得
	/// </summary>
	/// <value><c>true</c> if is active; otherwise, <c>false</c>.</value>
	public bool IsActive
	{
		get{ return this.gameObject.activeSelf; }
		set
		{
			// Hiding the panel resets the guard so Yes works again the next time it is shown.
			if( !value )
			{
				isopenurl	= false;
			}


			this.gameObject.SetActive( value );
			Debug.Log( "cdwamvaeopvm,-111111111" );
		}
	}

	// Use this for initialization
	void Start ()
	{
	
	}

	/// <summary>
	/// アクトパッケージの初期化メソッド
	/// </summary>
	public void Init()
	{
		if( Singleton<UIManager>.Instance != null )
		{
			// Stretches the panel to the UI root with zero margins, but only when a UIManager
			// exists.
			bg.SetAnchor( Singleton<UIManager>.Instance.gameObject, 0, 0, 0, 0 );
		}
	}
	

	/// <summary>
	/// Yesボタン押下時にコールバック
	/// </summary>
	public void OnYes()
	{
		if( isopenurl )
		{	
			return;
		}	
		
		isopenurl	= true;
		

		AudioObject	clip	= AudioController.Play( "タップ" );
		
		// Opens the page only after the tap sound's length has elapsed so the sound is heard
		// first.
		CoroutineCommon.CallWaitForSeconds( clip.clipLength, ()=>
		{
			CommonWebView.OnOpenURL();
		});
	}
	
	/// <summary>
	/// Closeボタン押下時にコールバック
	/// </summary>
	public void OnClose()
	{
		// Once Yes is pressed, Close is ignored so the panel stays until it is hidden.
		if(isopenurl)
		{
			return;
		}

		AudioController.Play("閉じる");										//効果音再生

		CommonWebView.onimage = false;
		CommonWebView.Hide();												//非表示
		IsActive = false;													//非表示
	}
}
