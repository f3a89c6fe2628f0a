/*
 * Base scene controller for the stages. Its Start coroutine fades the screen, fits the haze to the
 * background and records the stage as cleared. It then caches shared singletons and runs the
 * overridable SetText, Init and IFade hooks in that order, creating the bird from stage 2 on. Taps
 * on stage objects arrive through the public Up* methods, which pick a text by stage number, scene
 * name or Session flag, store its enumerator in textsend under a tag and start it. Location
 * buttons call MoveStage, which switches the stage and runs a timed fade. OnDestroy clears Session
 * and stops every coroutine.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BaseGameManager : Singleton<BaseGameManager> {
	/// <summary>
	/// Bundle of a sprite object's transform, renderer and tween components, filled by GetTweenObj
	/// so subclasses can fetch them in one call.
	/// </summary>
	[Serializable]
	protected struct TweenObj {
		public Transform  transform;
		public SpriteRenderer render;
		public TweenPosition pos;
		public TweenColor    color;
	}

	/// <summary>
	/// Holds the latest text coroutine for each tag, so StopSendMethod can stop it and the Up*
	/// methods can start it; nothing in this class removes entries.
	/// </summary>
	protected Dictionary<string, IEnumerator> textsend = new Dictionary<string, IEnumerator> ();

	/// <summary>
	/// Created in Start only when the stage number is 2 or more and the game data has a prefab; it
	/// stays null otherwise, which OnStageMoveed checks.
	/// </summary>
	private BlueBird bird;

	/// <summary>
	/// Set true when the app is paused and false on the next resume; see OnApplicationPause.
	/// </summary>
	public bool IsPause {
		get;
		protected set;
	}

	virtual protected void Awake () {
	}
	/// <summary>
	/// Unity runs Start as a coroutine because it returns IEnumerator. The Get* properties are
	/// assigned before SetText and Init, so overrides of those hooks can use them. GetUI.Init waits
	/// until the subclass Init coroutine has finished.
	/// </summary>
	private IEnumerator Start () {
		FadeManager.SetActive (true, 1f);
		// Haze is optional; when one exists, an object tagged BackGround with a SpriteRenderer
		// must also exist to supply its vertical range.
		Haze haze = FindObjectOfType<Haze> ();
		if (haze != null) {
			SpriteRenderer bg_sprite = GameObject.FindGameObjectWithTag ("BackGround").GetComponent<SpriteRenderer> ();
			var bg_bounds = bg_sprite.bounds;
			var min_y = bg_bounds.min.y;
			var max_y = bg_bounds.max.y;
			haze.SetPoint (min_y, max_y);
		}
		SceneManager.Init ();

		// Stage numbers are scene IDs plus one, so scene ID 0 is stage 1; the clear key built from
		// that number is saved as 1 in PlayerPrefs while the scene is still starting.
		var number = SceneManager.NowSceneID + 1;
		var cleartag = PublicMethod.StringBuild ("ステージ",number,"_クリア");
		PlayerPrefs.SetInt (cleartag, 1);

		GetUI = Singleton<UIManager>.Instance;
		GetTextWindow = Singleton<TextWindow> .Instance;
		GetTextWindow.IsObjCollid = true;
		GetItem = Singleton<ItemManager>.Instance;
		GetCommonText = GameDataExtension.Data.CommonText;
		GetStageText = GameDataExtension.Data.StageText;
		GetFade = Singleton<FadeManager>.Instance;
		GetStageGroup = Singleton<StageGroup>.Instance;
		GetUpScreen = Singleton<UpScreenGroup>.Instance;
		GetStageClear = Singleton<StageClear>.Instance;
		SetText ();
		yield return StartCoroutine (Init ());
		GetUI.Init ();
		// With scene ID 0 the sum is 1 and no bird is made; from ID 1 on the bird prefab is
		// instantiated if the game data provides one.
		if ((SceneManager.NowSceneID + 1) >= 2) {
			var birddata = GameDataExtension.Data.BlueBirdPrefab;
			if (birddata != null) {
				bird = PublicMethod.PrefabMake (birddata).GetComponent<BlueBird>();
				bird.Init ();
			}
		}
		// The fade-in runs last, after the UI and the bird are ready; an override of IFade
		// replaces the default 0.25 brighten.
		yield return StartCoroutine (IFade ());
	}

	/// <summary>
	/// Setup hook for subclasses; the base version only waits one frame.
	/// </summary>
	virtual protected IEnumerator Init () {
		yield return null;
	}

	virtual protected IEnumerator IFade() {
		yield return StartCoroutine (GetFade.Brightly (0.25f));
	}

	/// <summary>
	/// Hook run before Init; empty here.
	/// </summary>
	virtual protected void SetText () {}

	public void ObjActive (GameObject obj) { obj.SetActive (true); }

	public void ObjInActive (GameObject obj) { obj.SetActive (false); }

	/// <summary>
	/// Calls Session.AllDelete, then stops every coroutine on this object, including the stored
	/// text sends.
	/// </summary>
	virtual protected void OnDestroy () {
		Session.AllDelete ();
		StopAllCoroutines ();
	}

	/// <summary>
	/// These are assigned in Start, so any call that uses them before Start reaches that point gets
	/// null.
	/// </summary>
	protected UIManager GetUI {
		get;private set;
	}
	protected TextWindow GetTextWindow {
		get;private set;
	}
	protected TextData GetCommonText {
		get;private set;
	}
	protected TextData GetStageText {
		get;private set;
	}
	protected FadeManager GetFade {
		get;private set;
	}
	protected ItemManager GetItem {
		get;private set;
	}
	protected StageGroup GetStageGroup {
		get;private set;
	}
	protected UpScreenGroup GetUpScreen {
		get;private set;
	}
	protected StageClear GetStageClear {
		get;private set;
	}
	/// <summary>
	/// An ad is shown only on the change from paused to resumed. A resume without an earlier pause,
	/// or a second pause, leaves IsPause as it is and shows nothing.
	/// </summary>
	virtual protected void OnApplicationPause(bool pauseStatus)
	{
		if (pauseStatus)
		{
			if (!IsPause)
			{
				IsPause = true;
			}
		}
		else
		{
			if (IsPause)
			{
				IsPause = false;
				if (AdManager.Instance != null) {
					AdManager.Instance.GoodAdShow();
				}
			}
		}
	}

	/// <summary>
	/// A component missing from obj is stored as null in the struct, so callers must check it
	/// before tweening.
	/// </summary>
	protected TweenObj GetTweenObj (GameObject obj) {
		return new TweenObj () {
			transform = obj.transform,
			render = obj.GetComponent<SpriteRenderer> (),
			pos = obj.GetComponent<TweenPosition> (),
			color = obj.GetComponent<TweenColor> (),
		};
	}
	//------------------テキスト表示--------------------
	protected IEnumerator GetStageTextSend (List<TextData.Data.Content.Line> data, bool iswindow = false, float sendtime = 0.05f) {
		// Returns the enumerator without starting it; callers start it or pass it to AddTextSend.
		// iswindow is passed through here, while the common-text versions always pass true.
		return GetTextWindow.TextSend (data, sendtime, iswindow, true);
	}

	protected IEnumerator GetStageTextSend (string texttag, bool iswindow = false ,float sendtime = 0.05f) {
		// Looks up the tag in the stage's own text data.
		var textdata = GetStageText.GetText(texttag);
		return GetStageTextSend (textdata, iswindow ,sendtime);
	}

	protected IEnumerator GetCommonTextSend (List<TextData.Data.Content.Line> data, float sendtime = 0.05f) {
		// Same as the stage version, except that the window argument is always true.
		return GetTextWindow.TextSend (data, sendtime, true, true);
	}

	protected IEnumerator GetCommonTextSend(string texttag, float sendtime = 0.05f) {
		// Common lines come from the 共通 order of the common text data, selected by that enum value
		// cast to int.
		var textdata = GetCommonText.GetText((int)TextData.Data.ORDER.共通, texttag);
		return GetCommonTextSend (textdata, sendtime);
	}

	//何度も再生する場合はこっち。
	protected void AddTextSend (string texttag, IEnumerator sendmethod){

		// A new tag is added. For a tag already present, the stored enumerator is replaced only
		// when the two hash codes differ.
		if (textsend.ContainsKey (texttag) == false) {
			textsend.Add(texttag,sendmethod);
		} else {
			if (textsend [texttag].GetHashCode() != sendmethod.GetHashCode()) {
				textsend [texttag] = sendmethod;
			}
		}
	}

	/// <summary>
	/// Waits for ienumerator to finish as a nested coroutine, then runs action if one was given;
	/// with a null action it just ends.
	/// </summary>
	protected IEnumerator CoroutineStart (IEnumerator ienumerator, Action action) {
		yield return StartCoroutine (ienumerator);
		if (action != null) {
			action ();
		}
	}

	/// <summary>
	/// Stops only the enumerator currently stored for the tag; an unknown tag does nothing.
	/// </summary>
	protected void StopSendMethod (string texttag) {
		if (textsend.ContainsKey(texttag)) {
			StopCoroutine(textsend [texttag]);
		}
	}

	/// <summary>
	/// Each location button moves to a fixed location name and entry stage tag. A given action
	/// replaces the default closing of the map and menu during the fade.
	/// </summary>
	virtual public void OnHome (Action action = null) {
		MoveStage ("自宅", "リビング", action);
	}
	virtual public void OnSchool (Action action = null) {
		MoveStage ("学校", "校門前",action);
	}
	virtual public void OnNetCafe (Action action = null) {
		MoveStage ("ネットカフェ", "ドリンクバー",action);
	}
	virtual public void OnPark (Action action = null) {
		MoveStage ("公園", "入口",action);
	}
	virtual public void OnStore (Action action = null) {
		MoveStage ("コンビニ", "駐車場",action);
	}
	virtual public void OnShrine (Action action = null) {
		MoveStage ("神社", "境内", action);
	}

	/// <summary>
	/// Call after a stage change; the bird is destroyed when its stage differs from the one now
	/// active.
	/// </summary>
	virtual public void OnStageMoveed () {
		// There is no bird on stage 1 (it is created from stage 2 on).
		if (bird != null && GetStageGroup.NowStageID () != bird.NowStageID) {
			bird.CompletedDestroy ();
		}
	}

	/// <summary>
	/// Switches location and stage, resets the toolbar, sets IsObjCollid to true and plays the move
	/// sound. It then starts a 1.5 second fade without waiting for it, and IMoveStage sets
	/// IsObjCollid back to false once the fade ends.
	/// </summary>
	void MoveStage (string locationname, string stagetag, Action action = null) {
		GetStageGroup.SetLocation (locationname);
		GetStageGroup.ActiveStage (stagetag);
		GetUI.GetToolBar.Init ();
		GetTextWindow.IsObjCollid = true;
		AudioController.Play ("移動");
		StartCoroutine(IMoveStage (1.5f, action));
	}
	IEnumerator IMoveStage (float wait, Action action) {
		// Without an action, the fade callback closes the map and the menu. A given action is
		// passed to TransFade instead, so that closing is skipped unless the action does it
		// itself.
		if (action == null) {
			yield return StartCoroutine (
				GetFade.TransFade (wait, ()=> {
					GetUI.GetMenu.MapDisappearance();
					GetUI.GetMenu.MenuObjClose();
				}));
		} else {
			yield return StartCoroutine (GetFade.TransFade (wait, action));
		}
		// Runs only after TransFade has completed.
		GetTextWindow.IsObjCollid = false;
	}

	//---------------------各アイテム---------------------

	virtual public void OnItem (ItemBox itembox) {
	}

	/// <summary>
	/// Empty hook for subclasses.
	/// </summary>
	virtual public void ItemUpScreen (ItemBox itembox) {
	}

	/// <summary>
	/// Each Up* method follows one pattern: choose a text, store its enumerator under a tag with
	/// AddTextSend, then start whatever is stored under that tag. Here a scene name containing "02"
	/// selects the stage 2 text with the tap sound, and any other scene gets the stage 3 text with
	/// a different sound.
	/// </summary>
	public void UpNet () {
		IEnumerator it;
		if (SceneManager.NowSceneName.Contains ("02")) {
			AudioController.Play ("タップ");
			it = GetCommonTextSend ("ネットSt2", 0.05f);
		} else {
			AudioController.Play ("ひらめき");
			it = GetCommonTextSend ("ネットSt3", 0.05f);
		}
		AddTextSend ("UpNet", it);
		StartCoroutine (textsend ["UpNet"]);
	}

	public void UpDrawerLeft () {
		AudioController.Play ("タップ");
		IEnumerator it;
		// Scene names containing "20" get their own left drawer text.
		if (SceneManager.NowSceneName.Contains ("20")) {
			it = GetCommonTextSend ("引き出し左St20", 0.05f);
		} else {
			it = GetCommonTextSend ("引き出し左通常", 0.05f);
		}
		AddTextSend ("UpDrawerRight", it);
		StartCoroutine (textsend ["UpDrawerRight"]);
	}

	public void UpDrawerRight () {
		AudioController.Play ("タップ");
		IEnumerator it = GetCommonTextSend ("引き出し右通常", 0.05f);
		AddTextSend ("UpDrawerRight", it);
		StartCoroutine (textsend ["UpDrawerRight"]);
	}

	public void UpPictureBook () {
		IEnumerator it;
		// GetBoolean is given false as the default, so the normal text shows until the flag has
		// been set.
		if (Session.GetBoolean("図鑑St5フラグ",false)) {
			AudioController.Play ("ひらめき");
			it = GetCommonTextSend ("図鑑St5フラグ後", 0.05f);
		} else {
			AudioController.Play ("タップ");
			it = GetCommonTextSend ("図鑑通常", 0.05f);
		}
		AddTextSend ("UpPictureBook", it);
		StartCoroutine (textsend ["UpPictureBook"]);
	}

	public void UpVeranda () {
		AudioController.Play ("タップ");
		IEnumerator it;
		if (Session.GetBoolean("ベランダSt2フラグ",false)) {
			it = GetCommonTextSend ("ベランダSt2フラグ後", 0.05f);
		} else {
			it = GetCommonTextSend ("ベランダ通常", 0.05f);
		}
		AddTextSend ("UpVeranda", it);
		StartCoroutine (textsend ["UpVeranda"]);
	}
		
	public void UpTV () {
		AudioController.Play ("タップ");
		// Opens the web view before starting the text.
		CommonWebView.Show ();
		IEnumerator it = GetCommonTextSend ("テレビ通常", 0.05f);
		AddTextSend ("UpTV", it);
		StartCoroutine (textsend ["UpTV"]);
	}

	public void UpPamphlet () {
		AudioController.Play ("タップ");
		IEnumerator it = GetCommonTextSend ("パンフレット通常", 0.05f);
		AddTextSend ("UpPamphlet", it);
		StartCoroutine (textsend ["UpPamphlet"]);
	}

	public void UpCalendar () {
		AudioController.Play ("タップ");
		IEnumerator it;
		// Only stage 7 with the locker flag set plays a second sound after the tap, uses the other
		// calendar text and sets the calendar flag.
		if (SceneManager.NowSceneID + 1 == 7 && Session.GetBoolean ("ロッカーを調べる", false)) {
			AudioController.Play ("ひらめき");
			it = GetCommonTextSend ("カレンダーSt7フラグ後", 0.05f);
			Session.SetBoolean ("カレンダーSt7フラグ", true);
		} else {
			it = GetCommonTextSend ("カレンダー通常", 0.05f);
		}
		AddTextSend ("UpPamphlet", it);
		StartCoroutine (textsend ["UpPamphlet"]);
	}

	public void UpRefrigerator () {
		AudioController.Play ("タップ");
		IEnumerator it;
		if (Session.GetBoolean("冷蔵庫St5フラグ",false)) {
			it = GetCommonTextSend ("冷蔵庫St5フラグ後", 0.05f);
		} else {
			it = GetCommonTextSend ("冷蔵庫通常", 0.05f);
		}
		AddTextSend ("UpRefrigerator", it);
		StartCoroutine (textsend ["UpRefrigerator"]);
	}

	public void UpCookieCan () {
		AudioController.Play ("タップ");
		IEnumerator it  = GetCommonTextSend ("クッキー缶通常", 0.05f);
		AddTextSend ("UpRefrigerator", it);
		StartCoroutine (textsend ["UpRefrigerator"]);
	}

	public void UpSoil () {
		AudioController.Play ("タップ");
		IEnumerator it;
		// The affection check applies from scene ID 7, which is stage 8.
		if (PlayerPrefs.GetInt ("まことの親密度", 0) == 1 && SceneManager.NowSceneID >= 7) {
			it = GetCommonTextSend ("土St7フラグ回収後", 0.05f);
		} else if (Session.GetBoolean ("タイムカプセル", false)) {
			if (Session.GetBoolean("タイムカプセル回収",false)) {
				it = GetCommonTextSend ("土St7フラグ回収後", 0.05f);
			}else {
				it = GetCommonTextSend ("土St7フラグ後", 0.05f);
			}
		}else {
			it = GetCommonTextSend ("土通常", 0.05f);
		}
		AddTextSend ("UpSoil", it);
		StartCoroutine (textsend ["UpSoil"]);
	}

	public void UpCaution () {
		AudioController.Play ("タップ");
		IEnumerator it = GetCommonTextSend ("注意書き通常", 0.05f);
		AddTextSend ("UpCaution", it);
		StartCoroutine (textsend ["UpCaution"]);
	}

	public void UpRabbit () {
		AudioController.Play ("タップ");
		// The tap sound plays on every stage, but a text starts only from stage 6.
		if ((SceneManager.NowSceneID + 1) >= 6) {
			IEnumerator it = GetCommonTextSend ("ウサギSt6～", 0.05f);
			AddTextSend ("UpRabbit", it);
			StartCoroutine (textsend ["UpRabbit"]);
		}
	}

	public void UpTurtle () {
		AudioController.Play ("タップ");
		// Stages 7 and later get one text and stages 1 to 5 another; stage 6 matches neither
		// branch, so only the sound plays.
		if ((SceneManager.NowSceneID + 1) >= 7) {
			IEnumerator it = GetCommonTextSend ("カメSt6～", 0.05f);
			AddTextSend ("UpRefrigerator", it);
			StartCoroutine (textsend ["UpRefrigerator"]);
		} else if((SceneManager.NowSceneID + 1) <= 5) {
			IEnumerator it = GetCommonTextSend ("カメ通常", 0.05f);
			AddTextSend ("UpRefrigerator", it);
			StartCoroutine (textsend ["UpRefrigerator"]);
		}
	}

	public void UpMakoto () {
		AudioController.Play ("タップ");
		IEnumerator it;
		// Stage 6 and stages 8 on use common text. Stage 7 uses stage text: with affection 1 one
		// text is used; otherwise the time capsule Session flag read by UpSoil is set and the
		// other text is used.
		if ((SceneManager.NowSceneID + 1) == 6) {
			it = GetCommonTextSend ("まことSt6", 0.05f);
		} else if ((SceneManager.NowSceneID + 1) == 7) {
			if (PlayerPrefs.GetInt ("まことの親密度", 0) == 1) {
				it = GetStageTextSend ("タイムカプセル出現", false, 0.05f);
			} else {
				Session.SetBoolean ("タイムカプセル", true);
				it = GetStageTextSend ("まことに話しかける", false, 0.05f);
			}
		} else {
			it = GetCommonTextSend ("まことSt8～", 0.05f);
		}
		AddTextSend ("UpRefrigerator", it);
		StartCoroutine (textsend ["UpRefrigerator"]);
	}

	public void UpPC () {
		// Below stage 9 nothing happens, not even the sound.
		if ((SceneManager.NowSceneID + 1) >= 9) {
			AudioController.Play ("タップ");

			IEnumerator it = GetCommonTextSend ("モニターSt9～", 0.05f);
			AddTextSend ("UpPC", it);
			StartCoroutine (textsend ["UpPC"]);
		}
	}

	public void UpPocketTissue () {
		// From stage 20 on the tissue does nothing.
		if ((SceneManager.NowSceneID + 1) <= 19) {
			AudioController.Play ("タップ");
			IEnumerator it = GetCommonTextSend ("ポケットティッシュ通常", 0.05f);
			AddTextSend ("UpPocketTissue", it);
			StartCoroutine (textsend ["UpPocketTissue"]);
		}
	}

	public void UpShelf () {
		AudioController.Play ("タップ");
		IEnumerator it;
		if (Session.GetBoolean("検索結果後", false)) {
			it = GetCommonTextSend ("本棚P以外フラグ回収後", 0.05f);
		} else {
			it = GetCommonTextSend ("本棚通常", 0.05f);
		}
		AddTextSend ("UpShelf", it);
		StartCoroutine (textsend ["UpShelf"]);
	}

	public void UpSearchMachine () {
		// Stages up to 8 and from 10 on get different texts; stage 9 matches neither branch and
		// does nothing.
		if ((SceneManager.NowSceneID + 1) <= 8) {
			AudioController.Play ("タップ");
			IEnumerator it = GetCommonTextSend ("検索機通常", 0.05f);
			AddTextSend ("UpShelf", it);
			StartCoroutine (textsend ["UpShelf"]);
		} else if ((SceneManager.NowSceneID + 1) >= 10) {
			AudioController.Play ("タップ");
			IEnumerator it = GetCommonTextSend ("検索機St9〜", 0.05f);
			AddTextSend ("UpShelf", it);
			StartCoroutine (textsend ["UpShelf"]);
		}
	}

	public void UpIenashi () {
		if ((SceneManager.NowSceneID + 1) >= 11) {
			AudioController.Play ("タップ");
			IEnumerator it = GetCommonTextSend ("伊江梨St11～", 0.05f);
			AddTextSend ("UpIenashi", it);
			StartCoroutine (textsend ["UpIenashi"]);
		}
	}

	public void UpWood () {
		// Active from stage 11 on, except on stage 16.
		if ((SceneManager.NowSceneID + 1) >= 11 && (SceneManager.NowSceneID + 1) != 16) {
			AudioController.Play ("タップ");
			IEnumerator it = GetCommonTextSend ("木通常", 0.05f);
			AddTextSend ("UpWood", it);
			StartCoroutine (textsend ["UpWood"]);
		}
	}

	public void UpSlide () {
		// The up screen switches to Slide on every stage, even on stage 16 where no sound or text
		// follows.
		GetUpScreen.OnUpScreenName ("Slide");
		if ((SceneManager.NowSceneID + 1) != 16) {
			AudioController.Play ("タップ");
			IEnumerator it = GetCommonTextSend ("滑り台通常", 0.05f);
			AddTextSend ("UpSlide", it);
			StartCoroutine (textsend ["UpSlide"]);
		}
	}

	public void UpTire () {
		if ((SceneManager.NowSceneID + 1) != 16) {
			AudioController.Play ("タップ");
			IEnumerator it = GetCommonTextSend ("タイヤ通常", 0.05f);
			AddTextSend ("UpTire", it);
			StartCoroutine (textsend ["UpTire"]);
		}
	}

	public void UpWater () {
		// Active on every stage except 11.
		if ((SceneManager.NowSceneID + 1) != 11) {
			AudioController.Play ("タップ");
			IEnumerator it = GetCommonTextSend ("水道通常", 0.05f);
			AddTextSend ("UpWater", it);
			StartCoroutine (textsend ["UpWater"]);
		}
	}

	public void UpDustBox () {
		if ((SceneManager.NowSceneID + 1) != 11) {
			AudioController.Play ("タップ");
			IEnumerator it = GetCommonTextSend ("くずかご通常", 0.05f);
			AddTextSend ("UpDustBox", it);
			StartCoroutine (textsend ["UpDustBox"]);
		}
	}

	public void UpFountain () {
		if ((SceneManager.NowSceneID + 1) != 16) {
			AudioController.Play ("タップ");
			IEnumerator it = GetCommonTextSend ("噴水通常", 0.05f);
			AddTextSend ("UpFountain", it);
			StartCoroutine (textsend ["UpFountain"]);
		}
	}

	public void UpLavatory () {
		// Active on every stage except 17.
		if ((SceneManager.NowSceneID + 1) != 17) {
			AudioController.Play ("タップ");
			IEnumerator it = GetCommonTextSend ("トイレ通常", 0.05f);
			AddTextSend ("UpLavatory", it);
			StartCoroutine (textsend ["UpLavatory"]);
		}
	}

	public void UpAunt () {
		// Stage 12 has its own text, and stages 13 to 15, 17 and 18 share another. Stage 16,
		// stages below 12 and stages from 19 on do nothing.
		if ((SceneManager.NowSceneID + 1) >= 13 && ((SceneManager.NowSceneID + 1) <= 15 || (SceneManager.NowSceneID + 1) == 17 || (SceneManager.NowSceneID + 1) == 18)) {
			AudioController.Play ("タップ");
			IEnumerator it = GetCommonTextSend ("おばさんSt13～", 0.05f);
			AddTextSend ("UpAunt", it);
			StartCoroutine (textsend ["UpAunt"]);
		} else if ((SceneManager.NowSceneID + 1) == 12) {
			AudioController.Play ("タップ");
			IEnumerator it = GetCommonTextSend ("おばさんSt12", 0.05f);
			AddTextSend ("UpAunt", it);
			StartCoroutine (textsend ["UpAunt"]);
		}
	}

	public void UpParkFlower () {
		if ((SceneManager.NowSceneID + 1) >= 13) {
			AudioController.Play ("タップ");
			IEnumerator it = GetCommonTextSend ("花達St13～", 0.05f);
			AddTextSend ("UpParkFlower", it);
			StartCoroutine (textsend ["UpParkFlower"]);
		}
	}

	public void UpContainer () {
		// Active up to stage 14.
		if ((SceneManager.NowSceneID + 1) <= 14) {
			AudioController.Play ("タップ");
			IEnumerator it = GetCommonTextSend ("コンテナ通常", 0.05f);
			AddTextSend ("UpContainer", it);
			StartCoroutine (textsend ["UpContainer"]);
		}
	}

	public void UpBirdNest () {
		// Stage 14 and stages from 16 on have separate texts; stage 15 and stages below 14 do
		// nothing.
		if ((SceneManager.NowSceneID + 1) == 14) {
			AudioController.Play ("タップ");
			IEnumerator it = GetCommonTextSend ("鳥の巣St14～", 0.05f);
			AddTextSend ("UpBirdNest", it);
			StartCoroutine (textsend ["UpBirdNest"]);
		} else if ((SceneManager.NowSceneID + 1) >= 16) {
			AudioController.Play ("タップ");
			IEnumerator it = GetCommonTextSend ("鳥の巣St16～", 0.05f);
			AddTextSend ("UpBirdNest", it);
			StartCoroutine (textsend ["UpBirdNest"]);
		}
	}

	public void UpPoster () {
		AudioController.Play ("タップ");
		IEnumerator it = GetCommonTextSend ("ポスター通常", 0.05f);
		AddTextSend ("UpPoster", it);
		StartCoroutine (textsend ["UpPoster"]);
	}

	public void UpFreePaper () {
		// From stage 20 on, neither the up screen nor the text is shown.
		if ((SceneManager.NowSceneID + 1) <= 19) {
			AudioController.Play ("タップ");
			GetUpScreen.OnUpScreenName ("FreePaper");
			IEnumerator it = GetCommonTextSend ("フリーペーパー通常", 0.05f);
			AddTextSend ("UpFreePaper", it);
			StartCoroutine (textsend ["UpFreePaper"]);
		}
	}

	public void UpElectronicLock () {
		if ((SceneManager.NowSceneID + 1) >= 15) {
			AudioController.Play("タップ");
			IEnumerator it = GetCommonTextSend ("電子ロックSt15～", 0.05f);
			AddTextSend ("UpElectronicLock", it);
			StartCoroutine (textsend ["UpElectronicLock"]);
		}
	}

	public void UpTerado () {
		// Active from stage 16 on.
		if ((SceneManager.NowSceneID + 1) >= 16) {
			AudioController.Play ("タップ");
			IEnumerator it = GetCommonTextSend ("寺戸St15～", 0.05f);
			AddTextSend ("UpTerado", it);
			StartCoroutine (textsend ["UpTerado"]);
		}
	}

	public void UpYoshioka () {
		// Active only on stage 14.
		if ((SceneManager.NowSceneID + 1) == 14) {
			AudioController.Play ("タップ");
			IEnumerator it = GetCommonTextSend ("吉岡St14", 0.05f);
			AddTextSend ("UpYoshioka", it);
			StartCoroutine (textsend ["UpYoshioka"]);
		}
	}
}
