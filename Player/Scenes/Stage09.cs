using UnityEngine;

namespace Player
{
	public static partial class Scenes
	{
		/// <summary>
		/// Stage 09, the net cafe's drink bar: Ienashi walks in (the opening text waits for her); the search
		/// machine (`GameManager09 OnSearchMachine`) opens UpSearchMachine1 (SearchStart), then UpSearchMachine2
		/// (InputAnswer, SearchOK); the P shelf (`GameManager09 OnShelf`) gives アイテム(本) with UpBook; the park
		/// map icon clears.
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

			Kit.Trigger("SearchStart", ui.UpScreen("SearchMachine1"), gm.OnSearchMachineStart);
			GameObject search = ui.UpScreen("SearchMachine2");
			UIInput input = Kit.Label("InputAnswer", search).gameObject.AddComponent<UIInput>();
			input.label = input.GetComponent<UILabel>();
			input.gameObject.AddComponent<UIEventTrigger>();
			Kit.At(Kit.Trigger("SearchOK", search, gm.OnSearchMachineOK), 0f, -120f);
			ui.UpScreen("Book");
			ui.ItemNames("アイテム(本)");
			// Where the 自宅 and 学校 map icons lead (ネットカフェ leads back here).
			ui.Location("自宅", "リビング");
			ui.Location("学校", "校門前");
		}
	}
}
