using UnityEngine;

namespace Player
{
	public static partial class Scenes
	{
		/// <summary>
		/// Stage 07, the net cafe: the Uncle leaves the staff room for the drink bar; talked to (GameManager07
		/// .OnUncle), he lets the LockerKey take taps (OnLockerKey and its keypad close-up UpLockerKey, keys
		/// KeyNumber1..4, code 1019), which opens the Locker with the DustCloth (picked up as アイテム(ぞうきん), then
		/// OnDustCloth); two strokes on DrinkDirt (OnDragDrinkDirt / OnDragedDrinkDirt) with the cloth selected bring
		/// the Uncle back and clear. In the staff room the Calendar (BaseGameManager.UpCalendar), the PocketTissue
		/// (UpPocketTissue) and the Soil (UpSoil and its close-up), which holds SoilDig (OnSoilDig): with the Dog
		/// selected it digs once Makoto's talk set the time capsule flag; Makoto stands at the drink bar (UpMakoto).
		/// Commands: Uncle / LockerKey / DustCloth / Calendar / PocketTissue / Soil / Makoto ButtonUp, KeyNumber1..4 /
		/// SoilDig `OnPress true`, Dog OnFellow, DrinkDirt ButtonMove then ButtonMoved.
		/// </summary>
		static void Stage07(StageUI ui)
		{
			GameManager07 gm = ui.Manager<GameManager07>();
			GameObject staff = ui.Location("ネットカフェ", "スタッフルーム");
			GameObject drinkbar = ui.Location("ネットカフェ", "ドリンクバー");

			// Leaves to the right and fades out; the tweens wait for the code to play them.
			StageObjEvent uncle = Kit.At(Kit.StageObj("Uncle", staff), 1f, -1f);
			TweenPosition walk = uncle.gameObject.AddComponent<TweenPosition>();
			walk.from = new Vector3(1f, -1f, 0f);
			walk.to = new Vector3(4f, -1f, 0f);
			walk.enabled = false;
			TweenColor fade = uncle.gameObject.AddComponent<TweenColor>();
			fade.to = new Color(1f, 1f, 1f, 0f);
			fade.enabled = false;
			uncle.upevent.Add(new EventDelegate(gm.OnUncle));

			StageObjEvent lockerkey = Kit.At(Kit.StageObj("LockerKey", staff), -1.5f, 0f);
			lockerkey.collider2D.enabled = false;
			lockerkey.upevent.Add(new EventDelegate(gm.OnLockerKey));
			lockerkey.upevent.Add(new EventDelegate(() => UpScreenGroup.Instance.OnUpScreenName("LockerKey")));
			// The opened locker stands in front of the stage's blocker, which the keypad's close leaves up.
			GameObject locker = Kit.At(Kit.StageObj("Locker", staff, null, false), -1.5f, 0f, -0.6f).gameObject;
			GameObject cloth = Kit.StageObj("DustCloth", locker, "オブジェ(ぞうきん)").gameObject;
			cloth.GetComponent<StageObjEvent>().upevent.Add(new EventDelegate(() =>
			{
				ItemManager.Instance.OnItemGetToString(cloth, "DustCloth");
				gm.OnDustCloth();
			}));

			StageObjEvent dirt = Kit.At(Kit.StageObj("DrinkDirt", drinkbar), 0f, -2f);
			dirt.upevent.Add(new EventDelegate(gm.OnDrinkDirt));
			dirt.moveevent.Add(new EventDelegate(gm.OnDragDrinkDirt));
			dirt.movedevent.Add(new EventDelegate(gm.OnDragedDrinkDirt));
			StageTap("Soil", staff, 1.5f, 2f, "土", gm.UpSoil, () => UpScreenGroup.Instance.OnUpScreenName("Soil"));
			StageTap("Calendar", staff, -1.5f, 2f, "カレンダー", gm.UpCalendar);
			StageTap("PocketTissue", staff, 0f, 1f, "ポケットティッシュ", gm.UpPocketTissue);
			StageTap("Makoto", drinkbar, 1.5f, 1.5f, "まこと", gm.UpMakoto);

			GameObject keypad = ui.UpScreen("LockerKey");
			EventDelegate.Callback[] keys = { gm.OnKeyNumber1, gm.OnKeyNumber2, gm.OnKeyNumber3, gm.OnKeyNumber4 };
			for (int i = 0; i < keys.Length; i++)
			{
				CloseUpButton("KeyNumber" + (i + 1), keypad, -180f + 120f * i, 0f, keys[i]).gameObject.AddComponent<UILabel>().text = "0";
			}
			Kit.Box(Kit.Trigger("SoilDig", ui.UpScreen("Soil"), gm.OnSoilDig).gameObject, 300f, 200f);
			ui.UpScreen("DustCloth");
			ui.UpScreen("TimeCapsule");
			ui.ItemNames("アイテム(ぞうきん)");
			// Where the 自宅 and 学校 map icons lead.
			ui.Location("自宅", "リビング");
			ui.Location("学校", "校門前");
		}
	}
}
