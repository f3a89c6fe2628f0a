using UnityEngine;

namespace Player
{
	public static partial class Scenes
	{
		/// <summary>
		/// Stage 15, the convenience store: at the front the stepladder (tapped: GameManager15.OnCheckContainer) with
		/// the four stacked containers behind it (hidden until placed), the nest (OnBirdNest), Kiyonaga (OnKiyonaga)
		/// and Terado (OnTerado); one arrow step on, in the parking lot, a container (OnContainerToParking with itself:
		/// gives three), one more on, in the backyard, one (OnContainerToRest) behind the cardboard, which slides
		/// aside when tapped (OnCardboard), and the backyard's electronic lock (BaseGameManager.UpElectronicLock);
		/// their close-ups and the key ring's ("UpkeyRing", as the code spells it); the views the other map icons
		/// lead to are empty.
		/// Commands: Stepladder / BirdNest / Kiyonaga / Terado / ParkingContainer / Cardboard / RestContainer /
		/// ElectronicLock `ButtonUp`, ItemBoxN OnItem, Cat OnFellow.
		/// </summary>
		static void Stage15(StageUI ui)
		{
			GameManager15 manager = ui.Manager<GameManager15>();
			GameObject front = ui.Location("コンビニ", "店頭");
			Kit.At(Kit.StageObj("Stepladder", front), -1f, -1f).upevent.Add(new EventDelegate(manager.OnCheckContainer));
			// The stack sits behind the ladder, which is put on top of it once all four are placed.
			for (int i = 1; i <= 4; i++) Kit.At(Kit.StageObj("SetContainer" + i, front, null, false), 0f, -2.5f + 0.5f * i, 0.1f);
			Kit.At(Kit.StageObj("BirdNest", front), 0f, 3f).upevent.Add(new EventDelegate(manager.OnBirdNest));
			// Clear of the places the ladder moves to (x 1.4, then on the stack).
			Kit.At(Kit.StageObj("Kiyonaga", front), -2f, 1.5f).upevent.Add(new EventDelegate(manager.OnKiyonaga));
			Kit.At(Kit.StageObj("Terado", front), 2f, 1.5f).upevent.Add(new EventDelegate(manager.OnTerado));

			GameObject parking = ui.Location("コンビニ", "駐車場");
			StageObjEvent stack = Kit.At(Kit.StageObj("ParkingContainer", parking), 1f, -2f);
			stack.upevent.Add(new EventDelegate(() => manager.OnContainerToParking(stack.gameObject)));

			GameObject backyard = ui.Location("コンビニ", "バックヤード");
			StageObjEvent rest = Kit.At(Kit.StageObj("RestContainer", backyard), 0f, -2f);
			rest.upevent.Add(new EventDelegate(() => manager.OnContainerToRest(rest.gameObject)));
			StageObjEvent cardboard = Kit.At(Kit.StageObj("Cardboard", backyard), 0f, -2f, -0.1f);
			cardboard.upevent.Add(new EventDelegate(manager.OnCardboard));
			TweenPosition slide = cardboard.gameObject.AddComponent<TweenPosition>();
			slide.from = cardboard.transform.localPosition;
			slide.to = slide.from + new Vector3(1.5f, 0f, 0f);
			slide.duration = 0.5f;
			slide.enabled = false;
			// Above the container and the cardboard, and clear of where the cardboard slides to.
			Kit.At(Kit.StageObj("ElectronicLock", backyard), 0f, 1.5f).upevent.Add(new EventDelegate(manager.UpElectronicLock));
			// Where the 自宅, 学校, ネットカフェ and 公園 map icons lead.
			ui.Location("自宅", "リビング");
			ui.Location("学校", "校門前");
			ui.Location("ネットカフェ", "ドリンクバー");
			ui.Location("公園", "入口");

			ui.UpScreen("ParkingContainer");
			ui.UpScreen("RestContainer");
			ui.UpScreen("keyRing");
			ui.ItemNames("アイテム(コンテナ1)", "アイテム(コンテナ2)", "アイテム(コンテナ3)", "アイテム(コンテナ4)");
		}
	}
}
