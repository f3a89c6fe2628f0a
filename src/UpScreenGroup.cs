/*
 * Owns the set of up-screen views: it instantiates each configured prefab as a child, registers it
 * by name and wires its triggers, then shows one view at a time over shared background objects.
 * Awake picks up a background child and builds everything through Init, hiding every child; Start
 * adds the stage and text-window backgrounds afterward. OnUpScreenName or OnUpScreen turns the
 * backgrounds on, swaps the bottom banners, hides the bottom toolbar and makes the chosen view
 * current in prev_upobj. OnUpScreenClose undoes that.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

//アップ画面をまとめて管理するクラス
public class UpScreenGroup : Singleton<UpScreenGroup>
{
	[System.Serializable]
	public class UpObjEvent
	{
		public GameObject prefabs;
		public List<Event> upevent;
		public	UpObjEvent()
		{
			prefabs = null;
			upevent = new List<Event>();
		}
		public string Tag
		{
			get { return prefabs != null ? prefabs.name : "アップ画面プレハブ無し";}
		}
		[System.Serializable]
		public class Event
		{
			public string objname;
			public List<EventDelegate> addevent;
			public List<EventDelegate> drag;
			public List<EventDelegate> dragout;
			public bool delete;
			public Event(){
				addevent = new List<EventDelegate>();
				drag = new List<EventDelegate>();
				dragout = new List<EventDelegate>();
			}
		}
		public bool inspector = false;
		public bool addevent = false;
		public bool delete = false;
	}

	//全てのBGをセットする変数
	private List<GameObject> bgobj = new List<GameObject>();
	//インスペクター
	//DB用しよう！
	[SerializeField][HideInInspector]
	private List<UpObjEvent> upobjevent = new List<UpObjEvent>();

	//子オブジェクトをリストで格納する変数
	private List<GameObject> upobj = new List<GameObject>();
	//外部からインスペクターにセットしたアップ画面用の情報を取得するための列挙体
	public List<UpObjEvent> GetUpObjEvent { get { return upobjevent; } }
	//格納用のディクショナリ
	private Dictionary<string, UpScreenEvent> screenevent = new Dictionary<string, UpScreenEvent>();
	//pre upobject name
	private GameObject prev_upobj;

	//×ボタンの名称を規定する変数
	private GameObject closebutton;

	//ここからゲッター/・・・
	//アップ画面が表示されているかどうか
	public bool IsUpScreen
	{ 
		// Reports only the first background's state; setting it toggles every non-null background
		// at once.
		get { return bgobj[0] != null ? bgobj[0].activeSelf : false; } 
		set 
		{
			for(int i = 0; i < bgobj.Count; i++)
			{
				if(bgobj[i])
					bgobj[i].SetActive(value);
			}
		}
	}
	
	//ここからゲッター/・・・
	//現在のアップ画面の名前をセットする変数
	public string NowUpScreenName
	{
		get { 
				string ret_name = string.Empty;
				// An empty string means no view is currently shown.
				if(prev_upobj != null) ret_name = prev_upobj.name;
				return ret_name;
			}
	}

	public int UpObjCount { get { return upobj.Count; } }

	//格納用の辞書を外部に教える変数
	public Dictionary<string, UpScreenEvent> ScreenEvent { get { return screenevent; } }

	void Awake()
	{
		//子オブジェクトの取得
		var childandchild = from Transform nasted in transform
							orderby nasted.name
							select nasted;
		foreach(var childobj in childandchild)
		{
			if(childobj.tag == "ObjColl")
			{
				if (!bgobj.Contains(childobj.gameObject))
				{
					bgobj.Add(childobj.gameObject);
					// Only the first name-sorted child tagged ObjColl is taken as a background.
					break;
				}
			}
		}

		// Init runs before Start, so at this point only that child background exists and is hidden
		// by IsUpScreen = false.
		Init();
	}

	void Start()
	{
		//アップ画面BGが入っていなければいれておく
		if (!bgobj.Contains(StageGroup.Instance.ObjColl)) bgobj.Add(StageGroup.Instance.ObjColl);
		if (!bgobj.Contains(TextWindow.Instance.Frame)) bgobj.Add(TextWindow.Instance.Frame);

		closebutton = TextWindow.Instance.CloseButton;
	}

	public void AddList()
	{
		upobjevent.Add(new UpObjEvent());
	}

	//リストにイベントを仕込む！
	public void AddEvent()
	{
		foreach(var obj in upobjevent)
		{
			if(obj.addevent)
			{
				obj.upevent.Add(new UpObjEvent.Event());
				obj.addevent = false;
			}
		}
	}

	//リストを削除する！
	public void DeleteList()
	{
		foreach(var obj in upobjevent)
		{
			if(obj.delete)
			{
				// Removes only the first flagged entry per call; the break is required because
				// changing the list while foreach enumerates it throws.
				upobjevent.Remove(obj);
				break;
			}
		}
	}
	
	//リスト内のイベントを削除する！
	public void DeleteEvent()
	{
		foreach(var obj in upobjevent)
		{
			foreach(var evet in obj.upevent)
			{
				// At most one flagged event per entry is removed per call, for the same
				// enumeration reason; the outer loop keeps going because it enumerates a different
				// list.
				if(evet.delete)
				{
					obj.upevent.Remove(evet);
					break;
				}
			}
		}
	}

	//リストを全て削除する
	public void DeleteAllList()
	{
		upobjevent.Clear();
	}

	void Init()
	{
		UpEventEntry();

		var childobj = from Transform nasted in transform orderby nasted.name select nasted;
		foreach(var active in childobj)
		{
			if(active.gameObject.activeSelf)
				active.SetActive(false);
		}

		IsUpScreen = false; 
	}

	void UpEventEntry()
	{
		for(int i = 0; i < upobjevent.Count; i++)
		{
			GameObject instans = NGUITools.AddChild(gameObject, upobjevent[i].prefabs);
			UpScreenEvent temp = instans.AddComponent<UpScreenEvent>();
			// A prefab named "UpTV" yields a child named "UpTV(Clone)", which is renamed and
			// stored as "UpTV".
			string key = temp.name.Replace("(Clone)", string.Empty);
			temp.name = key;
			temp.Init();

			// A later prefab with an already registered name is still instantiated as a child but
			// is neither registered nor wired.
			if(screenevent.ContainsKey(key)) continue;
			
			screenevent.Add(key, temp);
			foreach(var obj in screenevent[key].EventTrigger)
			{
				foreach(var obj2 in upobjevent)
				{
					foreach(var obj3 in obj2.upevent)
					{
						// Only this view's own event list wires its triggers.
						if(obj2 == upobjevent[i] && obj.Key == obj3.objname)
						{
							// Hands the configured lists to the trigger; if several events in this
							// view share one objname, the last one in the list wins.
							obj.Value.onPress		= obj3.addevent;
							obj.Value.onDrag		= obj3.drag;
							obj.Value.onDragEnd		= obj3.dragout;
						}
					}
				}
			}
		}
	}
	
	//アップ画面オブジェクトを表示する
	public void OnUpScreenName(string objname)
	{
		GameObject temp = _GetUpScreenObj(objname);
		if(temp == null) return; 

		if(AdManager.Instance != null)
		{
			AdManager.Instance.BannerHide("下段バナー"); AdManager.Instance.BannerShow("アップ画面下段バナー"); //アップ画面下段バナー表示
		}

		UIManager.Instance.GetToolBar.IsToolBarInActive(ToolBar.Type.Bottom);

		IsUpScreen = true;
		if(prev_upobj != null) 
		{
			prev_upobj.SetActive(false);
			prev_upobj = null;
		}
		temp.SetActive(true);
		prev_upobj = temp;
	}

	//アップ画面オブジェクトを表示する
	public void OnUpScreen(GameObject obj)
	{
		// Unlike OnUpScreenName, this takes the view object directly, so it need not be registered
		// in screenevent.
		if(obj == null) 
		{
			Debug.Log("アップ画面がセットされていません！");
			return;
		}

		if(AdManager.Instance != null)
		{
			AdManager.Instance.BannerHide("下段バナー"); AdManager.Instance.BannerShow("アップ画面下段バナー"); //アップ画面下段バナー表示
		}

		UIManager.Instance.GetToolBar.IsToolBarInActive(ToolBar.Type.Bottom);

		IsUpScreen = true;
		if(prev_upobj != null) 
		{
			prev_upobj.SetActive(false);
			prev_upobj = null;
		}
		obj.SetActive(true);
		prev_upobj = obj;
	}

	//リストにオブジェクトをセットする関数
	void AddAcitveObj(GameObject obj)
	{
		obj.SetActive(true);
		upobj.Add(obj);
	}

	/// <summary>
	/// アップ画面をこの関数で閉じる、閉じる処理が変わったらこの関数を変えてね
	/// </summary>
	public void OnUpScreenClose()
	{
		// Backgrounds and toolbar are reset first, then the current view is hidden and the banners
		// swapped back; if no view is showing, the second step only logs.
		UpScreenClose();
		UpScreenObjClose();

	}
	public static GameObject GetUpScreenObj(string objname) { return Instance._GetUpScreenObj( objname ); }
	GameObject _GetUpScreenObj(string objname)
	{
		// Views are registered with an "Up" prefix, so passing "TV" looks up "UpTV".
		string key = "Up" + objname;
		if(!screenevent.ContainsKey(key))
		{
			Debug.Log("アップ画面がセットされていません！");
			return null;
		}
		var obj = screenevent[key].CacheGameObject;
		if(obj == null) 
		{
			Debug.Log("アップ画面がセットされていません！");
			return null;
		}
		return obj;
	}

	//アップ画面のオブジェクトを取得する関数
	public static GameObject GetUpObject(string objname){ return Instance._GetUpObject(objname); }

	GameObject _GetUpObject(string objname)
	{
		// Searches every view's triggers in dictionary order and returns the first match; objname
		// must be given without spaces, since keys are stored that way.
		foreach(var key in screenevent.Keys)
		{
			var dic = screenevent[key].EventTrigger;
			if(dic.ContainsKey(objname))
				return dic[objname].gameObject;
		}
		Debug.LogWarning("アップ画面の中に" + objname + "オブジェクトがないよ！！");
		return null;
	}

	//アップ画面内のオブジェクトを表示する関数(大きくする奴用)
	public void UpObjectActive(string objname) { _GetUpObject(objname).SetActive(true); } 
	public void UpObjectInActive(string objname) { _GetUpObject(objname).SetActive(false); }

	/// <summary>
	/// Ups the screen obj close.
	/// アップ画面を閉じる関数 リストを初期化して閉じる
	/// </summary>
	public void UpScreenObjClose()
	{
		if(prev_upobj == null)
		{
			Debug.Log("アップ画面が表示されていません！");
			return;
		}


		if(AdManager.Instance != null)
		{
			AdManager.Instance.BannerHide("アップ画面下段バナー"); AdManager.Instance.BannerShow("下段バナー"); //アップ画面下段バナー非表示
		}

		// Closing the "UpTV" view, opened with the name "TV", also hides CommonWebView.
		if(prev_upobj.name == "UpTV")
		{
			CommonWebView.Hide();
		}
		prev_upobj.SetActive(false);
		prev_upobj = null;

		// Only the first background named "UpScreenBg" is turned off here; the others are left to
		// UpScreenClose.
		for(int i = 0; i < bgobj.Count; i++)
		{
			if(bgobj[i] == null) continue;
			if(bgobj[i].name == "UpScreenBg")
			{
				bgobj[i].SetActive(false);
				break;
			}
		}
	}

	public void UpScreenClose()
	{
		// Turns off every background, clears the stage's ObjColl flag and brings back all
		// toolbars; the current view and banners are left to UpScreenObjClose.
		IsUpScreen = false;
		if(StageGroup.Instance.IsObjColl)
			StageGroup.Instance.IsObjColl = false;
		UIManager.Instance.GetToolBar.IsToolBarActive(ToolBar.Type.All);
	}
}
