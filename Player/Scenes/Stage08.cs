using UnityEngine;

namespace Player
{
	public static partial class Scenes
	{
		/// <summary>
		/// Stage 08, the net cafe's drink bar: Ienashi walks off after the opening text; the monitor (PC:
		/// GameManager08.OnPC) opens UpPC with four file buttons (GhostFile, DiseaseFile, WarFile, GardenFile),
		/// their images Ghost, Disease, War, Garden and the locked file's Pass image holding the password input
		/// (PassInput) and its OK button (PassOK); at the drink bar also Makoto (BaseGameManager.UpMakoto) and the
		/// SearchMachine (UpSearchMachine); the Turtle (UpTurtle) in the school's hutch, one arrow right of the gate.
		/// Commands: PC / Makoto / SearchMachine / Turtle ButtonUp, GhostFile .. GardenFile / PassOK
		/// `OnPress true`, PassInput set_value 4823.
		/// </summary>
		static void Stage08(StageUI ui)
		{
			GameManager08 gm = ui.Manager<GameManager08>();
			GameObject drinkbar = ui.Location("ネットカフェ", "ドリンクバー");
			StageObjEvent ienashi = Kit.StageObj("Ienashi", drinkbar);
			TweenPosition walk = ienashi.gameObject.AddComponent<TweenPosition>();
			walk.to = new Vector3(4f, 0f, 0f);
			walk.enabled = false;
			TweenColor fade = ienashi.gameObject.AddComponent<TweenColor>();
			fade.to = new Color(1f, 1f, 1f, 0f);
			fade.enabled = false;
			StageTap("PC", drinkbar, -1.5f, 1.5f, "モニター", gm.OnPC);
			StageTap("SearchMachine", drinkbar, 1.5f, 1.5f, "検索機", gm.UpSearchMachine);
			StageTap("Makoto", drinkbar, 1.5f, -1.5f, "まこと", gm.UpMakoto);

			GameObject pc = ui.UpScreen("PC");
			string[] files = { "Ghost", "Disease", "War", "Garden" };
			EventDelegate.Callback[] taps = { gm.OnGhostFile, gm.OnDiseaseFile, gm.OnWarFile, gm.OnGardenFile };
			for (int i = 0; i < files.Length; i++)
			{
				CloseUpButton(files[i] + "File", pc, -240f + 160f * i, 300f, taps[i]);
				Kit.Trigger(files[i], pc, null, false);
			}
			GameObject pass = Kit.Trigger("Pass", pc, null, false).gameObject;
			UIInput input = Kit.Label("PassInput", pass).gameObject.AddComponent<UIInput>();
			input.label = input.GetComponent<UILabel>();
			CloseUpButton("PassOK", pass, 0f, -120f, gm.OnInputPassOK);
			// Where the 自宅 and 学校 map icons lead (ネットカフェ leads back here).
			ui.Location("自宅", "リビング");
			ui.Location("学校", "校門前");
			// The hutch, one arrow to the right of the gate.
			StageTap("Turtle", ui.Location("学校", "飼育小屋内"), 0f, 0f, "カメ", gm.UpTurtle);
		}
	}
}
