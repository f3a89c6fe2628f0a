/*
 * Runs a flower arranging puzzle. Four flower items are granted in shuffled order, and tapping a
 * bed moves each active flower's sprite onto it. After four placements the layout is checked. A
 * wrong layout resets the sprites, the bed colliders and the items. A right layout plays a sound,
 * runs the result text whose first two lines open and close a close-up, then leaves one map icon
 * active and shows the map. OnStore starts the stage-clear event.
 */
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class GameManager12 : BaseGameManager
{
	private struct ItemObj
	{
		public string itemname, objname;
	}
	private Transform r_flower,y_flower, v_flower, p_flower;
	/// <summary>
	/// Placements since the last reset. Four triggers the check.
	/// </summary>
	private int count;
	/// <summary>
	/// Beds 1 to 4 in index order. Answer relies on this order.
	/// </summary>
	private List<Transform> flowerpoint = new List<Transform>();
	/// <summary>
	/// Item-name and object-name pairs, shuffled once. Their order is the order in which
	/// FlowerClear grants the items.
	/// </summary>
	private List<ItemObj> flowerlist = new List<ItemObj>();
	/// <summary>
	/// True only for the first grant, which is passed to OnItemGetTwoStringToSound, then set to
	/// false.
	/// </summary>
	private bool iteminit = true;
	protected override IEnumerator Init ()
	{
		GetStageGroup.SetLocation("公園");
		GetStageGroup.ActiveStage("花壇前");
		GetUI.GetToolBar.IsToolBarInActive(ToolBar.Type.Bottom);
		r_flower = StageGroup.GetStageObject("FlowerRed").transform;
		y_flower = StageGroup.GetStageObject("FlowerYellow").transform;
		v_flower = StageGroup.GetStageObject("FlowerViolet").transform;
		p_flower = StageGroup.GetStageObject("FlowerPeach").transform;
		for (int i = 1; i <= 4; i++)
		{
			string point_tag = PublicMethod.StringBuild ("FlowerBed", i);
			flowerpoint.Add(StageGroup.GetStageObject (point_tag).transform);
		}
		ItemInit ();
		yield return null;
	}
	protected override IEnumerator IFade()
	{
		// Shows all map icons, then hides the two listed ones.
		GetUI.GetMenu.MapIconActive ();
		GetUI.GetMenu.MapIconInActive ("コンビニ", "神社");
		yield return StartCoroutine (base.IFade ());
		if (Singleton <AdManager>.Instance != null) {
			Singleton <AdManager>.Instance.BannerShow("上段バナー");
			Singleton <AdManager>.Instance.BannerShow("下段バナー");
		}
		StartCoroutine(EventStrat());
	}
	protected override void SetText()
	{}
	private IEnumerator EventStrat()
	{
		GetTextWindow.IsUICollid = true;
		GetTextWindow.IsObjCollid = true;
		yield return StartCoroutine (GetStageTextSend ("ステージ開始イベント"));
		// Items are granted only after the opening text, through FlowerClear.
		FlowerClear ();
		GetUI.GetToolBar.IsToolBarActive(ToolBar.Type.Bottom);
		GetTextWindow.IsUICollid = false;
	}
	private IEnumerator IStageClear()
	{
		GetTextWindow.IsUICollid = true;
		GetTextWindow.IsObjCollid = true;
		var audioobj = AudioController.Play ("正解");
		// The text waits until the sound clip's length has passed.
		yield return new WaitForSeconds (audioobj.clipLength);//正解SEが鳴り終わるまで待機
		List<TextData.Data.Content.Line> data = GetStageText.GetText ("並びが正解");
		// The first two lines of this text get click events, so that text must have at least two
		// lines. They open and then close the close-up.
		data [0].ClickEvent = IGetPressedFlower;
		data [1].ClickEvent = IPressedFlowerClose;
		yield return StartCoroutine(GetStageTextSend (data));
		GetTextWindow.IsUICollid = true;
		GetTextWindow.IsObjCollid = true;
		GetUI.GetMenu.MapIconInActive();
		GetUI.GetMenu.MapIconActive("コンビニ");
		// The callback runs inside the fade. It lowers IsUICollid and shows the map.
		yield return StartCoroutine(GetFade.TransFade(0.25f, delegate
		{
			GetTextWindow.IsUICollid = false;
			GetUI.GetMenu.MapAppearance();
		}));
	}
	private IEnumerator IGetPressedFlower ()
	{
		GetUpScreen.OnUpScreenName ("PressedFlower");
		GetTextWindow.IsCloseButtonActive = false;
		yield return null;
	}
	private IEnumerator IPressedFlowerClose()
	{
		GetUpScreen.UpScreenObjClose ();
		GetTextWindow.IsCloseButtonActive = false;
		yield return null;
	}
	public override void OnStore (System.Action action)
	{
		// The action argument is not used. Every call starts the stage clear.
		GetStageClear.EventStart();
	}
	public override void OnItem (ItemBox itembox)
	{
		Session.SetBoolean(itembox.ItemName, itembox.IsActiveFrame);
	}
	public override void ItemUpScreen (ItemBox itembox)
	{
		if (itembox.ItemName.Contains ("赤"))
		{
			StartCoroutine(GetCommonTextSend("赤い花アップ"));
			return;
		}
		if (itembox.ItemName.Contains ("黄"))
		{
			StartCoroutine(GetCommonTextSend("黄色い花アップ"));
			return;
		}
		if (itembox.ItemName.Contains ("紫"))
		{
			StartCoroutine(GetCommonTextSend("紫の花アップ"));
			return;
		}
		if (itembox.ItemName.Contains ("桃"))
		{
			StartCoroutine(GetCommonTextSend("桃色の花アップ"));
		}
	}
	public void OnFlowerBed(Transform point)
	{
		// With no flower active, nothing happens. If several are active, all of them move to this
		// bed, but count rises by only one.
		var r = Session.GetBoolean ("アイテム(花赤)", false);
		var y = Session.GetBoolean ("アイテム(花黄)", false);
		var v = Session.GetBoolean ("アイテム(花紫)", false);
		var p = Session.GetBoolean ("アイテム(花桃)", false);
		if (r || y || v || p)
		{
			if (r)
			{
				r_flower.renderer.enabled = true;
				r_flower.position = point.position;
				Session.SetBoolean ("アイテム(花赤)", false);
				GetItem.ItemUsed ("アイテム(花赤)");
			}
			if (y)
			{
				y_flower.renderer.enabled = true;
				y_flower.position = point.position;
				Session.SetBoolean ("アイテム(花黄)", false);
				GetItem.ItemUsed ("アイテム(花黄)");
			}
			if (v)
			{
				v_flower.renderer.enabled = true;
				v_flower.position = point.position;
				Session.SetBoolean ("アイテム(花紫)", false);
				GetItem.ItemUsed ("アイテム(花紫)");
			}
			if (p)
			{
				p_flower.renderer.enabled = true;
				p_flower.position = point.position;
				Session.SetBoolean ("アイテム(花桃)", false);
				GetItem.ItemUsed ("アイテム(花桃)");
			}
			// The bed's collider is turned off so the same bed cannot be filled twice. The fourth
			// placement turns all four back on for Answer, and FlowerClear keeps them on.
			point.collider2D.enabled = false;
			count++;
			if (count == 4)
			{
				flowerpoint.ForEach (t => t.collider2D.enabled = true);
				FlowerCheck ();
			}
			else
			{
				AudioController.Play("タップ");
			}
		}
	}
	private void ItemInit()
	{
		ItemObj r_itemobj = new ItemObj ();
		r_itemobj.itemname = "アイテム(花赤)";
		r_itemobj.objname = "FlowerRed";
		flowerlist.Add (r_itemobj);
		ItemObj y_itemobj = new ItemObj ();
		y_itemobj.itemname = "アイテム(花黄)";
		y_itemobj.objname = "FlowerYellow";
		flowerlist.Add (y_itemobj);
		ItemObj v_itemobj = new ItemObj ();
		v_itemobj.itemname = "アイテム(花紫)";
		v_itemobj.objname = "FlowerViolet";
		flowerlist.Add (v_itemobj);
		ItemObj p_itemobj = new ItemObj ();
		p_itemobj.itemname = "アイテム(花桃)";
		p_itemobj.objname = "FlowerPeach";
		flowerlist.Add (p_itemobj);
		// Shuffled once per load, so the item order is fixed across retries.
		flowerlist.RandomSort (100);
	}
	private void FlowerClear()
	{
		count = 0;
		Session.SetString ("答え", string.Empty);
		r_flower.renderer.enabled = false;
		y_flower.renderer.enabled = false;
		v_flower.renderer.enabled = false;
		p_flower.renderer.enabled = false;
		// Hidden sprites are parked at the origin until they are placed again.
		r_flower.position = Vector3.zero;
		y_flower.position = Vector3.zero;
		v_flower.position = Vector3.zero;
		p_flower.position = Vector3.zero;
		// flowerlist and flowerpoint both hold four entries, so index i is valid in both.
		for (int i = 0; i < flowerlist.Count; i++)
		{
			flowerpoint [i].collider2D.enabled = true;
			GetItem.OnItemGetTwoStringToSound (flowerlist [i].itemname, flowerlist [i].objname, iteminit);
		}
		iteminit = false;
	}
	private void FlowerCheck ()
	{
		if (Answer())
		{
			StartCoroutine (IStageClear ());
		}
		else
		{
			// On a wrong layout, the reset runs before the hint text, so the items are back when
			// the text ends.
			AudioController.Play("不正解");
			FlowerClear();
			StartCoroutine(GetStageTextSend("並びが不正解", true));
		}
	}
	/// <summary>
	/// The required order across beds 1 to 4 is yellow, peach, red, violet. The check uses the
	/// collider bounds, so the beds are enabled again before it runs (a disabled collider has
	/// empty bounds).
	/// </summary>
	private bool Answer ()
	{
		if (flowerpoint [0].collider2D.bounds.Contains (y_flower.position))
		{
			if (flowerpoint [1].collider2D.bounds.Contains (p_flower.position))
			{
				if (flowerpoint [2].collider2D.bounds.Contains (r_flower.position))
				{
					if (flowerpoint [3].collider2D.bounds.Contains (v_flower.position))
					{
						return true;
					}
				}
			}
		}
		return false;
	}
}
