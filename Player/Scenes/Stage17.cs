using UnityEngine;

namespace Player
{
	public static partial class Scenes
	{
		/// <summary>
		/// Stage 17: the park's four spots (Naokun and the shoes he gets at the play area, his mother who walks in
		/// at the clear, the toilet at the flower beds: Lavatory, whose OnBush opens its close-up); close-ups of the
		/// toilet with the shoes in it (BushShoes: OnShoes), the shoes and the sabouret. The clear is the map's
		/// shrine icon. The tire at the play area (Tire: BaseGameManager.UpTire), the fountain (Fountain:
		/// UpFountain), Terado in the store's parking lot (UpTerado).
		/// Commands: Naokun / Lavatory / Tire / Fountain / Terado `ButtonUp`, BushShoes `OnPress true`.
		/// </summary>
		static void Stage17(StageUI ui)
		{
			GameManager17 manager = ui.Manager<GameManager17>();
			ui.ItemNames("アイテム(靴)");

			ui.Location("公園", "入口");
			GameObject playground = ui.Location("公園", "遊具前");
			Kit.StageObj("Naokun", playground).upevent.Add(new EventDelegate(manager.OnNaokun));
			Kit.At(Kit.StageObj("Shoes", playground, null, false), 0f, -1f);
			StageObjEvent mama = Kit.At(Kit.StageObj("NaokunMama", playground), -3f, 0f);
			TweenPosition walk = mama.gameObject.AddComponent<TweenPosition>();
			walk.from = new Vector3(-3f, 0f, 0f);
			walk.to = new Vector3(-1.5f, 0f, 0f);
			walk.enabled = false;
			TweenColor appear = mama.gameObject.AddComponent<TweenColor>();
			appear.from = new Color(1f, 1f, 1f, 0f);
			appear.enabled = false;
			// Clear of the shoes and of where Naokun's mother walks to.
			Kit.At(Kit.StageObj("Tire", playground), 1.5f, -1.5f).upevent.Add(new EventDelegate(manager.UpTire));
			Kit.StageObj("Fountain", ui.Location("公園", "噴水前")).upevent.Add(new EventDelegate(manager.UpFountain));
			GameObject flowerbed = ui.Location("公園", "花壇前");
			Kit.At(Kit.StageObj("Lavatory", flowerbed), 1.5f, 1f).upevent.Add(new EventDelegate(manager.OnBush));
			// The other places the map moves to (神社 is greyed out until the clear, and then clears the stage).
			ui.Location("自宅", "リビング");
			ui.Location("学校", "校門前");
			ui.Location("ネットカフェ", "ドリンクバー");
			Kit.StageObj("Terado", ui.Location("コンビニ", "駐車場")).upevent.Add(new EventDelegate(manager.UpTerado));

			GameObject bush = ui.UpScreen("Bush");
			Kit.Box(Kit.Trigger("BushShoes", bush, manager.OnShoes).gameObject, 200f, 150f);
			ui.UpScreen("Shoes");
			ui.UpScreen("Sabouret");
		}
	}
}
