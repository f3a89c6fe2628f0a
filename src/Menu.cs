/*
 * Drives the top menu, the two panels it opens (the Shiru panel and the map), and the ad slots
 * that change as they open and close. Opening a panel activates it and plays a clip on this
 * object's Animation, and AnimaAppearanceComp and AnimaDisappearanceComp finish the transitions.
 * Close requests follow one priority: an open Shiru panel first, then an open map, else the menu.
 * Hints run as chained TextWindow coroutines, each text's first line handing its click to the next
 * step.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;

/// <summary>
/// 画面上部にあるメニューオブジェクトにくっつける。
/// </summary>
public class Menu : MonoBehaviour {

	// メニューのオブジェクト
	[SerializeField]
	private GameObject	menuobj;

	// 閉じるボタン
	[SerializeField]
	private	GameObject		closebutton;

	// Applicationみたいな物が表示される場所
	[SerializeField]
	private GameObject[]	applis;
	[SerializeField]
	private	UILabel			stage_label;

	// しるべオブジェクト
	[SerializeField]
	private	ShiruObj	shiruobj;

	// シェアオブジェクト
	[SerializeField]
	private	ShareObj	shareobj;

	// マップアプリオブジェクト
	[SerializeField]
	private	MapAppli	mapappli;

	// しるべとマップの演出用アニメーション
	private	Animation	menu_anima;
	/// <summary>
	/// Only assigned in Init when the stage number is 2 or more, and every hint coroutine reads it.
	/// </summary>
	private	TextData	GetHintText;

	/// <summary>
	/// Holds the scene ID plus one, set by Init. Stage 20 takes a separate hint path.
	/// </summary>
	private	int			stage_number;
	/// <summary>
	/// Set while a hint request runs so OnHint ignores repeat presses. It is cleared when IHitEvent
	/// finishes or the Shiru panel closes.
	/// </summary>
	private	bool		ishint;

	/// <summary>
	/// Text coroutines keyed by tag. ShiruClose stops each one whose key contains ヒント.
	/// </summary>
	protected Dictionary<string, IEnumerator>	textsend = new Dictionary<string, IEnumerator>();
	
	// しるべオブジェクトのアクティブが true ならオン。
	public bool IsShiru{ get{ return shiruobj.IsActive; } }

	// メニューのアクティブの設定
	public bool IsMenu{
		get{ return menuobj.activeSelf; }
		set{ menuobj.SetActive(value); }
	}

	// 閉じるボタンアクティブのプロパティ
	public bool IsCloseButton{
		get { return closebutton.activeSelf; }
		set { closebutton.SetActive(value); }
	}

	void Awake(){
		// The menu starts hidden, and the cached Animation plays every panel clip. The first appli
		// slot is shown and the second hidden.
		if(IsMenu){ IsMenu = false; }
		menu_anima = animation;
		if(applis.Length > 0){
			applis[0].SetActive(true);
			applis[1].SetActive(false);
		}
	}

	public void Init(){
		// For example, scene ID 4 gives stage 5, and the d2 format pads it to 05. On stage 1 the
		// label and hint text stay unset.
		stage_number = SceneManager.NowSceneID + 1;
		if(stage_number >= 2){
			stage_label.text = PublicMethod.StringBuild("STAGE ", stage_number.ToString("d2"));
			GetHintText = GameDataExtension.Data.CommonText;
		}
		if(shiruobj != null){ shiruobj.Init(); }
		if(mapappli != null){ mapappli.Init(); }
	}

	// シェア時にアイコン表示を消すために必要なメソッド
	public void MapIconActive(params string[] iconname){ MapInit(Color.white, iconname); }
	public void MapIconInActive(params string[] iconname){ MapInit(Color.gray, iconname); }
	/// <summary>
	/// White enables each targeted icon's collider and any other color disables it, so gray icons
	/// cannot be tapped. With no names every icon in MapIconList changes, and names missing from it
	/// are skipped.
	/// </summary>
	public void MapInit(Color color, params string[] iconname){
		Dictionary<string, UISprite>	spd = mapappli.MapIconList;
		if(iconname.Length == 0){
			foreach(KeyValuePair<string, UISprite> v in spd){
				v.Value.collider2D.enabled = (color == Color.white);
				v.Value.color = color;
			}
		}
		else{
			for(int i = 0; i < iconname.Length; i++){
				if(spd.ContainsKey(iconname[i])){
					spd[iconname[i]].collider2D.enabled = (color == Color.white);
					spd[iconname[i]].color = color;
				}
			}
		}
	}
	
	// しるべとマップの演出アニメの切り替え用
	private void AppearanceCompleted(){
	}
	private void DisappearanceCompleted(){
	}
	
	// メニューを開く
	public void OnMenu(){
		AudioController.Play("タップ");
		// Closes the upper screen and the text window before opening the menu, then swaps the
		// banner ads for the in-menu rectangle and icon.
		Singleton<UpScreenGroup>.Instance.OnUpScreenClose();

		Singleton<TextWindow>.Instance.OnTextWindowObjClose();
		IsMenu = true;
		Singleton<TextWindow>.Instance.IsObjCollid = true;

		if(Singleton<AdManager>.Instance != null){
			Singleton<AdManager>.Instance.BannerHide(string.Empty);
			Singleton<AdManager>.Instance.RectangleShow("メニュー内レクタングル");
			Singleton<AdManager>.Instance.IconShow("メニュー内アイコン");

		}
	}

	// メニューを閉じる
	public void OnMenuClose(){ MenuCloseToSound(true); }

	// しるべを閉じる処理
	private void ShiruClose(){
		if(Singleton<TextWindow>.Instance != null){
			Singleton<TextWindow>.Instance.OnTextWindowClose();
		}
		shiruobj.IsDecoActive = false;
		shiruobj.IsBackButtonActive = false;
		Singleton<TextWindow>.Instance.IsObjCollid = true;
		HintTransmission();
		foreach(KeyValuePair<string, IEnumerator> v in textsend){
			if(v.Key.Contains("ヒント")){
				StopCoroutine(v.Value);
			}
		}
		ishint = false;
		menu_anima.Play("Shiru終了");
	}

	// しるべが開いていたら閉じ、マップが開いていたら閉じ、どちらでもなければメニューを閉じる処理
	private void MenuCloseToSound(bool isclose = false){
		// 何を表示していたかに対応する
		if(isclose){ AudioController.Play("閉じる"); }
		if(shiruobj.IsActive){
			ShiruClose();
		}
		else if(mapappli.IsActive){
			if(Singleton<TextWindow>.Instance != null){
				Singleton<TextWindow>.Instance.IsActive = false;
			}
			mapappli.IsBackButtonActive = false;
			menu_anima.Play("Map終了");
		}
		else{
			if(Singleton<AdManager>.Instance != null){
				Singleton<AdManager>.Instance.BannerShow("上段バナー");
				Singleton<AdManager>.Instance.BannerShow("下段バナー");
				Singleton<AdManager>.Instance.RectangleHide(string.Empty);
				Singleton<AdManager>.Instance.IconHide();
				Singleton<AdManager>.Instance.NendInterstitialShow();
			}
			// The menu hides, and IsObjCollid is cleared, only after a 0.05 second wait.
			StartCoroutine(PublicMethod.WaitMethod(0.05f, () => {
				IsMenu = false;
				Singleton<TextWindow>.Instance.IsObjCollid = false;
			}));
		}
	}

	// メニュー開閉判定のメソッド
	public void OnMenuCloseToSound(){
		AudioController.Play("タップ");
		OnMenuClose();
	}
	/// <summary>
	/// Runs the same close path without the close sound. The tap sound plays only when closesound
	/// is true.
	/// </summary>
	public void MenuClose(bool closesound){
		if(closesound){ AudioController.Play("タップ"); }
		MenuCloseToSound(false);
	}

	// メニューの閉じるボタンを押した場合の処理
	public void MenuObjClose(){
		// しるべが開いていたら閉じ、マップが開いていたら閉じ、どちらでもなければメニューを閉じる処理
		if(shiruobj.IsActive){
			ShiruClose();
		}
		else if(mapappli.IsActive){
			if(Singleton<TextWindow>.Instance != null){
				Singleton<TextWindow>.Instance.IsActive = false;
			}
			mapappli.IsBackButtonActive = false;
			menu_anima.Play("Map終了");
		}
		else{
			if(Singleton<AdManager>.Instance != null){
				Singleton<AdManager>.Instance.BannerShow("上段バナー");
				Singleton<AdManager>.Instance.BannerShow("下段バナー");
				Singleton<AdManager>.Instance.RectangleHide(string.Empty);
				Singleton<AdManager>.Instance.IconHide();
				Singleton<AdManager>.Instance.NendInterstitialShow();
			}
			IsMenu = false;
		}
	}

	// メニューから画面移動するメソッド
	public void OnStageSelect(){
		if(Singleton<AdManager>.Instance != null){
			Singleton<AdManager>.Instance.IconHide();
		}
		Singleton<StageClear>.Instance.OnStageSelect();
	}
	public void OnMoreApp(){ Singleton<StageClear>.Instance.OnMoreApp(); }
	public void OnShare(){ Singleton<StageClear>.Instance.OnShare(); }
	public void OnShareClose(){ Singleton<StageClear>.Instance.OnShareClose(); }
	public void OnReport(){ Singleton<StageClear>.Instance.OnReport(); }
	
	// しるべとマップのオンオフ
	#region Map,Shiru
	// Mapの演出開始
	public void OnMapAppearance(){
		AudioController.Play("タップ");
		if(Singleton<AdManager>.Instance != null){
			Singleton<AdManager>.Instance.RectangleHide(string.Empty);
			Singleton<AdManager>.Instance.IconHide();
		}
		IsCloseButton = false;
		mapappli.IsActive = true;
		menu_anima.Play("Map起動");
	}

	// しるべの演出開始
	public void OnShiruAppearance(){
		AudioController.Play("タップ");
		if(Singleton<AdManager>.Instance != null){
			Singleton<AdManager>.Instance.RectangleHide(string.Empty);
			Singleton<AdManager>.Instance.IconHide();
		}
		IsCloseButton = false;
		shiruobj.IsActive = true;
		menu_anima.Play("Shiru起動");
	}

	// しるべを起動した時に演出アニメの負荷を低減するため
	public void ShiruAppearance(){
		IsMenu = true;
		IsCloseButton = false;
		shiruobj.IsActive = true;
		shiruobj.IsDecoMikeActive = true;
		shiruobj.BgLoaclScale = Vector3.one;
	}

	// しるべを閉じた時に演出アニメの負荷を低減するため
	public void ShiruDisappearance(){
		IsMenu = false;
		IsCloseButton = true;
		shiruobj.IsActive = false;
		shiruobj.IsDecoMikeActive = false;
		// Vector3.up + Vector3.forward is (0, 1, 1), a zero x scale that collapses the background
		// horizontally. It matches the state ShiruObj.Init sets.
		shiruobj.BgLoaclScale = Vector3.up + Vector3.forward;
	}

	// マップを起動した時に演出アニメの負荷を低減するため
	public void MapAppearance(){
		IsMenu = true;
		IsCloseButton = false;
		mapappli.IsActive = true;
		mapappli.BgLoaclScale = Vector3.one;
	}

	// マップを閉じた時に演出アニメの負荷を低減するため
	public void MapDisappearance(){
		IsMenu = false;
		IsCloseButton = true;
		mapappli.IsActive = false;
		mapappli.BgLoaclScale = Vector3.up + Vector3.forward;
	}
	// しるべとマップの演出アニメの切り替え用
	private void AnimaAppearanceComp(){
		if(shiruobj.IsActive){
			shiruobj.IsDecoActive = true;
			shiruobj.IsBackButtonActive = true;
		}
		else if(mapappli.IsActive){
			mapappli.IsBackButtonActive = true;
		}
	}
	/// <summary>
	/// Deactivates whichever panel is open, Shiru first, then restores the menu close button and
	/// the in-menu rectangle and icon ads.
	/// </summary>
	private void AnimaDisappearanceComp(){
		if(shiruobj.IsActive){
			shiruobj.IsActive = false;
		}
		else if(mapappli.IsActive){
			mapappli.IsActive = false;
		}

		IsCloseButton = true;
		if(Singleton<AdManager>.Instance != null){
			Singleton<AdManager>.Instance.RectangleShow("メニュー内レクタングル");
			Singleton<AdManager>.Instance.IconShow("メニュー内アイコン");
		}
	}
	#endregion // Map,Shiru

	#region Hint
	// ヒントの開始
	public void OnHint(){
		if(ishint){ return; }
		ishint = true;
		// The press count persists in PlayerPrefs and grows by one per accepted press, so a stored
		// 3 becomes 4. HintTransmission sends this value.
		int pushhintcount = PlayerPrefs.GetInt("ヒント押した回数", 0);
		pushhintcount++;
		PlayerPrefs.SetInt("ヒント押した回数", pushhintcount);
		
		AudioController.Play("タップ");
		if(Singleton<TextWindow>.Instance != null){
			Singleton<TextWindow>.Instance.IsActive = true;
		}

		StartCoroutine(IHitEvent());
	}

	// ヒントが提示された回数をサーバーに送る。
	private void HintTransmission(){
		int	pushhintcount = PlayerPrefs.GetInt("ヒント押した回数", 0);
		// The count is sent under the key hintnum through ActTransmission, with false as the first
		// argument.
		ActTransmission.PostData hint_push = new ActTransmission.PostData("hintnum", pushhintcount);
		StartCoroutine(ActTransmission.DataTransmission.LogToServer(false, hint_push));
	}

	// ヒントを提示する処理
	private IEnumerator IHitEvent(){
		// Stage 20 shows its single hint text with no click event, so the later hints never start.
		// Other stages show the lead-in text, whose first line starts IHint1 on click.
		if(stage_number == 20){
			List<TextData.Data.Content.Line> data = GetHintText.GetText((int)TextData.Data.ORDER.ヒント, "ヒント20-1");
			// Both branches store the coroutine under the same tag so ShiruClose can stop it. The
			// close button reappears when the text ends.
			AddTextSend("ヒント1の前", GetCommonTextSend(data, endmethod: () => {
				Singleton<TextWindow>.Instance.IsCloseButtonActive = true;
			}));
			yield return StartCoroutine(textsend["ヒント1の前"]);
		}
		else{
			List<TextData.Data.Content.Line> data = GetHintText.GetText((int)TextData.Data.ORDER.ヒント, "ヒント1の前");
			// data must hold at least one line, since the first line carries the click event.
			data[0].ClickEvent = IHint1;
			AddTextSend("ヒント1の前", GetCommonTextSend(data, endmethod: () => {
				Singleton<TextWindow>.Instance.IsCloseButtonActive = true;
			}));

			yield return StartCoroutine(textsend["ヒント1の前"]);
		}
		ishint = false;
		yield break;
	}

	// ヒント1のすぐ前
	private IEnumerator IHint1(){
		// The close button stays hidden while the first stage hint shows, until IHintMiddle's text
		// ends.
		Singleton<TextWindow>.Instance.IsCloseButtonActive = false;
		
		// The tag is built from the word, the stage number and the -1 suffix.
		string hinttag = PublicMethod.StringBuild("ヒント", stage_number, "-1");
		List<TextData.Data.Content.Line> data = GetHintText.GetText((int)TextData.Data.ORDER.ヒント, hinttag);
		data[0].ClickEvent = IHintMiddle;
		yield return StartCoroutine(GetCommonTextSend(data, endmethod: null));
	}
	
	// ヒント1と2のすぐ間
	private IEnumerator IHintMiddle(){
		List<TextData.Data.Content.Line> data = GetHintText.GetText((int)TextData.Data.ORDER.ヒント, "ヒント1と2の間");
		data[0].ClickEvent = IHint2;
		yield return StartCoroutine(GetCommonTextSend(data, endmethod: () => {
			Singleton<TextWindow>.Instance.IsCloseButtonActive = true;
		}));
	}

	// ヒント2のすぐ次
	private IEnumerator IHint2(){
		Singleton<TextWindow>.Instance.IsCloseButtonActive = false;
		
		string hinttag = PublicMethod.StringBuild("ヒント", stage_number, "-2");
		List<TextData.Data.Content.Line> data = GetHintText.GetText((int)TextData.Data.ORDER.ヒント, hinttag);
		yield return StartCoroutine(GetCommonTextSend(data, endmethod: null));
	}
	#endregion // Hint

	// テキストを送る時のメソッド
	protected IEnumerator GetCommonTextSend(List< TextData.Data.Content.Line > data, float sendtime = 0.05f, System.Action endmethod = null){
		// Returns TextWindow's HintSend enumerator without starting it. Callers pass it to
		// StartCoroutine or store it through AddTextSend.
		return Singleton<TextWindow>.Instance.HintSend(data, sendtime, endmethod);
	}
	protected IEnumerator GetCommonTextSend(string texttag, float sendtime = 0.05f){
		List< TextData.Data.Content.Line > data = GameDataExtension.Data.CommonText.GetText((int)TextData.Data.ORDER.ヒント, texttag);
		return GetCommonTextSend(data, sendtime);
	}

	// TextSendプロパティにアクセスする用
	protected void AddTextSend(string texttag, IEnumerator sendmethod){
		// A new tag is added. An existing tag is replaced only when the hash codes of the stored
		// and new enumerators differ.
		if(!textsend.ContainsKey(texttag)){
			textsend.Add(texttag, sendmethod);
		}
		else if(textsend[texttag].GetHashCode() != sendmethod.GetHashCode()){
			textsend[texttag] = sendmethod;// 毎回上書きしておく。
		}
	}

	[System.Serializable]
	public class ShiruObj
	{
		// しるべ本体オブジェクト
		[SerializeField]
		private	GameObject		shiruobj;

		// Shiruのサイズ表示
		[SerializeField]
		private	Transform		bg;
		[SerializeField]
		private	GameObject		mike; // しるべのマイク
		[SerializeField]
		private GameObject		hintbutton; // ヒントボタン
		[SerializeField]
		private	GameObject		closebutton; // しるべの閉じるボタン

		// 自分
		public	Transform		CacheTransform{ get; private set; }

		// しるべのアクティブのプロパティ
		public bool IsActive{
			get{ return shiruobj.activeSelf; }
			set{
				// Like the map, the panel's visibility is mirrored into AdManager.IsExclusion.
				AdManager.IsExclusion = value;
				shiruobj.SetActive(value);
			}
		}

		// しるべのデコが表示されるアクティブのプロパティ　マイクとヒントボタン
		public bool IsDecoActive{
			// Toggles the mike and the hint button together, but the getter reads only the mike.
			get{ return mike.activeSelf; }
			set{
				mike.SetActive(value);
				hintbutton.SetActive(value);
			}
		}

		// しるべに戻るボタン表示
		public bool IsBackButtonActive{
			get{ return closebutton.activeSelf; }
			set{ closebutton.SetActive(value); }
		}

		// しるべのマイクデコアクティブ
		public bool IsDecoMikeActive{
			get{ return mike.activeSelf; }
			set{ mike.SetActive(value); }
		}

		// しるべのサイズ変更（演出）
		public Vector3 BgLoaclScale{
			get{ return bg.localScale; }
			set{ bg.localScale = value; }
		}

		// しるべの初期化
		public void Init(){
			if(IsActive){ IsActive = false; }
			if(IsBackButtonActive){ IsBackButtonActive = false; }
			// Starts collapsed at (0, 1, 1) so ShiruAppearance can restore it to full scale.
			BgLoaclScale = Vector3.up + Vector3.forward;
		}
	}

	[System.Serializable]
	public class ShareObj
	{
		[SerializeField]
		private	GameObject	shareobj;

		// シェア枠
		public bool IsActive{
			get{ return shareobj.activeSelf; }
			set{ shareobj.SetActive(value); }
		}
	}
}
