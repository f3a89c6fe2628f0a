using UnityEngine;

namespace Player
{
	public static partial class Scenes
	{
		/// <summary>
		/// Stage 02, home: the child's room with the dog Chiro (tapped: GameManager02.OnDog), the veranda one
		/// arrow to the right (tapped: BaseGameManager.UpVeranda and its close-up), in whose close-up the cat
		/// Chiretto (GameManager02.OnCat, the button being named Cat as ItemManager.OnFellowGet needs) clears.
		/// Taps: Dog / Veranda `ButtonUp`, Cat `OnPress true` (once the veranda's text is closed).
		/// </summary>
		static void Stage02(StageUI ui)
		{
			GameManager02 manager = ui.Manager<GameManager02>();
			StageTap("Dog", ui.Location("自宅", "子供部屋"), -1.75f, 0f, "オブジェ(チロ)", manager.OnDog);
			StageTap("Veranda", ui.Location("自宅", "ベランダ"), 0f, 0f, "ベランダ", manager.UpVeranda,
				() => UpScreenGroup.Instance.OnUpScreenName("Veranda"));

			GameObject veranda = ui.UpScreen("Veranda");
			CloseUpButton("Cat", veranda, 0f, -100f, manager.OnCat).gameObject.AddComponent<UI2DSprite>().sprite2D = Kit.Sprite2D("オブジェ(チレット)");
			FridgeView(ui);
		}
	}
}
