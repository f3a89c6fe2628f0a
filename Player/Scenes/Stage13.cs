using UnityEngine;

namespace Player
{
	public static partial class Scenes
	{
		/// <summary>
		/// Stage 13, the convenience store: at the front the nest (tapped: BaseGameManager.UpBirdNest, silent on this
		/// stage, then GameManager13.OnBirdNest), the college students (OnCollegeStudents) and the aunt (UpAunt); the
		/// one-yen coin inside, one arrow step on (OnCoin with itself); the selfie stick's close-up with its loose
		/// screw OffScrew (OnScrew) and the tightened one, the coin's and the nest's close-ups. Where the map leads:
		/// the living room at home with the TV (UpTV), the school gate with the soil (UpSoil and its close-up), the
		/// drink bar, the park entrance and the parking lot (empty). The poster at the front: UpPoster.
		/// Commands: BirdNest / CollegeStudents / Aunt / Poster / Coin / TV / Soil `ButtonUp`, OffScrew OnPress true.
		/// </summary>
		static void Stage13(StageUI ui)
		{
			GameManager13 manager = ui.Manager<GameManager13>();
			GameObject front = ui.Location("コンビニ", "店頭");
			StageObjEvent nest = Kit.At(Kit.StageObj("BirdNest", front), 0f, 2f);
			nest.upevent.Add(new EventDelegate(manager.UpBirdNest));
			nest.upevent.Add(new EventDelegate(manager.OnBirdNest));
			Kit.At(Kit.StageObj("CollegeStudents", front), 0f, -1f).upevent.Add(new EventDelegate(manager.OnCollegeStudents));
			Kit.At(Kit.StageObj("Aunt", front), -1.8f, 0.5f).upevent.Add(new EventDelegate(manager.UpAunt));
			Kit.At(Kit.StageObj("Poster", front), 1.8f, 0.5f).upevent.Add(new EventDelegate(manager.UpPoster));
			GameObject inside = ui.Location("コンビニ", "店内");
			StageObjEvent coin = Kit.At(Kit.StageObj("Coin", inside, "オブジェ(1円玉)"), 1f, -2f);
			coin.upevent.Add(new EventDelegate(() => manager.OnCoin(coin.gameObject)));
			Kit.At(Kit.StageObj("TV", ui.Location("自宅", "リビング")), 0f, 1f).upevent.Add(new EventDelegate(manager.UpTV));
			StageObjEvent soil = Kit.At(Kit.StageObj("Soil", ui.Location("学校", "校門前")), 0f, -1f);
			soil.upevent.Add(new EventDelegate(manager.UpSoil));
			soil.upevent.Add(new EventDelegate(() => UpScreenGroup.Instance.OnUpScreenName("Soil")));
			// Where the ネットカフェ, 公園 and コンビニ map icons lead.
			ui.Location("ネットカフェ", "ドリンクバー");
			ui.Location("公園", "入口");
			ui.Location("コンビニ", "駐車場");

			GameObject stick = ui.UpScreen("SelfieStick");
			CloseUpButton("OffScrew", stick, 0f, 100f, manager.OnScrew);
			Kit.Trigger("OnScrew", stick, null, false);
			ui.UpScreen("Coin");
			ui.UpScreen("BirdNest");
			ui.UpScreen("Soil");
			ui.ItemNames("アイテム(自撮り棒)", "アイテム(1円玉)");
		}
	}
}
