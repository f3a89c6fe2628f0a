using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Player
{
	public static partial class Scenes
	{
		/// <summary>
		/// Stage 14, inside the convenience store: the refrigerator door (tapped: GameManager14.OnStoreRefrigerator),
		/// the electronic lock (OnElectronicLock, which opens its close-up once the door was tapped) and Terado (hidden
		/// until the lock opens); the lock's close-up with nine switch buttons (object LockSwitchK calls LockSwitchK+1)
		/// and the lamp; each switch cycles through four colours (red, yellow, blue, white). The free paper inside
		/// (FreePaper: BaseGameManager.UpFreePaper, which opens its close-up); Yoshioka (UpYoshioka) and a container
		/// (Container: UpContainer) in the parking lot; the views the other map icons lead to are empty.
		/// Commands: StoreRefrigerator / ElectronicLock / FreePaper / Yoshioka / Container `ButtonUp`,
		/// LockSwitch0..8 `OnPress true`.
		/// </summary>
		static void Stage14(StageUI ui)
		{
			GameManager14 manager = ui.Manager<GameManager14>();
			GameObject inside = ui.Location("コンビニ", "店内");
			Kit.At(Kit.StageObj("StoreRefrigerator", inside), -1.5f, 0f).upevent.Add(new EventDelegate(manager.OnStoreRefrigerator));
			Kit.At(Kit.StageObj("ElectronicLock", inside), 1.5f, 0f).upevent.Add(new EventDelegate(manager.OnElectronicLock));
			Kit.At(Kit.StageObj("Terado", inside, null, false), 0f, -2f);
			Kit.At(Kit.StageObj("FreePaper", inside), 0f, 2f).upevent.Add(new EventDelegate(manager.UpFreePaper));
			GameObject parking = ui.Location("コンビニ", "駐車場");
			Kit.At(Kit.StageObj("Yoshioka", parking), -1.5f, -1f).upevent.Add(new EventDelegate(manager.UpYoshioka));
			Kit.At(Kit.StageObj("Container", parking), 1f, -2f).upevent.Add(new EventDelegate(manager.UpContainer));
			// Where the 自宅, 学校, ネットカフェ and 公園 map icons lead.
			ui.Location("自宅", "リビング");
			ui.Location("学校", "校門前");
			ui.Location("ネットカフェ", "ドリンクバー");
			ui.Location("公園", "入口");

			GameObject lockscreen = ui.UpScreen("ElectronicLock");
			IList switchcolor = (IList)Kit.Get(manager, "switchcolor");
			Type entry = switchcolor.GetType().GetGenericArguments()[0];
			for (int i = 0; i < 9; i++)
			{
				EventDelegate.Callback press = (EventDelegate.Callback)Delegate.CreateDelegate(typeof(EventDelegate.Callback), manager, "LockSwitch" + (i + 1));
				GameObject button = Kit.At(Kit.Trigger("LockSwitch" + i, lockscreen, press), -150f + 150f * (i % 3), 150f - 150f * (i / 3)).gameObject;
				button.AddComponent<UI2DSprite>();
				Kit.Box(button, 120f, 120f);
				object colours = Activator.CreateInstance(entry);
				entry.GetField("colorlist").SetValue(colours, new List<Color> { new Color(1f, 0f, 0f, 1f), new Color(1f, 1f, 0f, 1f), new Color(0f, 0f, 1f, 1f), Color.white });
				switchcolor.Add(colours);
			}
			Kit.At(Kit.Trigger("LockLamp", lockscreen, null, false), 0f, 300f);
			ui.UpScreen("FreePaper");
		}
	}
}
