/*
 * Runs a stage in which four containers are stacked under a stepladder until it is tall enough,
 * alongside talks with Kiyonaga and Terado that can raise a closeness value kept in PlayerPrefs.
 * Containers 1 to 3 come from one pickup and container 4 from another. OnCheckContainer spends the
 * active container and reveals the SetContainer objects in order, using count as the next slot.
 * Once all four are placed the ladder moves onto the stack, and the stage clears when the チレット押した
 * flag is also set. The closeness value read in Init switches the talk handlers to their post-flag
 * lines.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using System.Collections.Generic;

public class GameManager15 : BaseGameManager 
{
	/// <summary>
	/// Holds SetContainer1 to SetContainer4 in stacking order; count indexes the next one to show,
	/// so it ends at 4.
	/// </summary>
	List<GameObject> containers = new List<GameObject>();
	int count = 0;
	TweenPosition cardboard;
	Transform stepladder;
	/// <summary>
	/// Read from PlayerPrefs in Init and updated by IKiyonagaAfterEvent, so the state carries
	/// across stages and play sessions.
	/// </summary>
	bool closeness;

	protected override IEnumerator Init() {
		GetStageGroup.SetLocation ("コンビニ");
		GetStageGroup.ActiveStage ("店頭");
		GetUI.GetToolBar.IsToolBarInActive (ToolBar.Type.Bottom);

		cardboard = StageGroup.GetStageObject ("Cardboard").GetComponent<TweenPosition> ();
		stepladder = StageGroup.GetStageObject ("Stepladder").transform;
		for(int i = 1; i <= 4; i ++)
		{
			string container_tag = PublicMethod.StringBuild ("SetContainer", i);
			containers.Add (StageGroup.GetStageObject (container_tag));
		}

		closeness = PlayerPrefs.GetInt ("清呂の親密度", 0) == 1;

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
		List<TextData.Data.Content.Line> data = GetStageText.GetText("チレットをアクティブにして脚立をタップ");
		data [0].ClickEvent = IKeyRingUp;
		data [3].ClickEvent = IKeyRingClose;
		yield return StartCoroutine (GetStageTextSend (data, false, 0.05f));
		GetTextWindow.IsUICollid = true;
		GetTextWindow.IsObjCollid = true;
		GetStageClear.EventStart ();
	}

	IEnumerator IKeyRingUp ()
	{
		GetUpScreen.OnUpScreenName ("keyRing");
		GetTextWindow.IsCloseButtonActive = false;
		yield return null;
	}

	IEnumerator IKeyRingClose ()
	{
		GetUpScreen.UpScreenObjClose ();
		GetTextWindow.IsCloseButtonActive = false;
		yield return null;
	}
	
	public override void OnItem(ItemBox itembox) {
		Session.SetBoolean(itembox.ItemName, itembox.IsActiveFrame);
	}

	public override void ItemUpScreen (ItemBox itembox)
	{
		if (itembox.ItemName.Contains ("コンテナ"))
		{
			StartCoroutine (GetCommonTextSend ("コンテナアップ", 0.05f));
		}
	}

	public void OnBirdNest ()
	{
		AudioController.Play ("タップ");
		StartCoroutine (GetCommonTextSend ("鳥の巣St14～", 0.05f));
	}

	public void OnContainerToParking (GameObject item)
	{
		AudioController.Play ("ゲット");
		item.SetActive (false);
		// One pickup grants items コンテナ1 to コンテナ3, all shown with this object's name, while the get
		// sound is played only once above.
		for (int i = 1; i <= 3; i++)
		{
			string itemname = PublicMethod.StringBuild ("アイテム(コンテナ", i, ")");
			GetItem.OnItemGetTwoStringToSound (itemname, item.name, false);
		}
		GetUpScreen.OnUpScreenName (item.name);
		StartCoroutine (GetStageTextSend ("コンテナをタップ(駐車場)", true, 0.05f));
	}

	public void OnContainerToRest (GameObject item)
	{
		item.SetActive (false);
		GetItem.OnItemGetTwoString ("アイテム(コンテナ4)", item.name);
		GetUpScreen.OnUpScreenName (item.name);
		StartCoroutine (GetStageTextSend ("コンテナをタップ(バックヤード)", true, 0.05f));
	}

	public void OnCheckContainer ()
	{
		// Takes the first container item whose Session flag is true (the active one recorded by
		// OnItem) and places it in the next slot, whatever its number. Example: with count 0 and
		// コンテナ2 active, the ladder shifts to x 1.4, SetContainer1 appears, count becomes 1, and
		// the method returns before the height check.
		for (int i = 1; i <= 4; i++)
		{
			string item_name = PublicMethod.StringBuild ("アイテム(コンテナ", i, ")");
			if (Session.GetBoolean (item_name, false))
			{
				if (count == 0)
				{
					Vector3 v = stepladder.localPosition;
					v.x = 1.4f;
					stepladder.localPosition = v;
					StartCoroutine (GetStageTextSend ("コンテナをアクティブにして脚立をタップ", true, 0.05f));
					containers[count].SetActive (true);
					GetItem.ItemUsed (item_name);
					count++;
					return;
				}
				containers[count].SetActive (true);
				GetItem.ItemUsed (item_name);
				count++;
				break;
			}
		}

		// With no active container, count is unchanged and the tap only reports the ladder as too
		// short.
		if (count == 4)
		{
			// The ladder is lifted onto the stack once, guarded by 脚立乗せた, so later taps do not
			// move it again.
			if (!Session.GetBoolean ("脚立乗せた", false))
			{
				Session.SetBoolean ("脚立乗せた", true);
				Vector3 v = stepladder.localPosition;
				v.x = 0;
				v.y = -0.22f;
				stepladder.localPosition = v;
			}
			if (Session.GetBoolean ("チレット押した", false))
			{
				StartCoroutine (IStageClear ());
			}
			else
			{
				StartCoroutine (GetStageTextSend ("4つ重ね終わった", true, 0.05f));
			}
		}
		else
		{
			StartCoroutine (GetStageTextSend ("高さの足りない脚立をタップ", true, 0.05f));
		}
	}

	public void OnCardboard ()
	{
		AudioController.Play ("タップ");
		// Disabling the collider before playing keeps further taps from replaying the tween.
		cardboard.collider2D.enabled = false;
		cardboard.Play ();
	}

	public void OnKiyonaga ()
	{
		AudioController.Play ("タップ");
		// Once closeness is set, every later talk shows the post-collection line and skips the
		// event chain.
		if (closeness)
		{
			StartCoroutine (GetCommonTextSend ("清呂St15フラグ回収後", 0.05f));
			return;
		}

		// The order is Kiyonaga first, then Terado (who needs that first talk), then Kiyonaga
		// again for the closeness event.
		if (!Session.GetBoolean ("清永に話しかける", false))
		{
			Session.SetBoolean ("清永に話しかける", true);
			StartCoroutine (IKiyonagaEvent ());
		}
		else if (!Session.GetBoolean("寺戸に話しかける", false))
		{
			StartCoroutine (GetCommonTextSend ("清呂St15フラグ後", 0.05f));
		}
		else
		{
			StartCoroutine( IKiyonagaAfterEvent ());
		}
	}

	public void OnTerado ()
	{
		AudioController.Play ("タップ");
		if (Session.GetBoolean ("清永に話しかける", false) && !closeness)
		{
			Session.SetBoolean ("寺戸に話しかける", true);
			StartCoroutine (GetStageTextSend ("寺戸に話しかける", true, 0.05f));
		}
		else
		{
			StartCoroutine (GetCommonTextSend ("寺戸St15～", 0.05f));
		}
	}

	IEnumerator IKiyonagaEvent ()
	{
		GetTextWindow.IsUICollid = true;
		GetTextWindow.IsObjCollid = true;
		yield return StartCoroutine (GetStageTextSend ("清呂に話しかける", true, 0.05f));
		GetTextWindow.IsUICollid = false;
		GetTextWindow.IsObjCollid = true;
	}

	IEnumerator IKiyonagaAfterEvent ()
	{
		GetTextWindow.IsUICollid = true;
		GetTextWindow.IsObjCollid = true;
		yield return StartCoroutine (GetStageTextSend ("再度清呂に話しかける", false, 0.05f));
		GetTextWindow.IsUICollid = true;
		GetTextWindow.IsObjCollid = true;
		AudioController.Play ("親密");
		PlayerPrefs.SetInt ("清呂の親密度", 1);
		closeness = true;
		yield return StartCoroutine (GetStageTextSend ("清呂の親密度", true, 0.05f));
		GetTextWindow.IsUICollid = false;
	}
}
