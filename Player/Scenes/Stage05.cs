using UnityEngine;

namespace Player
{
	public static partial class Scenes
	{
		/// <summary>
		/// Stage 05, the school and home: the rabbit in the hutch (GameManager05.OnRabbit), beside it the Turtle
		/// (BaseGameManager.UpTurtle); the dandelion at the gate
		/// one arrow to the right (tapped: GameManager05.OnDandelion and the flower bed's close-up), where the
		/// dandelion to pick shows once the picture book was read (ItemDandelion: OnItemDandelion); at home (the
		/// map's home icon) the picture book (BaseGameManager.UpPictureBook and its close-up), whose Book shows after
		/// the rabbit's talk (OnPictureBook), and the fridge (UpRefrigerator and its close-up), whose Apple takes taps
		/// once the book was read (OnApple). Selecting an item (ItemBoxN OnItem) and tapping the rabbit hands it
		/// over; two clear. Taps: Rabbit / Turtle / Dandelion / PictureBook / Refrigerator `ButtonUp`; Book / Apple /
		/// ItemDandelion `OnPress true` (once the text over them is closed); MenuButton, MapButton, マップ(自宅) /
		/// マップ(学校) `OnPress true`.
		/// </summary>
		static void Stage05(StageUI ui)
		{
			GameManager05 manager = ui.Manager<GameManager05>();
			GameObject hutch = ui.Location("学校", "飼育小屋内");
			StageTap("Rabbit", hutch, 0f, 0f, "ウサギ", manager.OnRabbit);
			StageTap("Turtle", hutch, 1.5f, -1.5f, "カメ", manager.UpTurtle);
			StageTap("Dandelion", ui.Location("学校", "校門前"), 0f, -1f, "オブジェ(たんぽぽ)", manager.OnDandelion,
				() => UpScreenGroup.Instance.OnUpScreenName("Flowerbed"));
			GameObject living = ui.Location("自宅", "リビング");
			StageTap("PictureBook", living, -1.5f, 0f, "図鑑", manager.UpPictureBook,
				() => UpScreenGroup.Instance.OnUpScreenName("PictureBook"));
			StageTap("Refrigerator", living, 1.5f, 0f, "冷蔵庫", manager.UpRefrigerator,
				() => UpScreenGroup.Instance.OnUpScreenName("Refrigerator"));

			CloseUpButton("Book", ui.UpScreen("PictureBook"), 0f, 0f, manager.OnPictureBook).gameObject.SetActive(false);
			FridgeView(ui, manager.OnApple);
			CloseUpButton("ItemDandelion", ui.UpScreen("Flowerbed"), 0f, -100f, manager.OnItemDandelion).gameObject.SetActive(false);
			ui.UpScreen("RabbitPicture");
			ui.UpScreen("Apple");
			ui.UpScreen("Dandelion");
			ui.ItemNames("アイテム(たんぽぽ)");
		}
	}
}
