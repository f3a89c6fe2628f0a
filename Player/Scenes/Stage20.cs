using System.Collections.Generic;
using UnityEngine;

namespace Player
{
	public static partial class Scenes
	{
		/// <summary>
		/// Stage 20: the six characters at the shrine (Makoto, Ienashi, Aunt, ParentAndChild, Kiyonaga, Ayaka, each
		/// tapped for its GameManager20 handler), the left drawer at home (DrawerLeft; the Medal in its close-up)
		/// and the right one beside it (DrawerRight: BaseGameManager.UpDrawerRight),
		/// the staff room's pocket tissue (StaffRoomTissue; then PocketTissue in its close-up) and the store's free
		/// paper (StoreFreePaper; then FreePaper); the QR input in the Shiru panel with its OK button; the ending
		/// follows; the school gate and the park entrance (where the map leads) are empty.
		/// Commands: the characters / DrawerLeft / DrawerRight / StaffRoomTissue / StoreFreePaper `ButtonUp`, Medal /
		/// PocketTissue / FreePaper `OnPress true`, `QRInput set_value <text>` then `QROKButton OnPress true`.
		/// </summary>
		static void Stage20(StageUI ui)
		{
			GameManager20 manager = ui.Manager<GameManager20>();
			ui.ItemNames("アイテム(メダル)", "アイテム(ポケットティッシュ)", "アイテム(フリーペーパー)");

			GameObject shrine = ui.Location("神社", "境内");
			StageTap("Makoto", shrine, -1.5f, 1f, null, manager.OnMakoto);
			StageTap("Ienashi", shrine, 0f, 1f, null, manager.OnIenashi);
			StageTap("Aunt", shrine, 1.5f, 1f, null, manager.OnAunt);
			StageTap("ParentAndChild", shrine, -1.5f, -0.5f, null, manager.OnParentAndChild);
			StageTap("Kiyonaga", shrine, 0f, -0.5f, null, manager.OnKiyonaga);
			StageTap("Ayaka", shrine, 1.5f, -0.5f, null, manager.OnAyaka);
			Kit.At(Kit.StageObj("Pamphlet", shrine), -1.5f, -2f);

			ui.Location("自宅", "リビング");
			GameObject room = ui.Location("自宅", "子供部屋");
			StageTap("DrawerLeft", room, -1f, 0f, null, manager.OnDrawerLeft);
			StageTap("DrawerRight", room, 1f, 0f, null, manager.UpDrawerRight);
			ui.Location("ネットカフェ", "ドリンクバー");
			StageTap("StaffRoomTissue", ui.Location("ネットカフェ", "スタッフルーム"), 1f, 0f, null, manager.OnPocketTissue);
			ui.Location("コンビニ", "駐車場");
			StageTap("StoreFreePaper", ui.Location("コンビニ", "店内"), 0f, 0f, null, manager.OnFreePaper);
			// Where the 学校 and 公園 map icons lead.
			ui.Location("学校", "校門前");
			ui.Location("公園", "入口");

			// Close-ups: the medal lies in the opened drawer; the pocket tissue's trigger ships with its collider
			// off (Init turns it on); the free paper's is on.
			Kit.Box(Kit.Trigger("Medal", ui.UpScreen("DrawerLeft"), manager.OnMedal).gameObject, 200f, 120f);
			ui.UpScreen("Medal");
			Kit.Box(Kit.Trigger("PocketTissue", ui.UpScreen("PocketTissue"), manager.OnPocketTissue).gameObject, 200f, 120f, false);
			Kit.Box(Kit.Trigger("FreePaper", ui.UpScreen("FreePaper"), manager.OnFreePaper).gameObject, 200f, 120f);

			// The Shiru panel holds the three QR codes and the answer field (shown once the items are in).
			GameObject shiru = ui.Find("Shiru");
			List<TweenColor> qrcords = new List<TweenColor>();
			for (int i = 1; i <= 3; i++)
			{
				TweenColor glow = Kit.At(Kit.Sprite("QRCode" + i, shiru, "QRコード" + i), -160f + 160f * (i - 1), 120f).gameObject.AddComponent<TweenColor>();
				glow.from = Color.gray;
				glow.duration = 0.5f;
				glow.enabled = false;
				qrcords.Add(glow);
			}
			UIInput input = Kit.At(Kit.Add<UIInput>("QRInput", shiru, false), 0f, -120f);
			input.label = Kit.Label("QRInputLabel", input.gameObject);
			TweenColor appear = input.gameObject.AddComponent<TweenColor>();
			appear.from = new Color(1f, 1f, 1f, 0f);
			appear.enabled = false;
			// Its OK button: the keyboard's submit (UIInput onSubmit) comes with the tap, then the check.
			CloseUpButton("QROKButton", input.gameObject, 200f, 0f, manager.OnInputQRCordSubmit, manager.OnInputQRCordOK);
			Kit.Set(manager, "input", input);
			Kit.Set(manager, "qrcords", qrcords);
			Kit.Set(manager, "shiruclose", ui.Find("ShiruCloseButton"));
			Kit.Set(manager, "hintbutton", ui.Find("HintButton"));
		}
	}
}
