/*
 * Runs a PC stage in which tapping file icons shows one file image at a time, and a password input
 * unlocks the last file to clear the stage. Init caches the ienashi tweens, the five up-screen
 * images in a fixed index order, and the first UIInput under the Pass image, then IFade starts
 * EventStrat, whose tween completion restores input. SetText registers each text in textsend, and
 * each tap handler stops all six texts, re-registers its own and starts it. Once the password flag
 * is set, the file handlers and the OK handler return at once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class GameManager08 : BaseGameManager
{

	// Tween
	private struct TweenObj
	{
		public Transform transform;
		public SpriteRenderer render;
		public TweenPosition pos;
		public TweenColor color;
	}
	/// <summary>
	/// Holds the sprite's transform, renderer and two tweens so they are looked up once in Init.
	/// </summary>
	private TweenObj ienashi = new TweenObj();

	private List<GameObject> imagelist = new List<GameObject>();
	private UIInput pass;

	protected override IEnumerator Init ()
	{
		GetStageGroup.SetLocation("ネットカフェ");
		GetStageGroup.ActiveStage("ドリンクバー");
		
		// テキスト・UI操作禁止
		GetTextWindow.IsUICollid = true;
		GetTextWindow.IsObjCollid = true;
		GetUI.GetToolBar.IsToolBarInActive (ToolBar.Type.Bottom);
		
		// Tween
		ienashi = new TweenObj();
		ienashi.render	= StageGroup.GetStageObject("Ienashi").GetComponent <SpriteRenderer>();
		ienashi.transform = ienashi.render.transform;
		ienashi.pos	 	= ienashi.render.GetComponent <TweenPosition>();
		ienashi.color 	= ienashi.render.GetComponent <TweenColor>();
		// When the opening tween finishes, the toolbar and all input come back; EventStrat keeps
		// them off until then.
		EventDelegate.Callback onfinish = new EventDelegate.Callback (() => {
			GetUI.GetToolBar.IsToolBarActive (ToolBar.Type.Bottom);
			GetTextWindow.IsUICollid = false;
			GetTextWindow.IsObjCollid = false;
		});
		ienashi.color.SetOnFinished (onfinish);

		// Index order matters: FileActive uses 0 Ghost, 1 Disease, 2 War, 3 Garden and 4 Pass.
		imagelist.Add (UpScreenGroup.GetUpObject ("Ghost"));
		imagelist.Add (UpScreenGroup.GetUpObject ("Disease"));
		imagelist.Add (UpScreenGroup.GetUpObject ("War"));
		imagelist.Add (UpScreenGroup.GetUpObject ("Garden"));
		imagelist.Add (UpScreenGroup.GetUpObject ("Pass"));
		Transform cache_pass = imagelist[imagelist.Count - 1].transform;
		// Children are sorted by name and the loop keeps the first that has a UIInput, so pass
		// stays null if none has one.
		IEnumerable<UIInput> query = 
				from child in cache_pass.Cast<Transform>().OrderBy (t => t.name)
				let input = child.GetComponent <UIInput>()
				where input != null
				select input;
		foreach (UIInput input in query) {
			pass = input;
			break;
		}
		yield return null;
	}
	
	protected override IEnumerator IFade ()
	{
		// Menu
		GetUI.GetMenu.MapIconInActive();
		GetUI.GetMenu.MapIconActive("自宅", "学校", "ネットカフェ");
		
		yield return StartCoroutine (base.IFade ());
		
		// Ad
		if (AdManager.Instance != null) {
			AdManager.Instance.BannerShow("上段バナー");
			AdManager.Instance.BannerShow("下段バナー");
		}
		
		// 最初のテキスト
		StartCoroutine (EventStrat());
	}
	
	/// <summary>
	/// Registers one text enumerator per key so that StopSendMethod finds every key it stops in
	/// textsend.
	/// </summary>
	protected override void SetText ()
	{
		SetPCText ();
		SetGhostText ();
		SetDiseaseText ();
		SetWarText ();
		SetGardenText ();
		SetPassCancelText ();
	}

	private IEnumerator EventStrat ()
	{
		// 最初のテキスト
		List<TextData.Data.Content.Line> data = GetStageText.GetText ("ステージ開始イベント");
		yield return StartCoroutine (GetTextWindow.TextSend (data, 0.05f, false, true));
		GetUI.GetToolBar.IsToolBarInActive (ToolBar.Type.Bottom);
		
		// ステージスタートイベント
		GetTextWindow.IsUICollid = true;
		GetTextWindow.IsObjCollid = true;
		Vector3 scale = ienashi.transform.localScale;
		scale.x = -1f;
		ienashi.transform.localScale = scale;
		ienashi.pos.Play ();
		ienashi.color.Play ();
	}
	private IEnumerator IStageClear ()
	{
		GetTextWindow.IsUICollid = true;
		GetTextWindow.IsObjCollid = true;
		List<TextData.Data.Content.Line> data = GetStageText.GetText ("パスワードが正解");
		// Sets IFileOpen as the click event of the first line in the list GetText returns.
		data [0].ClickEvent = IFileOpen;
		yield return StartCoroutine (GetStageTextSend ("パスワードが正解", false, 0.05f));
		GetStageClear.EventStart(null);
	}


	public override void OnItem (ItemBox itembox)
	{
		Session.SetBoolean (itembox.ItemName, itembox.IsActiveFrame);
	}

	public override void ItemUpScreen (ItemBox itembox)
	{
	}


	public void OnPC ()
	{
		AudioController.Play("タップ");
		GetUpScreen.OnUpScreenName ("PC");
		// Stops every registered text and then re-creates this one, because an iterator that has
		// already run cannot be started again.
		StopSendMethod ();
		SetPCText ();
		StartCoroutine (textsend ["モニターをタップ"]);
	}

	public void OnGhostFile ()
	{
		if (Session.GetBoolean ("ファイルオープン", false))
			return;
		AudioController.Play("タップ");
		FileActive (0);

		StopSendMethod ();
		SetGhostText ();
		StartCoroutine (textsend ["幽霊ファイルをタップ"]);
	}
	
	public void OnDiseaseFile ()
	{
		if (Session.GetBoolean ("ファイルオープン", false))
			return;
		AudioController.Play("タップ");
		FileActive (1);

		StopSendMethod ();
		SetDiseaseText ();
		StartCoroutine (textsend ["病気ファイルをタップ"]);
	}
	
	public void OnWarFile ()
	{
		if (Session.GetBoolean ("ファイルオープン", false))
			return;
		AudioController.Play("タップ");
		FileActive (2);
		
		StopSendMethod ();
		SetWarText ();
		StartCoroutine (textsend ["戦争ファイルをタップ"]);
	}
	
	public void OnGardenFile ()
	{
		if (Session.GetBoolean ("ファイルオープン", false))
			return;
		AudioController.Play("タップ");
		// The locked file shows index 4, the password image, rather than Garden; Garden at index 3
		// appears only through IFileOpen after the right code.
		FileActive (4);
		
		StopSendMethod ();
		SetGardenText ();
		StartCoroutine (textsend ["鍵付きファイルをタップ"]);
	}
	
	public void OnInputPassOK ()
	{
		if (Session.GetBoolean ("ファイルオープン", false))
			return;
		StopSendMethod ();
		// The label must match the code exactly; a match sets the flag that locks out every file
		// handler and this one.
		if (pass.label.text == "4823") {
			AudioController.Play("解錠");
			Session.SetBoolean ("ファイルオープン", true);
			StartCoroutine (IStageClear ());
		}else {
			AudioController.Play("タップ");
			SetPassCancelText ();
			StartCoroutine (textsend ["パスワードが間違ってる"]);
		}
	}

	private IEnumerator IFileOpen ()
	{
		FileActive (3);
		yield return null;
	}
	private void FileActive (int id)
	{
		// Activates only the entry whose index equals id; an id outside 0 to 4 hides all of them.
		for (int i = 0; i < imagelist.Count; ++i) {
			imagelist [i].SetActive (i == id);
		}
	}
	
	private void SetPCText ()
	{
		IEnumerator cor = GetStageTextSend ("モニターをタップ", true, 0.05f);
		AddTextSend ("モニターをタップ", cor);
	}
	private void SetGhostText ()
	{
		IEnumerator cor = GetStageTextSend ("幽霊ファイルをタップ", true, 0.05f);
		AddTextSend ("幽霊ファイルをタップ", cor);
	}
	private void SetDiseaseText ()
	{
		IEnumerator cor = GetStageTextSend ("病気ファイルをタップ", true, 0.05f);
		AddTextSend ("病気ファイルをタップ", cor);
	}
	
	private void SetWarText ()
	{
		IEnumerator cor = GetStageTextSend ("戦争ファイルをタップ", true, 0.05f);
		AddTextSend ("戦争ファイルをタップ", cor);
	}
	private void SetGardenText ()
	{
		IEnumerator cor = GetStageTextSend ("鍵付きファイルをタップ", true, 0.05f);
		AddTextSend ("鍵付きファイルをタップ", cor);
	}
	private void SetPassCancelText ()
	{
		IEnumerator cor = GetStageTextSend ("パスワードが間違ってる", true, 0.05f);
		AddTextSend ("パスワードが間違ってる", cor);
	}
	private void StopSendMethod ()
	{
		StopCoroutine (textsend ["モニターをタップ"]);
		StopCoroutine (textsend ["幽霊ファイルをタップ"]);
		StopCoroutine (textsend ["病気ファイルをタップ"]);
		StopCoroutine (textsend ["戦争ファイルをタップ"]);
		StopCoroutine (textsend ["鍵付きファイルをタップ"]);
		StopCoroutine (textsend ["パスワードが間違ってる"]);
	}

}
