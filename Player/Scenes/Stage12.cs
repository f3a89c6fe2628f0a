using UnityEngine;

namespace Player
{
	public static partial class Scenes
	{
		/// <summary>
		/// Stage 12, the park's flower bed: four beds in a row (FlowerBed1..4), each tap passing the bed's own
		/// Transform to GameManager12.OnFlowerBed, the four flowers (hidden until planted), the pressed flower's
		/// close-up and the flower items' ones. Commands: ItemBoxN OnItem, FlowerBedN ButtonUp; once the order is
		/// right the map shows its convenience store icon (`マップ(コンビニ) OnPress true` clears).
		/// Above the beds the water tap (Water: BaseGameManager.UpWater) and the dust box (DustBox: UpDustBox),
		/// both `ButtonUp`; the views the other map icons lead to are empty.
		/// </summary>
		static void Stage12(StageUI ui)
		{
			GameManager12 manager = ui.Manager<GameManager12>();
			GameObject bed = ui.Location("公園", "花壇前");
			for (int i = 1; i <= 4; i++)
			{
				Transform point = Kit.At(Kit.StageObj("FlowerBed" + i, bed), -2.5f + i, -2f).transform;
				point.GetComponent<StageObjEvent>().upevent.Add(new EventDelegate(() => manager.OnFlowerBed(point)));
			}
			string[] flowers = { "FlowerRed", "FlowerYellow", "FlowerViolet", "FlowerPeach" };
			foreach (string flower in flowers)
			{
				Kit.StageObj(flower, bed).renderer.enabled = false;
				ui.UpScreen(flower);
			}
			// Clear of the beds and of the flowers, which wait at the origin until planted.
			Kit.At(Kit.StageObj("Water", bed), -1.5f, 1.5f).upevent.Add(new EventDelegate(manager.UpWater));
			Kit.At(Kit.StageObj("DustBox", bed), 1.5f, 1.5f).upevent.Add(new EventDelegate(manager.UpDustBox));
			ui.UpScreen("PressedFlower");
			ui.ItemNames("アイテム(花赤)", "アイテム(花黄)", "アイテム(花紫)", "アイテム(花桃)");
			// Where the 自宅, 学校, ネットカフェ and 公園 map icons lead (コンビニ clears once the order is right).
			ui.Location("自宅", "リビング");
			ui.Location("学校", "校門前");
			ui.Location("ネットカフェ", "ドリンクバー");
			ui.Location("公園", "入口");
		}
	}
}
