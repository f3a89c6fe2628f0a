using UnityEngine;

namespace Player
{
	public static partial class Scenes
	{
		/// <summary>
		/// Stage 06, the school's animal hutch: three turtles handed out as items, stacked yellow, blue, red on
		/// Point1..3 by tapping the hutch's floor with each turtle selected (Hutch: GameManager06.OnTurtle); the
		/// wing close-up; the map's net cafe icon, grey until the turtles are stacked, clears. The Rabbit in the hutch
		/// (BaseGameManager.UpRabbit); Makoto at the gate (UpMakoto), one arrow to the right.
		/// Commands: ItemBox1..3 OnItem, Hutch / Rabbit / Makoto ButtonUp, マップ(ネットカフェ) OnPress true.
		/// </summary>
		static void Stage06(StageUI ui)
		{
			GameManager06 manager = ui.Manager<GameManager06>();
			GameObject hutch = ui.Location("学校", "飼育小屋内");
			StageTap("Hutch", hutch, 0f, 2f, "飼育小屋", manager.OnTurtle);
			StageTap("Rabbit", hutch, -1.5f, 0.5f, "ウサギ", manager.UpRabbit);
			string[] turtles = { "TurtleYellow", "TurtleBlue", "TurtleRed" };
			for (int i = 0; i < turtles.Length; i++)
			{
				Kit.At(Kit.StageObj(turtles[i], hutch), -1.5f + 1.5f * i, -3f);
				Kit.At(Kit.Add<StageObjEvent>("Point" + (i + 1), hutch), 0f, -1f + 0.6f * i);
				ui.UpScreen(turtles[i]);
			}
			ui.UpScreen("Wing");
			ui.ItemNames("アイテム(黄亀)", "アイテム(青亀)", "アイテム(赤亀)");
			// Where the 自宅 and 学校 map icons lead.
			ui.Location("自宅", "リビング");
			StageTap("Makoto", ui.Location("学校", "校門前"), 0f, 0f, "まこと", manager.UpMakoto);
		}
	}
}
