/*
 * Runs the stage-clear screen. Awake reads the wait opacity and fade time from PlayerPrefs, hides
 * the screen and prepares the clear button. EventStart logs the clear, saves progress, fills the
 * stage label and plays the clear animation. AnimationCompleted then makes the button tappable.
 * OnClear fades the panel and button over fadetime and then swaps in the joint object, while the
 * other handlers fade to another scene. The session flag "クリアボタン" is shared between OnClear and
 * its coroutine.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// ステージクリア.
/// </summary>
public class StageClear : Singleton<StageClear> {
	/// <summary>
	/// このオブジェクト.
	/// </summary>
	[SerializeField]
	private GameObject obj;
	/// <summary>
	/// このジョイントオブジェクト.
	/// </summary>
	[SerializeField]
	private GameObject jointobj;
	/// <summary>
	/// オブジェクトのタッチ衝突判定.
	/// </summary>
	[SerializeField]
	private GameObject obj_collbg;
	/// <summary>
	/// クリアボタン衝突判定.
	/// </summary>
	[SerializeField]
	private GameObject ui_collbg;
	/// <summary>
	/// クリアボタン.
	/// </summary>
	[SerializeField]
	private GameObject clearbutton;
	/// <summary>
	/// アプリ.
	/// </summary>
	[SerializeField]
	private GameObject[] applis;
	/// <summary>
	/// クリア後のシェア.
	/// </summary>
	[SerializeField]
	private Share share;
	/// <summary>
	/// いま何ステージ？.
	/// </summary>
	[SerializeField]
	private UILabel stagenumber;

	private Animation anima;
	private AnimatedAlpha panelalpha;
	private AnimatedAlpha clearalpha;

	/// <summary>
	/// クリア表示の待機時の不透明度.
	/// </summary>
	private float waitalpha;
	/// <summary>
	/// 画面暗転する秒数.
	/// </summary>
	private float fadetime;

	#region property

	/// <summary>
	/// このオブジェクトをアクティブ？.
	/// </summary>
	/// <value><c>true</c> if is active; otherwise, <c>false</c>.</value>
	public bool IsActive {
		get { return this.obj.activeSelf; }
		set {
			this.obj.SetActive(value);
			if(value) {
				this.obj_collbg.SetActive(true);
			}
		}
	}

	/// <summary>
	/// このジョイントオブジェクトをアクティブ？.
	/// </summary>
	/// <value><c>true</c> if is joint active; otherwise, <c>false</c>.</value>
	public bool IsJointActive {
		get { return this.jointobj.activeSelf; }
		set {
			this.jointobj.SetActive(value);
			this.clearbutton.SetActive(!value);
		}
	}

	#endregion

	#region mono

	void Awake() {
		// 各表示時間の設定を取得
		string[] alpha = PlayerPrefs.GetString("waitalpha", "30, 50").Split(',');
		float minalpha = 0;
		float maxalpha = 0;
		// A value that fails to parse leaves 0, because TryParse writes 0 on failure.
		float.TryParse(alpha[0], out minalpha);
		float.TryParse(alpha[1], out maxalpha);
		// Percent to fraction: the default gives 0.30 and 0.50, so waitalpha lands between 0.3 and
		// 0.5.
		minalpha /= 100;
		maxalpha /= 100;
		this.waitalpha = Random.Range(minalpha, maxalpha);
		this.fadetime = PlayerPrefs.GetFloat("fadetime", 1);

		if(this.IsActive) {
			this.IsActive = false;
		}
		// Setting this to false hides jointobj and shows clearbutton, so the button starts visible
		// but fully transparent.
		if(this.IsJointActive) {
			this.IsJointActive = false;
		}

		// ボタンの動きをつける
		UIButtonScale bs = this.clearbutton.AddComponent<UIButtonScale>();
		bs.hover = Vector3.one;
		// Pressing scales x and y to 1.1 while z stays 1. A duration of 0 makes the change
		// instant.
		Vector3 br = Vector3.one * 1.1F;
		br.z = 1;
		bs.pressed = br;
		bs.duration = 0;

		this.panelalpha = this.ui_collbg.GetComponent<AnimatedAlpha>();
		this.panelalpha.alpha = 0;
		this.clearalpha = this.clearbutton.GetComponent<AnimatedAlpha>();
		this.clearalpha.alpha = 0;

		this.anima = base.gameObject.animation;
		// Stays off until AnimationCompleted turns it on, so the button can't be tapped while the
		// clear animation plays.
		this.clearbutton.collider2D.enabled = false;

		// A non-empty array must hold at least two entries, since index 1 is used.
		if(applis.Length > 0) {
			this.applis[0].SetActive(true);
			this.applis[1].SetActive(false);
		}
	}

	/// <summary>
	/// クリア画面イベントスタート.
	/// </summary>
	public void EventStart(System.Action action = null) {

		// クリアログ
		var log = new ActTransmission.PostData("clearstage", (SceneManager.NowSceneID + 1));
		base.StartCoroutine(ActTransmission.DataTransmission.LogToServer(false, log));
		AudioController.Play("クリア");
		if(action != null) {
			action();
		}

		// 広告消す
		if((Singleton<AdManager>.Instance) != null) {
			Singleton<AdManager>.Instance.BannerHide();
		}

		// With NowSceneID 0, stageid is 1, the saved key is "ステージ2_クリア" and the label reads "STAGE
		// 01".
		int stageid = SceneManager.NowSceneID + 1;
		string saveid = "ステージ" + (stageid + 1) + "_クリア";
		PlayerPrefs.SetInt(saveid, 1);
		stagenumber.text = "STAGE " + stageid.ToString("d2");

		// The setter also turns obj_collbg on.
		IsActive = true;
		this.anima.Play("クリア画面");
	}

	/// <summary>
	/// アニメーション完了.
	/// </summary>
	private void AnimationCompleted() {
		this.clearbutton.collider2D.enabled = true;
	}

	#endregion

	#region button

	public void OnStageSelect() {
		AudioController.Play("タップ");
		if((Singleton<AdManager>.Instance) != null) {
			Singleton<AdManager>.Instance.RectangleHide();
		}
		StartCoroutine(Singleton<FadeManager>.Instance.Darkly("StageSelect", 0.25F));
	}

	/// <summary>
	/// アプリ（ボタンで呼び出す）.
	/// </summary>
	public void OnMoreApp() {
		if((Singleton<AdManager>.Instance) != null) {
			AudioController.Play("タップ");
			Singleton<AdManager>.Instance.MoreAppShow();
		}
	}

	/// <summary>
	/// シェア.
	/// </summary>
	public void OnShare() {
		AudioController.Play("タップ");
		this.share.OnSNS();
	}

	public void OnShareClose() {
		AudioController.Play("閉じる");
		this.share.OnClose();
	}

	/// <summary>
	/// 不具合報告(仮).
	/// </summary>
	public void OnReport() {
		AudioController.Play("タップ");
		var mailaddress = "support@mail.example";
		var subject = "青い鳥(仮)" + "：不具合報告";
			subject = subject.MyEscapeURL() + "ver" + "100";
		Application.OpenURL("mailto:" + mailaddress + "?subject=" + subject);

		AdManager.IsExclusion = true;
	}

	public void OnClear() {
		// Repeated taps are ignored until IClearScreenFadeOut clears the flag after its fade.
		if(Session.GetBoolean("クリアボタン", false)) {
			return;
		}
		Session.SetBoolean("クリアボタン", true);
		AudioController.Play("タップ");
		StartCoroutine(IClearScreenFadeOut());
	}

	private IEnumerator IClearScreenFadeOut() {
		// クリア画面フェードアウト
		float starttime = Time.timeSinceLevelLoad;
		float diff = (Time.timeSinceLevelLoad - starttime);
		UISprite panel = this.panelalpha.GetComponent<UISprite>();
		// The panel target is computed once, relative to the panel's current alpha. The button
		// instead targets waitalpha as an absolute value.
		float panel_toalpha = this.panelalpha.alpha + waitalpha;
		// Each frame lerps from the current value with t = diff / fadetime. When diff passes
		// fadetime, t is clamped to 1, so both alphas reach their exact targets before the loop
		// exits.
		while(diff <= fadetime) {
			diff = (Time.timeSinceLevelLoad - starttime);
			this.panelalpha.alpha = Mathf.Lerp(this.panelalpha.alpha, panel_toalpha, (diff / fadetime));
			this.clearalpha.alpha = Mathf.Lerp(this.clearalpha.alpha, waitalpha, (diff / fadetime));
			yield return null;
		}
		// The joint object is shown and the clear button is hidden.
		this.IsJointActive = true;
		Session.SetBoolean("クリアボタン", false);

		if((Singleton<AdManager>.Instance) != null) {
			Singleton<AdManager>.Instance.RectangleShow("クリア時レクタングル");
		}
	}

	public void OnHome() {
		AudioController.Play("タップ");
		if((Singleton<AdManager>.Instance) != null) {
			Singleton<AdManager>.Instance.RectangleHide();
		}
		StartCoroutine(Singleton<FadeManager>.Instance.Darkly("Title", 0.25F));
	}

	public void OnRetry() {
		AudioController.Play("タップ");
		if((Singleton<AdManager>.Instance) != null) {
			Singleton<AdManager>.Instance.RectangleHide();
		}
		StartCoroutine(Singleton<FadeManager>.Instance.Darkly(SceneManager.NowSceneName, 0.25F));
	}

	public void OnNext() {
		AudioController.Play("タップ");
		if((Singleton<AdManager>.Instance) != null) {
			Singleton<AdManager>.Instance.RectangleHide();
		}
		var scene = SceneManager.NextSceneName;
		// "None" means there is no next scene, so play continues to "ED".
		scene = (scene == "None") ? "ED" : scene;
		StartCoroutine(Singleton<FadeManager>.Instance.Darkly(scene, 0.25F));
	}

	#endregion

}
