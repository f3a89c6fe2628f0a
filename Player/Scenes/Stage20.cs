using System.Collections.Generic;
using UnityEngine;

namespace Player
{
	public static partial class Scenes
	{
		/// <summary>
		/// Stage 20: the six characters at the shrine, the left drawer at home (the medal), the staff room's
		/// pocket tissue and the store's free paper; the QR input in the Shiru panel; the ending follows.
		/// </summary>
		static void Stage20(StageUI ui)
		{
			GameManager20 manager = ui.Manager<GameManager20>();
			ui.ItemNames("アイテム(メダル)", "アイテム(ポケットティッシュ)", "アイテム(フリーペーパー)");

			// A stage object whose tap runs the handler.
			System.Func<string, GameObject, float, EventDelegate.Callback, StageObjEvent> tap = (name, parent, x, handler) =>
			{
				StageObjEvent obj = Kit.At(Kit.StageObj(name, parent), x, 0f);
				obj.upevent.Add(new EventDelegate(handler));
				return obj;
			};

			GameObject shrine = ui.Location("神社", "境内");
			tap("Makoto", shrine, -2f, manager.OnMakoto);
			tap("Ienashi", shrine, -1.2f, manager.OnIenashi);
			tap("Aunt", shrine, -0.4f, manager.OnAunt);
			tap("ParentAndChild", shrine, 0.4f, manager.OnParentAndChild);
			tap("Kiyonaga", shrine, 1.2f, manager.OnKiyonaga);
			tap("Ayaka", shrine, 2f, manager.OnAyaka);
			Kit.At(Kit.StageObj("Pamphlet", shrine), 0.4f, -2f);

			ui.Location("自宅", "リビング");
			tap("DrawerLeft", ui.Location("自宅", "子供部屋"), -1f, manager.OnDrawerLeft);
			ui.Location("ネットカフェ", "ドリンクバー");
			tap("StaffRoomTissue", ui.Location("ネットカフェ", "スタッフルーム"), 1f, manager.OnPocketTissue);
			ui.Location("コンビニ", "駐車場");
			tap("StoreFreePaper", ui.Location("コンビニ", "店内"), 0f, manager.OnFreePaper);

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
			Kit.Set(manager, "input", input);
			Kit.Set(manager, "qrcords", qrcords);
			Kit.Set(manager, "shiruclose", ui.Find("ShiruCloseButton"));
			Kit.Set(manager, "hintbutton", ui.Find("HintButton"));
		}
	}
}
