using UnityEngine;

namespace Player
{
	public static partial class Scenes
	{
		/// <summary>
		/// Stage 09, the net cafe's drink bar: Ienashi walks in (the opening text waits for her; tapped:
		/// GameManager09.OnIenashi); the search machine (SearchMachine: OnSearchMachine) opens UpSearchMachine1
		/// (SearchStart), then UpSearchMachine2 (InputAnswer, SearchOK); the P shelf (Shelf: OnShelf) gives
		/// アイテム(本) with UpBook; the PC (BaseGameManager.UpPC); the park map icon clears.
		/// Commands: SearchMachine / Shelf / Ienashi / PC ButtonUp, SearchStart / SearchOK `OnPress true`,
		/// InputAnswer set_value P341, マップ(公園) OnPress true.
		/// </summary>
		static void Stage09(StageUI ui)
		{
			GameManager09 gm = ui.Manager<GameManager09>();
			GameObject drinkbar = ui.Location("ネットカフェ", "ドリンクバー");
			StageObjEvent ienashi = Kit.StageObj("Ienashi", drinkbar);
			ienashi.upevent.Add(new EventDelegate(gm.OnIenashi));
			TweenPosition walk = ienashi.gameObject.AddComponent<TweenPosition>();
			walk.from = new Vector3(4f, 0f, 0f);
			walk.enabled = false;
			TweenColor fade = ienashi.gameObject.AddComponent<TweenColor>();
			fade.from = new Color(1f, 1f, 1f, 0f);
			fade.enabled = false;
			StageTap("SearchMachine", drinkbar, -1.5f, 1.5f, "検索機", gm.OnSearchMachine);
			StageTap("Shelf", drinkbar, 1.5f, 1.5f, "本棚(P)", gm.OnShelf);
			StageTap("PC", drinkbar, -1.5f, -1.5f, "モニター", gm.UpPC);

			CloseUpButton("SearchStart", ui.UpScreen("SearchMachine1"), 0f, 0f, gm.OnSearchMachineStart);
			GameObject search = ui.UpScreen("SearchMachine2");
			UIInput input = Kit.Label("InputAnswer", search).gameObject.AddComponent<UIInput>();
			input.label = input.GetComponent<UILabel>();
			input.gameObject.AddComponent<UIEventTrigger>();
			CloseUpButton("SearchOK", search, 0f, -120f, gm.OnSearchMachineOK);
			ui.UpScreen("Book");
			ui.ItemNames("アイテム(本)");
			// Where the 自宅 and 学校 map icons lead (ネットカフェ leads back here).
			ui.Location("自宅", "リビング");
			ui.Location("学校", "校門前");
		}
	}
}
