using UnityEngine;

namespace Player
{
	public static partial class Scenes
	{
		/// <summary>
		/// Stage 16: the parking lot (Naokun's mother walks in; Yoshioka: OnYoshioka) and the park: the tree at the
		/// entrance (Wood: OnWood), the slide (Slide: UpSlide opens its close-up, then OnSlide) and the tire (Tire:
		/// OnTire) at the play area, the fountain (Fountain: OnFountain), the aunt at the flower beds (Aunt: OnAunt)
		/// with the toilet (Lavatory: BaseGameManager.UpLavatory) and the flowers (ParkFlower: UpParkFlower);
		/// close-ups of the fountain, memo, hose, tire and the slide with its swipe area and hints.
		/// Commands: Yoshioka / Wood / Slide / Tire / Fountain / Aunt / Lavatory / ParkFlower `ButtonUp`; a swipe is
		/// `SwypeColl OnDrag 0,40` then `SwypeColl OnDragEnd`.
		/// </summary>
		static void Stage16(StageUI ui)
		{
			GameManager16 manager = ui.Manager<GameManager16>();
			ui.ItemNames("アイテム(メモ)", "アイテム(ホース)");

			GameObject parking = ui.Location("コンビニ", "駐車場");
			StageObjEvent mama = Kit.At(Kit.StageObj("NaokunMama", parking), -3f, 0f);
			TweenPosition walk = mama.gameObject.AddComponent<TweenPosition>();
			walk.from = new Vector3(-3f, 0f, 0f);
			walk.to = new Vector3(1f, 0f, 0f);
			walk.enabled = false;
			TweenColor appear = mama.gameObject.AddComponent<TweenColor>();
			appear.from = new Color(1f, 1f, 1f, 0f);
			appear.enabled = false;
			Kit.At(Kit.StageObj("Yoshioka", parking), -1.5f, -1f).upevent.Add(new EventDelegate(manager.OnYoshioka));

			GameObject entrance = ui.Location("公園", "入口");
			Kit.At(Kit.StageObj("Wood", entrance), 1f, 1f).upevent.Add(new EventDelegate(manager.OnWood));
			GameObject playground = ui.Location("公園", "遊具前");
			StageObjEvent slide = Kit.At(Kit.StageObj("Slide", playground), -1f, 0f);
			slide.upevent.Add(new EventDelegate(manager.UpSlide));
			slide.upevent.Add(new EventDelegate(manager.OnSlide));
			Kit.At(Kit.StageObj("Tire", playground), 1.5f, -1f).upevent.Add(new EventDelegate(manager.OnTire));
			GameObject fountain = ui.Location("公園", "噴水前");
			Kit.StageObj("Fountain", fountain).upevent.Add(new EventDelegate(manager.OnFountain));
			GameObject flowerbed = ui.Location("公園", "花壇前");
			Kit.At(Kit.StageObj("Aunt", flowerbed), 1f, 0f).upevent.Add(new EventDelegate(manager.OnAunt));
			Kit.At(Kit.StageObj("Lavatory", flowerbed), -1.5f, 1.5f).upevent.Add(new EventDelegate(manager.UpLavatory));
			Kit.At(Kit.StageObj("ParkFlower", flowerbed), 0f, -2f).upevent.Add(new EventDelegate(manager.UpParkFlower));
			// The other places the map moves to (神社 stays greyed out on this stage).
			ui.Location("自宅", "リビング");
			ui.Location("学校", "校門前");
			ui.Location("ネットカフェ", "ドリンクバー");

			ui.UpScreen("Fountain");
			ui.UpScreen("Memo");
			ui.UpScreen("Hose");
			ui.UpScreen("Tire");
			GameObject upslide = ui.UpScreen("Slide");
			Kit.Box(Kit.Trigger("SwypeColl", upslide, null, false).gameObject, 500f, 700f);
			for (int i = 1; i <= 3; i++) Kit.Trigger("SlideHint" + i, upslide, null, false);
			// The swipe area's drag and drag-end, as the inspector wired them on UpSlide.
			UpScreenGroup.UpObjEvent.Event swipe = new UpScreenGroup.UpObjEvent.Event { objname = "SwypeColl" };
			swipe.drag.Add(new EventDelegate(manager.OnDragSlide));
			swipe.dragout.Add(new EventDelegate(manager.OnDragOutSlide));
			ui.UpScreenGroup.GetUpObjEvent[ui.UpScreenGroup.GetUpObjEvent.Count - 1].upevent.Add(swipe);
		}
	}
}
