/*
 * Runs one park stage as a chain of Session flags. OnStageMoveed records visits, and after all
 * four spots are seen, a return to 遊具前 starts the smell-tracking text. A Naokun tap with the right
 * flags then sets においを覚えた, a later move to 花壇前 marks the toilet suspicious, and OnBush and OnShoes
 * lead to the shoes item. Tapping Naokun with that item active runs IStageClear, which leaves only
 * the shrine map icon enabled so OnShrine can start the clear.
 */
using UnityEngine;
using System.Collections;

public class GameManager17 : BaseGameManager {

	GameObject shoes;
	TweenObj naokun_mama;

	/// <summary>
	/// Caches naokun_mama and shoes; INaokunManaMove and IStageClear use them without null checks,
	/// so both stage objects must exist.
	/// </summary>
	protected override IEnumerator Init () {
		// ステージをゲット
		GetStageGroup.SetLocation("公園");		// 現在地
		GetStageGroup.ActiveStage("遊具前");	// ステージ

		// ツールバー調整(無)
		GetUI.GetToolBar.IsToolBarInActive(ToolBar.Type.Bottom);

		naokun_mama = GetTweenObj(StageGroup.GetStageObject("NaokunMama"));

		shoes = StageGroup.GetStageObject("Shoes");

		yield return null;
	}
		
	protected override IEnumerator IFade() {

		// マップアイコン
		GetUI.GetMenu.MapIconActive();
		// All map icons are enabled, then the shrine icon alone is disabled; IStageClear reverses
		// this.
		GetUI.GetMenu.MapIconInActive("神社");

		yield return StartCoroutine(base.IFade());

		if(Singleton<AdManager>.Instance != null) {
			Singleton<AdManager>.Instance.BannerShow("上段バナー");
			Singleton<AdManager>.Instance.BannerShow("下段バナー");
		}

		StartCoroutine(EventStrat());
	}

	protected override void SetText() {
	}

	IEnumerator EventStrat() {
		GetTextWindow.IsUICollid = true;
		GetTextWindow.IsObjCollid = true;

		yield return StartCoroutine(GetStageTextSend("ステージ開始イベント"));

		// Only IsUICollid is cleared afterwards; IsObjCollid stays true.
		GetTextWindow.IsUICollid = false;
	}

	IEnumerator IStageClear() {
		GetTextWindow.IsUICollid = true;
		GetTextWindow.IsObjCollid = true;

		GetItem.ItemUsed("アイテム(靴)");
		shoes.SetActive(true);

		var texts = GetStageText.GetText("靴をアクティブにしてなおくんに話しかける");
		// Coroutines go on entries 1, 3 and 4, so the list needs at least five entries; entry 3
		// opens the Sabouret up-screen that entry 4 closes.
		texts [1].ClickEvent = INaokunManaMove;
		texts [3].ClickEvent = IGetSabouret;
		texts [4].ClickEvent = ICloseSabouret;
		yield return StartCoroutine(GetStageTextSend(texts));

		GetTextWindow.IsUICollid = true;
		GetTextWindow.IsObjCollid = true;

		// マップアイコン
		GetUI.GetMenu.MapIconInActive();
		GetUI.GetMenu.MapIconActive("神社");

		// The callback shows the map after the icon switch, so only the shrine icon is active when
		// it appears.
		yield return StartCoroutine(GetFade.TransFade(0.25f, () => {
			GetUI.GetMenu.MapAppearance();
			GetTextWindow.IsUICollid = false;
			GetTextWindow.IsObjCollid = true;
		}));

	}

	public override void OnShrine(System.Action action) {
		GetStageClear.EventStart(null);
	}


	IEnumerator INaokunManaMove () {

		naokun_mama.pos.Play();
		naokun_mama.color.Play();

		yield return null;
	}
	IEnumerator IGetSabouret () {
		GetUpScreen.OnUpScreenName ("Sabouret");
		GetTextWindow.IsCloseButtonActive = false;
		GetTextWindow.IsUICollid = true;
		GetTextWindow.IsObjCollid = true;

		yield return null;
	}

	IEnumerator ICloseSabouret () {
		GetUpScreen.UpScreenObjClose ();
		GetTextWindow.IsCloseButtonActive = false;
		GetTextWindow.IsUICollid = true;
		GetTextWindow.IsObjCollid = true;

		yield return null;
	}


	public override void OnItem (ItemBox itembox) {
		// Stores each box's active-frame state under its ItemName, which is what getNaokun reads
		// for the shoes item.
		Session.SetBoolean(itembox.ItemName, itembox.IsActiveFrame);
	}

	public override void ItemUpScreen (ItemBox itembox) {
		if (itembox.ItemName.Contains("靴")) {
			StartCoroutine(GetCommonTextSend("靴アップ"));
		}
	}

	bool toiletSuspicious {
		get {
			return Session.GetBoolean ("トイレがあやしい", false);
		}
	}
	bool shoesGet {
		get {
			return Session.GetBoolean ("靴ゲット", false);
		}
	}
	public void OnBush () {
		AudioController.Play ("タップ");
		// Example: after the 花壇前 move sets the suspicious flag and before OnShoes sets 靴ゲット, the
		// bush up-screen opens; otherwise the common text plays.
		if (toiletSuspicious && !shoesGet) {
			GetUpScreen.OnUpScreenName ("Bush");
			StartCoroutine(GetStageTextSend ("トイレをタップ", true));
		} else {
			StartCoroutine(GetCommonTextSend ("トイレ通常"));
		}
	}

	bool tiret {
		get {
			return Session.GetBoolean ("チレット押した", false);
		}
	}
	public void OnShoes () {
		if (tiret) {
			GetItem.FellowInit ("Cat");
			Session.SetBoolean ("靴ゲット", true);
			StartCoroutine (IGetShoes ());
		}
	}
	IEnumerator IGetShoes () {
		GetTextWindow.IsUICollid = true;
		GetTextWindow.IsObjCollid = true;

		yield return StartCoroutine(GetStageTextSend("チレットをアクティブにして靴をタップ"));

		GetTextWindow.IsUICollid = true;
		GetTextWindow.IsObjCollid = true;

		GetItem.OnItemGetTwoString ("アイテム(靴)", "Shoes");
		GetUpScreen.OnUpScreenName ("Shoes");
		yield return StartCoroutine(GetStageTextSend("靴ゲット",true));

		GetTextWindow.IsUICollid = false;
		GetTextWindow.IsObjCollid = true;
	}

	bool getNaokun {
		get {
			return Session.GetBoolean ("アイテム(靴)");
		}
	}
	public void OnNaokun () {
		AudioController.Play ("タップ");
		// The shoes-item check comes first, so once that item is active the clear runs even if the
		// smell flags also hold.
		if (getNaokun) {
			StartCoroutine (IStageClear ());
		} else if (hint && tiroGet) {
			GetItem.FellowInit ("Dog");
			Session.SetBoolean ("においを覚えた", true);
			StartCoroutine(GetStageTextSend ("チロをアクティブにしてなおくんをタップ"));
		} else {
			StartCoroutine(GetCommonTextSend ("なおくんSt17"));
		}
	}

	bool hint {
		get {
			return Session.GetBoolean ("においを辿る", false);
		}
	}
	bool tiroGet {
		get {
			return Session.GetBoolean ("チロ押した", false);
		}
	}

	public override void OnStageMoveed () {
		base.OnStageMoveed ();
		// Until the all-visited flag exists, each move stores Location plus に移動1; it only counts
		// if that matches a locs entry exactly.
		if (!Session.GetBoolean ("全ステージ移動1", false)) {
			string loc = PublicMethod.StringBuild (GetStageGroup.Location, "に移動1");
			Session.SetBoolean (loc, true);

			string[] locs = {
				"公園の入口に移動1",
				"公園の遊具前に移動1",
				"公園の噴水前に移動1",
				"公園の花壇前に移動1"
			};
			// check starts true and is ANDed with each flag. Example: visiting 入口, 遊具前, 噴水前, then
			// 花壇前 sets 全ステージ移動1 on the fourth move; tracking needs a later move to 遊具前.
			bool check = true;
			for (int i = 0; i < locs.Length; i++) {
				check &= Session.GetBoolean (locs [i], false);
			}

			if (check) {
				Session.SetBoolean ("全ステージ移動1", true);
			}
		} else {
			// Setting においを辿る first keeps the tracking text from playing on later 遊具前 moves.
			if (!hint && GetStageGroup.Location.Contains("遊具前")) {
				Session.SetBoolean ("においを辿る", true);
				StartCoroutine (ITrackingSmell ());
			}
		}

		// Checked on every move, independent of the branch above; !toiletSuspicious keeps the
		// discovery text from repeating.
		if (Session.GetBoolean ("においを覚えた", false) && GetStageGroup.Location.Contains("花壇前") && !toiletSuspicious) {
			AudioController.Play ("ひらめき");
			Session.SetBoolean ("トイレがあやしい", true);
			StartCoroutine(GetStageTextSend("花壇前に移動", true));
		}
	}
	IEnumerator ITrackingSmell () {
		GetTextWindow.IsUICollid = true;
		GetTextWindow.IsObjCollid = true;
		yield return StartCoroutine(GetStageTextSend("遊具前に戻ってきた"));
		GetTextWindow.IsUICollid = false;
	}
}
