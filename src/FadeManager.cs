using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// 画面全体を覆うスプライトでのフェード。覆っている間だけスプライトを表示し、透明に戻ったら非表示にする。
/// 不透明度は毎フレーム Time.deltaTime で進める。TransFade / Darkly / Brightly はフェードが終わった時に
/// 終わるコルーチンなので、呼び出し側は yield return StartCoroutine(...) で待てる。
/// 覆いは FadeManager とは別の (子の) オブジェクトに置く (非表示にしたオブジェクトのコルーチンは止まるため)。
/// </summary>
public class FadeManager : Singleton<FadeManager>
{
	[SerializeField]
	private UISprite overlay;               // 画面を覆うスプライト
	[SerializeField]
	private GameObject nowloading;          // ロード表示

	private Color basecolor;                // シーンで設定された覆いの色

	// ロード表示 (タイトルが Darkly の前に表示する)
	public GameObject NowLoadingLabel
	{
		get
		{
			return nowloading;
		}
	}

	void Awake()
	{
		basecolor = overlay.color;
	}

	//-------------------------------
	/// <summary>
	/// 覆いの表示と不透明度 (ステージ開始時に (true, 1) で画面を隠しておき、Brightly で明ける)
	/// </summary>
	//-------------------------------
	public static void SetActive( bool active, float alpha )
	{
		FadeManager fade = Instance;
		if( fade != null ){
			fade.Cover( active, alpha );
		}
	}

	//-------------------------------
	/// <summary>
	/// 暗転 → action → 明転。time は全体の時間で、半分で覆い、半分で戻す。
	/// color は覆いの色 (省略時はシーンで設定された色)。
	/// wait は覆ったまま待つ秒数: 時間の経過を見せる暗転 (GameManager18、Ending) が 1、
	/// Ending の白い場面転換が 0.5、すぐ明ける所が 0 を渡す。
	/// </summary>
	//-------------------------------
	public IEnumerator TransFade( float time, Action action = null, Color color = default(Color), float wait = 0f )
	{
		Paint( color == default(Color) ? basecolor : color );
		yield return StartCoroutine( IFade( Alpha, 1f, time/2f ) );
		if( action != null ){
			action();
		}
		if( wait > 0f ){
			yield return new WaitForSeconds( wait );
		}
		yield return StartCoroutine( IFade( 1f, 0f, time/2f ) );
	}

	//-------------------------------
	/// <summary>
	/// 暗転してから scenename のシーンを読み込む。action は暗転してシーンを要求した後に呼ぶ。
	/// time の省略時は 1 秒 (省略するのは Ending の ReviewNO と通常エンドで、同じ画面からの ReviewOK は 1 秒を渡す)。
	/// </summary>
	//-------------------------------
	public IEnumerator Darkly( string scenename, float time = 1f, Action action = null )
	{
		Paint( basecolor );
		yield return StartCoroutine( IFade( Alpha, 1f, time ) );
		Application.LoadLevel( scenename );
		if( action != null ){
			action();
		}
	}

	//-------------------------------
	/// <summary>
	/// 覆った状態から明ける (シーン開始時)。time の省略時は 1 秒 (Ending のみ)。
	/// </summary>
	//-------------------------------
	public IEnumerator Brightly( float time = 1f )
	{
		Paint( basecolor );
		yield return StartCoroutine( IFade( 1f, 0f, time ) );
	}

	// 今の不透明度 (非表示なら 0)
	private float Alpha
	{
		get
		{
			return overlay.cachedGameObject.activeSelf ? overlay.alpha : 0f;
		}
	}

	private void Cover( bool active, float alpha )
	{
		overlay.alpha = alpha;
		overlay.cachedGameObject.SetActive( active );
	}

	// 不透明度はそのままで色を変える
	private void Paint( Color color )
	{
		color.a = overlay.alpha;
		overlay.color = color;
	}

	// from から to へ time 秒で。透明で終わったら覆いを隠す
	private IEnumerator IFade( float from, float to, float time )
	{
		for( float t=0f ; t<time ; t+=Time.deltaTime ){
			Cover( true, Mathf.Lerp( from, to, t/time ) );
			yield return null;
		}
		Cover( to > 0f, to );
	}
}
