using UnityEngine;
using System.Collections;

/// <summary>
/// Title screen; it shows the package panel, starts the BGM, then fades in.
/// </summary>
public class TitleManager : MonoBehaviour
{
	[SerializeField]
	private		ActPackage					actpackage	= null;			/** アクトパッケージ情報 */

	[SerializeField]
	private AdEscapeBaner escape = null;		/**戻るボタン（システム）   */

	[SerializeField]
	private GameObject osusume = null;			/**推奨のみの処理　*/

	/// <summary>
	/// Runs in Awake, before Start's fade, so this object is active from the first frame.
	/// </summary>
	private void Awake()
	{
		osusume.SetActive(true);
	}


	/// <summary>
	/// 初期化メソッド
	/// </summary>
	IEnumerator Start()
	{

		//アクトパッケージの表示
		if( actpackage.EnableDisplay() )
		{
			actpackage.Display();
		}

		AudioController.PlayMusic("タイトル");											//BGMの再生

		yield return StartCoroutine( Singleton<FadeManager>.Instance.Brightly( 0.25f ) );		//フェードイン
	}
	/// <summary>
	/// アクトパッケージのクローズボタン押下時のコールバック
	/// </summary>
	public void OnActPackageClose()
	{
		AudioController.Play("閉じる");								//効果音再生	

		actpackage.Close();											//アクトパッケージの非表示
	}

	/// <summary>
	/// スタートボタン押下時のコールバック
	/// </summary>
	public void OnStart()
	{

		// The escape banner is hidden before the fade so it cannot be used during the scene
		// change.
		escape.VisibilityOff();
		OnTapSound();																//効果音再生

		Singleton<FadeManager>.Instance.NowLoadingLabel.SetActive( true );			//ロード表示

		// Start always goes to Stage01, whatever the saved clear state.
		StartCoroutine( Singleton<FadeManager>.Instance.Darkly( "Stage01", 0.25f, null ) );		//フェードの呼び出し
	}

	/// <summary>
	/// セレクトボタン押下時のコールバック
	/// </summary>
	public void OnSelect()
	{
		
		escape.VisibilityOff();
		OnTapSound();													//効果音再生

		StartCoroutine( Singleton<FadeManager>.Instance.Darkly( "StageSelect", 0.25f, null ) );					//フェードの呼び出し
	}


	/// <summary>
	/// タップ音 OnTabSound.
	/// </summary>
	public void OnTapSound()
	{
		AudioController.Play("タップ");
	}
}
