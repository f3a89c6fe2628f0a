using UnityEngine;

namespace Player
{
	public static partial class Scenes
	{
		/// <summary>
		/// Stage 18: the shrine (Ayaka, who after the first talk stands as Ayaka1, both OnAyaka; Naokun's mother and
		/// child: OnParentAndChild) and home (the pamphlet in the living room: OnPamphlet with itself, the right
		/// drawer in the room next to it: OnDrawerRight, beside it the left one: BaseGameManager.UpDrawerLeft);
		/// close-ups of the drawer with the album in it (Album: OnAlbum), the album, the pamphlet and the pressed
		/// flower. Commands: Ayaka / Ayaka1 / ParentAndChild / Pamphlet / DrawerRight / DrawerLeft `ButtonUp`,
		/// Album `OnPress true`.
		/// </summary>
		static void Stage18(StageUI ui)
		{
			GameManager18 manager = ui.Manager<GameManager18>();
			ui.ItemNames("アイテム(アルバム)", "アイテム(パンフレット)");

			GameObject shrine = ui.Location("神社", "境内");
			Kit.At(Kit.StageObj("Ayaka", shrine), 1f, 0f).upevent.Add(new EventDelegate(manager.OnAyaka));
			Kit.At(Kit.StageObj("Ayaka1", shrine, null, false), 1f, 0f).upevent.Add(new EventDelegate(manager.OnAyaka));
			Kit.At(Kit.StageObj("ParentAndChild", shrine), -1.5f, 0f).upevent.Add(new EventDelegate(manager.OnParentAndChild));
			GameObject living = ui.Location("自宅", "リビング");
			StageObjEvent pamphlet = Kit.At(Kit.StageObj("Pamphlet", living, "オブジェ(パンフレット)"), 0f, -1f);
			pamphlet.upevent.Add(new EventDelegate(() => manager.OnPamphlet(pamphlet.gameObject)));
			GameObject room = ui.Location("自宅", "自室");
			Kit.At(Kit.StageObj("DrawerRight", room), 1f, -1f).upevent.Add(new EventDelegate(manager.OnDrawerRight));
			Kit.At(Kit.StageObj("DrawerLeft", room), -1f, -1f).upevent.Add(new EventDelegate(manager.UpDrawerLeft));
			// The other places the map moves to.
			ui.Location("学校", "校門前");
			ui.Location("ネットカフェ", "ドリンクバー");
			ui.Location("公園", "入口");
			ui.Location("コンビニ", "駐車場");

			GameObject drawer = ui.UpScreen("DrawerRight");
			Kit.Box(Kit.Trigger("Album", drawer, manager.OnAlbum).gameObject, 300f, 200f);
			ui.UpScreen("Album");
			ui.UpScreen("Pamphlet");
			ui.UpScreen("PressedFlower");
		}
	}
}
