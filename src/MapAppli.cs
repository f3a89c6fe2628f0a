/*
 * Controls the map panel: its visibility, its back button, its background scale, and a lookup of
 * location icons that Init builds and MapIconList exposes. Menu.MapInit reads that lookup to tint
 * icons and enable or disable them. Each location button forwards to the matching BaseGameManager
 * call with a null argument.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class MapAppli : MonoBehaviour {
	
	// このオブジェクトのアクティブ
	[SerializeField]
	private	GameObject		obj;

	// Mapのサイズ表示
	[SerializeField]
	private	Transform		bg;
	
	[SerializeField]
	private	GameObject		closebutton; // マップの閉じるボタン
	[SerializeField]
	private	Transform		mapicon; // マップアイコンの親オブジェクト

	private		Dictionary<string, UISprite>	mapicon_list = new Dictionary<string, UISprite>();
	public		Dictionary<string, UISprite>	MapIconList{ get{ return mapicon_list; } }

	// マップのアクティブのプロパティ
	public bool IsActive{
		get{ return obj.activeSelf; }
		set{
			// Map visibility is mirrored into the static AdManager.IsExclusion flag.
			AdManager.IsExclusion = value;
			obj.SetActive(value);
		}
	}
	// マップの閉じるボタンアクティブのプロパティ
	public bool IsCloseButton{
		get { return closebutton.activeSelf; }
		set { closebutton.SetActive(value); }
	}

	// マップの戻るボタン表示
	public bool IsBackButtonActive{
		// This and IsCloseButton both drive the same closebutton object.
		get{ return closebutton.activeSelf; }
		set{ closebutton.SetActive(value); }
	}

	// アプリウィンドウのサイズ用（演出）
	public Vector3 BgLoaclScale{
		get{ return bg.localScale; }
		set{ bg.localScale = value; }
	}

	// Use this for initialization
	void Start () {
	
	}

	// 初期化
	public void Init(){
		if(IsActive){ IsActive = false; }
		if(IsBackButtonActive){ IsBackButtonActive = false; }

		if(mapicon != null){
			// Children are visited in name order. Each icon's key is its sprite name passed
			// through MultipleReplace with an empty replacement and the two markers.
			foreach(Transform t in mapicon.Cast<Transform>().OrderBy(t => t.name)){
				UISprite sp = t.GetComponent<UISprite>();
				if(sp != null){
					string	s = MyExtention.MultipleReplace(sp.spriteName, string.Empty, "マップ(", ")");
					// Add throws on a repeated key, so keys must be unique and Init must not fill
					// the same dictionary twice.
					mapicon_list.Add(s, sp);
				}
			}
		}
	}

	public void OnHome(){ Singleton<BaseGameManager>.Instance.OnHome(null); }

	public void OnSchool(){ Singleton<BaseGameManager>.Instance.OnSchool(null); }

	public void OnNetCafe(){ Singleton<BaseGameManager>.Instance.OnNetCafe(null); }

	public void OnPark(){ Singleton<BaseGameManager>.Instance.OnPark(null); }

	public void OnStore(){ Singleton<BaseGameManager>.Instance.OnStore(null); }

	public void OnShrine(){ Singleton<BaseGameManager>.Instance.OnShrine(null); }
}
