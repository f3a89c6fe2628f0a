using UnityEngine;

namespace Player
{
	public static partial class Scenes
	{
		/// <summary>
		/// Stage 11, the park's flower bed: the aunt (tapped: GameManager11.OnAunt), the dust box (OnDustBox) and the
		/// water tap (OnWater); the watering can's close-up and the bottle's, whose dirt, liquid and mask sprites the
		/// tap and the tilt change. At the park entrance the tree (Wood: BaseGameManager.UpWood) and Ienashi
		/// (UpIenashi). Commands: Aunt / DustBox / Water / Wood / Ienashi `ButtonUp`, ItemBoxN OnItem, `tilt x y z`.
		/// </summary>
		static void Stage11(StageUI ui)
		{
			GameManager11 manager = ui.Manager<GameManager11>();
			GameObject bed = ui.Location("公園", "花壇前");
			Kit.At(Kit.StageObj("Aunt", bed), -1.5f, 0f).upevent.Add(new EventDelegate(manager.OnAunt));
			Kit.At(Kit.StageObj("DustBox", bed), 0f, -1.5f).upevent.Add(new EventDelegate(manager.OnDustBox));
			Kit.At(Kit.StageObj("Water", bed), 1.5f, 0f).upevent.Add(new EventDelegate(manager.OnWater));

			ui.UpScreen("WateringCan");
			GameObject bottle = ui.UpScreen("PetBottle");
			Kit.Trigger("PetBottleDirt", bottle).gameObject.AddComponent<UI2DSprite>();
			Kit.Trigger("LiquidDirt", bottle, null, false).gameObject.AddComponent<UI2DSprite>();
			Kit.Trigger("LiquidMask", bottle).gameObject.AddComponent<UI2DSprite>();

			ui.ItemNames("アイテム(じょうろ)", "アイテム(ペットボトル汚れ)", "アイテム(ペットボトル汚水)", "アイテム(ペットボトル空)", "アイテム(ペットボトル浄水)");
			// Where the 自宅, 学校, ネットカフェ and 公園 map icons lead.
			ui.Location("自宅", "リビング");
			ui.Location("学校", "校門前");
			ui.Location("ネットカフェ", "ドリンクバー");
			GameObject entrance = ui.Location("公園", "入口");
			Kit.At(Kit.StageObj("Wood", entrance), -1.5f, 1f).upevent.Add(new EventDelegate(manager.UpWood));
			Kit.At(Kit.StageObj("Ienashi", entrance), 1.5f, 0f).upevent.Add(new EventDelegate(manager.UpIenashi));
		}
	}
}
