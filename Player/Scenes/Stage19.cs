using UnityEngine;

namespace Player
{
	public static partial class Scenes
	{
		/// <summary>
		/// Stage 19: the shrine (Ayaka, the aunt, Yoshioka, the uncle who comes after him, Naokun's mother and child,
		/// each tapped for its GameManager19 handler; Ayaka's boyfriend who comes after them) and the pamphlet at
		/// home (UpPamphlet); the earphone jack close-up.
		/// Commands: Ayaka / Aunt / Yoshioka / Uncle / ParentAndChild / Pamphlet `ButtonUp`.
		/// </summary>
		static void Stage19(StageUI ui)
		{
			GameManager19 manager = ui.Manager<GameManager19>();

			GameObject shrine = ui.Location("神社", "境内");
			Kit.At(Kit.StageObj("Ayaka", shrine), 1f, 0f).upevent.Add(new EventDelegate(manager.OnAyaka));
			Kit.At(Kit.StageObj("Boyfriend", shrine, null, false), 2f, 0f);
			Kit.At(Kit.StageObj("Aunt", shrine), -1f, 1.5f).upevent.Add(new EventDelegate(manager.OnAunt));
			Kit.At(Kit.StageObj("Yoshioka", shrine), -2f, -1f).upevent.Add(new EventDelegate(manager.OnYoshioka));
			Kit.At(Kit.StageObj("Uncle", shrine, null, false), -1f, -2f).upevent.Add(new EventDelegate(manager.OnUncle));
			Kit.At(Kit.StageObj("ParentAndChild", shrine), 0f, -2.5f).upevent.Add(new EventDelegate(manager.OnParentAndChild));
			GameObject living = ui.Location("自宅", "リビング");
			Kit.At(Kit.StageObj("Pamphlet", living, "オブジェ(パンフレット)"), 0f, -1f).upevent.Add(new EventDelegate(manager.UpPamphlet));
			// The other places the map moves to.
			ui.Location("学校", "校門前");
			ui.Location("ネットカフェ", "ドリンクバー");
			ui.Location("公園", "入口");
			ui.Location("コンビニ", "駐車場");

			ui.UpScreen("Earphonejack");
		}
	}
}
