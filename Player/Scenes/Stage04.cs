using UnityEngine;

namespace Player
{
	public static partial class Scenes
	{
		/// <summary>
		/// Stage 04, the school: the dandelion at the gate (GameManager04.OnDandelion); one arrow to the right the
		/// hut, whose door's padlock (tapped: GameManager04.OnDoorKey and the padlock's close-up) has four wheels
		/// KeyNumber1..4 (each a button with its digit label, starting at 0: OnKeyNumber1..4); 7-9-6-3 opens it and
		/// clears; the hut's Caution notice (BaseGameManager.UpCaution). The map's home and school icons lead to the
		/// living room, with the CookieCan (UpCookieCan), and the gate.
		/// Taps: Dandelion / DoorKey / Caution / CookieCan `ButtonUp`, KeyNumber1..4 `OnPress true` (once the door's
		/// text is closed).
		/// </summary>
		static void Stage04(StageUI ui)
		{
			GameManager04 manager = ui.Manager<GameManager04>();
			StageTap("Dandelion", ui.Location("学校", "校門前"), 0f, -1f, "オブジェ(たんぽぽ)", manager.OnDandelion);
			GameObject hut = ui.Location("学校", "飼育小屋前");
			StageTap("DoorKey", hut, 0f, 0f, "南京錠", manager.OnDoorKey,
				() => UpScreenGroup.Instance.OnUpScreenName("Padlock"));
			StageTap("Caution", hut, 1.5f, 1.5f, "注意書き", manager.UpCaution);
			StageTap("CookieCan", ui.Location("自宅", "リビング"), 0f, 0f, "クッキー缶", manager.UpCookieCan);

			GameObject padlock = ui.UpScreen("Padlock");
			EventDelegate.Callback[] wheels = { manager.OnKeyNumber1, manager.OnKeyNumber2, manager.OnKeyNumber3, manager.OnKeyNumber4 };
			for (int i = 0; i < wheels.Length; i++)
			{
				CloseUpButton("KeyNumber" + (i + 1), padlock, -180f + 120f * i, 0f, wheels[i]).gameObject.AddComponent<UILabel>().text = "0";
			}
			FridgeView(ui);
		}
	}
}
