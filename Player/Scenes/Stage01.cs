using UnityEngine;

namespace Player
{
	public static partial class Scenes
	{
		/// <summary>
		/// Stage 01, the child's room at home, played on the phone: the opening card (tapped, it fades through
		/// GameManager01.OPTweenAlpha and its fade's end starts EventStrat), then the phone's pages, each a button:
		/// the mail's URL (OnURL), the store's install button (OnAppInstall), the download gauge (a tween whose end
		/// calls DLCompleted), the complete page's close button (OnCloseDLPage) and the app (OnApp: the clear).
		/// The phone lies under UIManager, behind UICollBG: its buttons take taps only while no windowed text types.
		/// Taps: Opening / URL / Install / CloseDLPage / App `OnPress true`, the text with `Window OnPress true`.
		/// </summary>
		static void Stage01(StageUI ui)
		{
			GameManager01 manager = ui.Manager<GameManager01>();
			// No menu button yet: the menu comes with stage 02's tutorial (Menu.Init loads hint text from stage 2).
			ui.Find("MenuButton").SetActive(false);
			ui.Location("自宅", "子供部屋");

			// The phone over the room (shown at load: GameManager01.Init hides it, Event1 brings it back).
			GameObject phone = Kit.Sprite("Smartphone", ui.UIManager.gameObject, "スマートフォン").gameObject;
			GameObject mail = Kit.Sprite("MailUp", phone, "メール").gameObject;
			CloseUpButton("URL", mail, 0f, 100f, manager.OnURL);
			GameObject store = Kit.Sprite("AppDLPage", phone, "ストア", false).gameObject;
			CloseUpButton("Install", store, 0f, -150f, manager.OnAppInstall);
			GameObject gauge = Kit.Sprite("DLGauge", phone, "ゲージ枠", false).gameObject;
			TweenScale fill = Kit.Sprite("DLGaugeBar", gauge, "ゲージ").gameObject.AddComponent<TweenScale>();
			fill.from = new Vector3(0f, 1f, 1f);
			fill.duration = 1.5f;
			fill.SetOnFinished(manager.DLCompleted);
			GameObject complete = Kit.Sprite("DLCompletePage", phone, "ダウンロード完了", false).gameObject;
			CloseUpButton("CloseDLPage", complete, 0f, -150f, manager.OnCloseDLPage);
			GameObject app = Kit.Sprite("AppPage", phone, "アプリ", false).gameObject;
			CloseUpButton("App", app, 0f, 0f, manager.OnApp);
			Kit.Set(manager, "smartphone", phone);
			Kit.Set(manager, "mailup", mail);
			Kit.Set(manager, "appdlpage", store);
			Kit.Set(manager, "dlgauge", gauge);
			Kit.Set(manager, "dlcompletpage", complete);
			Kit.Set(manager, "apppage", app);

			// The opening card over everything: a tap fades it out, and the fade's end starts the dialogue.
			UISprite card = Kit.Sprite("Opening", ui.UIManager.gameObject, "オープニング");
			TweenAlpha fade = card.gameObject.AddComponent<TweenAlpha>();
			fade.to = 0f;
			fade.duration = 0.5f;
			fade.enabled = false;
			fade.onFinished.Add(new EventDelegate(manager.EventStrat));
			fade.onFinished.Add(new EventDelegate(() => manager.ObjInActive(card.gameObject)));
			CloseUpButton("Opening", card.gameObject, 0f, 0f).onPress.Add(new EventDelegate(() => manager.OPTweenAlpha(fade)));
		}

		/// <summary>
		/// A stage object at (x, y) in world units, showing the sprite, whose tap runs the calls in
		/// order (its StageObjEvent's up list, as the scene's event list held them).
		/// </summary>
		static StageObjEvent StageTap(string name, GameObject parent, float x, float y, string sprite, params EventDelegate.Callback[] calls)
		{
			StageObjEvent obj = Kit.At(Kit.StageObj(name, parent, sprite), x, y);
			foreach (EventDelegate.Callback call in calls) obj.upevent.Add(new EventDelegate(call));
			return obj;
		}

		/// <summary>
		/// A button (UIEventTrigger, 120 pixels square, at (x, y) in pixels) on the object itself or, when the
		/// object has another name, on a new child: its press runs the calls in order (command `name OnPress true`).
		/// </summary>
		static UIEventTrigger CloseUpButton(string name, GameObject parent, float x, float y, params EventDelegate.Callback[] calls)
		{
			GameObject go = parent.name == name ? parent : Kit.At(Kit.Obj(name, parent).transform, x, y).gameObject;
			UIEventTrigger trigger = go.AddComponent<UIEventTrigger>();
			if (go.collider2D == null) Kit.Box(go, 120f, 120f);
			foreach (EventDelegate.Callback call in calls) trigger.onPress.Add(new EventDelegate(call));
			return trigger;
		}

		/// <summary>
		/// The fridge's close-up with the apple in it, which stages 02-05 look up as they start (GameManager0N.Init
		/// turns its UI2DSprite on); its collider starts off (stage 05's OnPictureBook turns it on). Returns the prefab.
		/// </summary>
		static GameObject FridgeView(StageUI ui, params EventDelegate.Callback[] onapple)
		{
			GameObject fridge = ui.UpScreen("Refrigerator");
			UIEventTrigger apple = CloseUpButton("Apple", fridge, 0f, -100f, onapple);
			UI2DSprite sprite = apple.gameObject.AddComponent<UI2DSprite>();
			sprite.sprite2D = Kit.Sprite2D("オブジェ(りんご)");
			sprite.enabled = false;
			apple.collider2D.enabled = false;
			ui.ItemNames("アイテム(りんご)");
			return fridge;
		}
	}
}
