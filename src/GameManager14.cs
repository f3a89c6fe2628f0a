/*
 * Runs an electronic-lock puzzle inside the store. After the refrigerator door is tapped, the lock
 * close-up can open, and nine switches each cycle through their own color list on every tap. Each
 * LockSwitchN handler records in a Session flag whether that switch was just set to its target
 * color index. Check unlocks only when all nine flags are true, which turns the switches green,
 * lights the lamp, shows the Terado object and starts the stage-clear event.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameManager14 : BaseGameManager 
{
	/// <summary>
	/// Color table filled in the Inspector. Entry i belongs to switch i, so the list needs nine
	/// entries, and each colorlist needs at least four because the index runs from 0 to 3.
	/// </summary>
	[System.Serializable]
	struct SwitchColor
	{
		public List<Color> colorlist;
	}

	GameObject terado;
	
	[SerializeField]
	List<SwitchColor> switchcolor;
	/// <summary>
	/// Next color index for each switch, filled with zeros in Init alongside the sprites from
	/// LockSwitch0 to LockSwitch8.
	/// </summary>
	List<int> counts = new List<int>();
	List<UI2DSprite> switchlist = new List<UI2DSprite> ();
	GameObject locklamp;

	protected override IEnumerator Init() {
		GetStageGroup.SetLocation ("コンビニ");
		GetStageGroup.ActiveStage ("店内");
		GetUI.GetToolBar.IsToolBarInActive (ToolBar.Type.Bottom);

		terado = StageGroup.GetStageObject ("Terado");
		for(int i=0; i<9; i++)
		{
			counts.Add (0);
			string switchtag = PublicMethod.StringBuild("LockSwitch", i);
			switchlist.Add(UpScreenGroup.GetUpObject(switchtag).GetComponent<UI2DSprite>());
		}

		locklamp = UpScreenGroup.GetUpObject("LockLamp");

		yield return null;
	}

	protected override IEnumerator IFade() {
		GetUI.GetMenu.MapIconActive ();
		GetUI.GetMenu.MapIconInActive ("神社");
		yield return StartCoroutine (base.IFade ());
		if (Singleton<AdManager>.Instance != null)
		{
			Singleton<AdManager>.Instance.BannerShow("上段バナー");
			Singleton<AdManager>.Instance.BannerShow("下段バナー");
		}
		StartCoroutine (EventStrat ());
	}

	protected override void SetText ()
	{
	}

	IEnumerator EventStrat ()
	{
		GetTextWindow.IsUICollid = true;
		GetTextWindow.IsObjCollid = true;
		yield return StartCoroutine (GetStageTextSend ("ステージ開始イベント", false, 0.05f));
		GetUI.GetToolBar.IsToolBarActive (ToolBar.Type.Bottom);
		GetTextWindow.IsUICollid = false;
	}

	IEnumerator IStageClear ()
	{
		GetTextWindow.IsUICollid = true;
		GetTextWindow.IsObjCollid = true;
		locklamp.SetActive(true);
		for(int i=0; i<switchlist.Count; i++)
		{
			switchlist[i].color = Color.green;
		}
		AudioObject audioobj = AudioController.Play ("正解");
		yield return new WaitForSeconds (audioobj.clipLength);

		GetUpScreen.OnUpScreenClose ();

		GetTextWindow.IsUICollid = true;
		GetTextWindow.IsObjCollid = true;
		terado.SetActive (true);
		yield return StartCoroutine (GetStageTextSend ("解錠", false, 0.05f));
		
		GetStageClear.EventStart ();
	}
	
	public override void OnItem(ItemBox itembox) {
		Session.SetBoolean(itembox.ItemName, itembox.IsActiveFrame);
	}

	public override void ItemUpScreen (ItemBox itembox)
	{
	}

	public void OnStoreRefrigerator ()
	{
		Session.SetBoolean ("寺戸に話しかける", true);
		StartCoroutine (GetStageTextSend ("冷蔵庫の扉をタップ", true, 0.05f));
	}

	public void OnElectronicLock ()
	{
		// The lock close-up stays unavailable until OnStoreRefrigerator has set this flag.
		if (!Session.GetBoolean ("寺戸に話しかける", false))
			return;

		GetUpScreen.OnUpScreenName ("ElectronicLock");
		StartCoroutine (GetStageTextSend ("電子ロックをタップ", true, 0.05f));
	}

	public void LockSwitch1 ()
	{
		// The targets for switches 0 to 8 are 0,1,2,2,0,1,1,2,0, so index 3 is never a correct
		// position.
		Session.SetBoolean ("スイッチ0", OnSwitch (0) == 0);
		Check ();
	}

	public void LockSwitch2 ()
	{
		Session.SetBoolean ("スイッチ1", OnSwitch (1) == 1);
		Check ();
	}

	public void LockSwitch3 ()
	{
		Session.SetBoolean ("スイッチ2", OnSwitch (2) == 2);
		Check ();
	}

	public void LockSwitch4 ()
	{
		Session.SetBoolean ("スイッチ3", OnSwitch (3) == 2);
		Check ();
	}

	public void LockSwitch5 ()
	{
		Session.SetBoolean ("スイッチ4", OnSwitch (4) == 0);
		Check ();
	}

	public void LockSwitch6 ()
	{
		Session.SetBoolean ("スイッチ5", OnSwitch (5) == 1);
		Check ();
	}

	public void LockSwitch7 ()
	{
		Session.SetBoolean ("スイッチ6", OnSwitch (6) == 1);
		Check ();
	}

	public void LockSwitch8 ()
	{
		Session.SetBoolean ("スイッチ7", OnSwitch (7) == 2);
		Check ();
	}

	public void LockSwitch9 ()
	{
		Session.SetBoolean ("スイッチ8", OnSwitch (8) == 0);
		Check ();
	}

	/// <summary>
	/// Shows colorbox[counts[id]], then advances the index through a 0,1,2,3,0 cycle and returns
	/// the index that was shown. Example: with counts[id] at 3, color 3 is shown, 3 is returned and
	/// counts[id] resets to 0.
	/// </summary>
	int OnSwitch (int id)
	{
		AudioController.Play ("タップ");
		UI2DSprite target = switchlist [id];
		List<Color> colorbox = switchcolor[id].colorlist;
		int tmp = counts [id];

		target.color = colorbox [tmp];
		counts [id] = (counts [id] >= 3) ? 0 : counts [id] + 1;
		return tmp;
	}

	/// <summary>
	/// Each switch's flag reflects only its latest tap, so tapping a correct switch again turns its
	/// flag back off.
	/// </summary>
	void Check ()
	{
		bool flagcheck = true;
		for (int i = 0; i < 9; i++)
		{
			flagcheck &= Session.GetBoolean (PublicMethod.StringBuild ("スイッチ", i), false);
		}
		if (flagcheck)
		{
			StartCoroutine (IStageClear ());
		}
		else
		{
			return;
		}
	}
}
