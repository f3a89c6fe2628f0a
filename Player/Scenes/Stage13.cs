using UnityEngine;

namespace Player
{
	public static partial class Scenes
	{
		/// <summary>
		/// Stage 13, the convenience store: the nest and the college students at the front, the one-yen coin
		/// inside (one arrow step on); the selfie stick's close-up with its loose and tightened screw, the
		/// coin's and the nest's close-ups.
		/// </summary>
		static void Stage13(StageUI ui)
		{
			GameManager13 manager = ui.Manager<GameManager13>();
			GameObject front = ui.Location("コンビニ", "店頭");
			Kit.At(Kit.StageObj("BirdNest", front), 0f, 2f).upevent.Add(new EventDelegate(manager.OnBirdNest));
			Kit.At(Kit.StageObj("CollegeStudents", front), 0f, -1f).upevent.Add(new EventDelegate(manager.OnCollegeStudents));
			GameObject inside = ui.Location("コンビニ", "店内");
			StageObjEvent coin = Kit.At(Kit.StageObj("Coin", inside, "オブジェ(1円玉)"), 1f, -2f);
			coin.upevent.Add(new EventDelegate(() => manager.OnCoin(coin.gameObject)));

			GameObject stick = ui.UpScreen("SelfieStick");
			Kit.Trigger("OffScrew", stick, manager.OnScrew);
			Kit.Trigger("OnScrew", stick, null, false);
			ui.UpScreen("Coin");
			ui.UpScreen("BirdNest");
			ui.ItemNames("アイテム(自撮り棒)", "アイテム(1円玉)");
		}
	}
}
