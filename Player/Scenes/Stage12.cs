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
			ui.UpScreen("PressedFlower");
			ui.ItemNames("アイテム(花赤)", "アイテム(花黄)", "アイテム(花紫)", "アイテム(花桃)");
		}
	}
}
