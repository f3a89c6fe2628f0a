using UnityEngine;

namespace Player
{
	public static partial class Scenes
	{
		/// <summary>
		/// Stage 03, home: the cookie can in the living room (tapped: GameManager03.OnCookieCan); its open close-up,
		/// whose can takes GameManager03.OnUpOpenCookieCan once the dog's icon is on; the net on the veranda one
		/// arrow to the right (tapped: BaseGameManager.UpNet and its close-up), whose wire gives the net
		/// (GameManager03.OnNet, then ItemManager.OnItemGetToString(Wire, "Net"), as its button is wired). Each
		/// item's close-up (CookieCan, Net) has the combine button (GameManager03.OnItemSynthesis); the combined
		/// cage brings up the map, whose school icon clears (GameManager03.OnSchool).
		/// Taps: CookieCan / Net `ButtonUp`; Can / Wire / Synthesis / マップ(学校) `OnPress true`; Dog OnFellow;
		/// ItemBox1..2 OnItem. Close-up buttons take taps once the text over them is closed (TextCloseButton).
		/// </summary>
		static void Stage03(StageUI ui)
		{
			GameManager03 manager = ui.Manager<GameManager03>();
			StageTap("CookieCan", ui.Location("自宅", "リビング"), 0f, 0f, "オブジェ(クッキー缶)", manager.OnCookieCan);
			StageTap("Net", ui.Location("自宅", "ベランダ"), 0f, 0f, "ネット", manager.UpNet,
				() => UpScreenGroup.Instance.OnUpScreenName("Veranda"));

			CloseUpButton("Can", ui.UpScreen("OpenCookieCan"), 0f, 0f, manager.OnUpOpenCookieCan);
			CloseUpButton("Wire", ui.UpScreen("Veranda"), 0f, 0f, manager.OnNet,
				() => ItemManager.Instance.OnItemGetToString(UpScreenGroup.GetUpObject("Wire"), "Net"))
				.gameObject.AddComponent<UI2DSprite>().sprite2D = Kit.Sprite2D("オブジェ(ネット)");
			CloseUpButton("Synthesis", ui.UpScreen("CookieCan"), 200f, -300f, manager.OnItemSynthesis);
			CloseUpButton("Synthesis", ui.UpScreen("Net"), 200f, -300f, manager.OnItemSynthesis);
			ui.UpScreen("BirdCage");
			FridgeView(ui);
			ui.ItemNames("アイテム(クッキー缶)", "アイテム(ネット)");
		}
	}
}
