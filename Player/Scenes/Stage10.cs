using UnityEngine;

namespace Player
{
	public static partial class Scenes
	{
		/// <summary>
		/// Stage 10, the park entrance: the Uncle (GameManager10.OnUncle); the Children (OnChild); the tree (Wood:
		/// OnWood); the Broom (OnBroom; untappable until the tree is tapped after the children); the Leave with three
		/// leaves, swept with the broom selected (OnDragBroom / OnDragOutBroom, two strokes a leaf); the Balloon
		/// (OnBalloon), taken with the Cat selected; ObjBalloon and ChildFace shown at the clear; Ienashi (OnIenashi:
		/// once the Uncle was talked to, the affection talk). At the net cafe's drink bar the Shelf
		/// (BaseGameManager.UpShelf) and the SearchMachine (UpSearchMachine).
		/// Commands: Uncle / Ienashi / Children / Wood / Broom / Balloon / Shelf / SearchMachine ButtonUp, Leave
		/// ButtonMove then ButtonMoved, Cat OnFellow.
		/// </summary>
		static void Stage10(StageUI ui)
		{
			GameManager10 gm = ui.Manager<GameManager10>();
			GameObject entrance = ui.Location("公園", "入口");
			Kit.At(Kit.StageObj("Uncle", entrance), 2f, -1f).upevent.Add(new EventDelegate(gm.OnUncle));
			StageTap("Children", entrance, -1f, -1f, "子供達", gm.OnChild);
			StageTap("Wood", entrance, -2f, 2.5f, "木", gm.OnWood);
			StageObjEvent leave = Kit.At(Kit.StageObj("Leave", entrance), 0f, -3f);
			leave.moveevent.Add(new EventDelegate(gm.OnDragBroom));
			leave.movedevent.Add(new EventDelegate(gm.OnDragOutBroom));
			for (int i = 1; i <= 3; i++) Kit.At(Kit.Obj("Leaf" + i, leave.gameObject).AddComponent<SpriteRenderer>(), -1.2f + 0.6f * i, 0f);
			StageObjEvent broom = Kit.At(Kit.StageObj("Broom", entrance, "オブジェ(ほうき)"), -2f, -1f);
			broom.collider2D.enabled = false;
			broom.upevent.Add(new EventDelegate(gm.OnBroom));
			Kit.At(Kit.StageObj("Balloon", entrance, "オブジェ(風船)"), 1f, 2f).upevent.Add(new EventDelegate(gm.OnBalloon));
			Kit.At(Kit.StageObj("ObjBalloon", entrance), -1f, 1f).renderer.enabled = false;
			Kit.At(Kit.StageObj("ChildFace", entrance), -1f, 0f).renderer.enabled = false;
			StageTap("Ienashi", entrance, 1f, 0f, "伊江梨", gm.OnIenashi);
			ui.UpScreen("Broom");
			ui.UpScreen("Balloon");
			ui.ItemNames("アイテム(ほうき)", "アイテム(風船)");
			// Where the 自宅, 学校 and ネットカフェ map icons lead (公園 leads back here).
			ui.Location("自宅", "リビング");
			ui.Location("学校", "校門前");
			GameObject drinkbar = ui.Location("ネットカフェ", "ドリンクバー");
			StageTap("SearchMachine", drinkbar, -1.5f, 1.5f, "検索機", gm.UpSearchMachine);
			StageTap("Shelf", drinkbar, 1.5f, 1.5f, "本棚", gm.UpShelf);
		}
	}
}
