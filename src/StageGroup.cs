using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class StageGroup : Singleton<StageGroup> {

	#region property private var

	/// <summary>
	/// StageEvenetGroupスクリプトキャッシュ.
	/// </summary>
	[SerializeField]
	private List<StageEventGroup> grouplist = new List<StageEventGroup>();

	/// <summary>
	/// ゲームオブジェクトをキャッシュ.
	/// </summary>
	/// <value>The grouplist.</value>
	public List<StageEventGroup> GroupList { get { return this.grouplist; } } 
	/// <summary>
	/// リストのカウントを常に返す.
	/// </summary>
	/// <value>The group list count.</value>
	public static int GroupListCount { get { return Singleton<StageGroup>.Instance.grouplist.Count; } }
	/// <summary>
	/// 衝突判定（タッチ判定）キャッシュ.
	/// </summary>
	/// <value>The obj coll.</value>
	public GameObject ObjColl { get; private set; }
	/// <summary>
	/// 現在の場所を取得（静的じゃないから変な読み方してもダメよ）.
	/// </summary>
	/// <value>The location.</value>
	public string Location { get; private set; }
	/// <summary>
	/// 今いるステージ（例：「とある場所」）.
	/// </summary>
	private string locationname;
	/// <summary>
	/// いま表示しているオブジェクトをキャッシュしています.
	/// </summary>
	private GameObject nowobj;
	/// <summary>
	/// 場所の列挙をキャッシュ.
	/// </summary>
	private Dictionary<string, List<int>> locationlist = new Dictionary<string, List<int>>();
	/// <summary>
	/// 場所の列挙をキャッシュ.
	/// </summary>
	/// <value>The location list.</value>
	public Dictionary<string, List<int>> LocationList { get { return this.locationlist; } }
	/// <summary>
	/// 衝突判定オブジェクトがアクティブか.
	/// </summary>
	/// <value><c>true</c> if is object coll; otherwise, <c>false</c>.</value>
	public bool IsObjColl {
		get { return ObjColl.activeSelf; }
		set { this.ObjColl.SetActive(value); }
	}

	#endregion
	
	#region mono

	/// <summary>
	/// Takes the first child tagged "ObjColl" in name order; IsObjColl throws if there is no such
	/// child.
	/// </summary>
	void Awake() {
		// 不透明与えたりアンカー設定したり
		foreach(Transform child in transform.Cast<Transform>().OrderBy(t => t.name)) {
			if(child.tag == "ObjColl" && this.ObjColl == null) {
				ObjColl = child.gameObject;
			}
		}
		// Locations must be indexed before anchoring, and both use grouplist as serialized,
		// because Init is not called here.
		InitLocation();
		AnchorInit();
	}

	#endregion

	#region init

	/// <summary>
	/// ステージグループを検索.
	/// </summary>
	public void Init() {
		Transform parent = base.transform;
		this.grouplist.Clear();
		foreach(Transform child in parent.Cast<Transform>().OrderBy(t => t.name)) {
			AddList(child);
			foreach(Transform childs in child.Cast<Transform>().OrderBy(t => t.name)) {
				AddList(childs);
				foreach(Transform examine in childs.Cast<Transform>().OrderBy(t => t.name)) {
					AddList(examine);
				}
			}
		}
	}

	/// <summary>
	/// アンカーを楽にするすごいやつ.
	/// </summary>
	private void AnchorInit() {
		for(int i = 0 ; i < grouplist.Count ; i++) {
			this.grouplist[i].AnchorInit();
		}
	}

	#region static method

	/// <summary>
	/// 初期表示イベントグループ決める.
	/// </summary>
	/// <param name="id">Identifier.</param>
	public static void FirstEventGroupActive(int id) {
		Singleton<StageGroup>.Instance._FirstEventGroupActive(id);
	}

	/// <summary>
	/// イベントグループを表示するよ.
	/// </summary>
	/// <param name="id">Identifier.</param>
	public static void EventGroupActive(int id) {
		Singleton<StageGroup>.Instance._EventGroupActive(id);
	}

	/// <summary>
	/// 場所を指定して，ステージを取得.
	/// </summary>
	/// <returns>The stage.</returns>
	/// <param name="locationname">Locationname.</param>
	/// <param name="stagetag">Stagetag.</param>
	public static GameObject GetStage(string locationname, string stagetag) {
		return Singleton<StageGroup>.Instance._GetStage(locationname, stagetag);
	}

	/// <summary>
	/// オブジェクト名からキャッシュしたオブジェクトを返すよ.
	/// </summary>
	/// <returns>The stage object.</returns>
	/// <param name="objname">オブジェクト名.</param>
	public static GameObject GetStageObject(string objname) {
		return Singleton<StageGroup>.Instance._GetStageObject(objname);
	}

	/// <summary>
	/// ステージのタグを返すよ.
	/// </summary>
	/// <returns>タグ.</returns>
	/// <param name="id">Identifier.</param>
	public static string StageTag(int id) {
		return Singleton<StageGroup>.Instance._StageTag(id);
	}

	#endregion

	/// <summary>
	/// ステージグループを連レスト.
	/// </summary>
	/// <param name="obj">Object.</param>
	private void AddList(Transform obj) {
		var stage = obj.GetComponent<StageEventGroup>();
		if(stage != null) {
			stage.Init();
			if(!this.grouplist.Contains(stage)) {
				this.grouplist.Add(stage);
			}
		}
	}

	/// <summary>
	/// 場所をキャッシュしてしまう.
	/// </summary>
	private void InitLocation() {
		// GroupBy keeps the order in which each location first appears; each ID is the group's
		// grouplist position, so locations A,A,B,A give A=[0,1,3] and B=[2].
		var group_list = from g in grouplist
			group g by g.Location into groups
			select groups;
		foreach(var group in group_list) {
			var idlist = new List<int>();
			foreach(var stage in group) {
				idlist.Add(grouplist.IndexOf(stage));
			}
			if(!locationlist.ContainsKey(group.Key)) {
				locationlist.Add(group.Key, idlist);
			} else {
				locationlist[group.Key] = idlist;
			}
		}

		// Passing an empty key falls back to the first location, or leaves locationname null when
		// there are no groups.
		SetLocation(string.Empty);
	}

	/// <summary>
	/// 場所を返す.
	/// </summary>
	/// <returns>The location.</returns>
	public List<int> GetLocation() {
		return this.locationlist[this.locationname];
	}

	/// <summary>
	///  現在の場所の最新のステージのインデックスを返す.
	/// </summary>
	/// <returns>The location max I.</returns>
	public int GetLocationMaxID() {
		// Throws if the current location is unset or has no entries.
		int locationmax = this.locationlist[this.locationname].Count;
		return this.locationlist[this.locationname][locationmax - 1];
	}

	/// <summary>
	/// 現在の場所の最初のステージのインデックスを返す.
	/// </summary>
	/// <returns>The location minI.</returns>
	public int GetLocationMinID() {
		return this.locationlist[this.locationname][0];
	}

	/// <summary>
	/// 現在の場所のステージのインデックスを返す.
	/// </summary>
	/// <returns>The location I.</returns>
	public int GetLocationID(int id) {
		return this.locationlist[this.locationname][id];
	}

	/// <summary>
	/// ロケーションをセットする.
	/// </summary>
	/// <param name="key">Key.</param>
	public void SetLocation(string key) {
		// On an unknown key, the fallback is the first key in dictionary order.
		if(this.locationlist.ContainsKey(key) == false) {
			Debug.Log("[" + this.locationname + "]そんな場所はないよー！");
			foreach(string loc in this.locationlist.Keys) {
				this.locationname = loc;
				break;
			}
			return;
		}
		this.locationname = key;
	}

	/// <summary>
	/// 今いるステージのインデックスを返すよ.
	/// </summary>
	/// <returns>The stage number.</returns>
	public int NowStageID() {
		// Returns 0 both when nothing is shown and when the shown object is not in the list, so 0
		// does not prove the first stage.
		for(int i = 0 ; i < grouplist.Count ; i++) {
			if((this.nowobj != null)) {
				if(this.nowobj == grouplist[i].CacheGameObject) {
					return i;
				}
			}
		}
		return 0;
	}

	/// <summary>
	/// ステージをアクティブにするよ.
	/// </summary>
	/// <param name="locationkey">Locationkey.</param>
	/// <param name="stagetag">Stagetag.</param>
	public void ActiveStage(string locationkey, string stagetag) {
		for(int i = 0 ; i < grouplist.Count ; i++) {
			// If more than one group matches, all of them are shown and the last one becomes
			// nowobj.
			bool active = (grouplist[i].Location == locationkey) && (grouplist[i].Tag == stagetag);
			grouplist[i].CacheGameObject.SetActive(active);
			if(active) {
				this.nowobj = grouplist[i].CacheGameObject;
			}
		}
	}

	/// <summary>
	/// タグで判定して活性.
	/// </summary>
	/// <param name="stagetag">Stagetag.</param>
	public void ActiveStage(string stagetag) {
		for(int i = 0 ; i < grouplist.Count ; i++) {
			bool active = (grouplist[i].Tag == stagetag);
			grouplist[i].CacheGameObject.SetActive(grouplist[i].Tag == stagetag);
			if(active) {
				this.nowobj = grouplist[i].CacheGameObject;
			}
		}
	}

	/// <summary>
	///イベントグループを選択して表示させる.
	/// </summary>
	/// <returns>The group active.</returns>
	/// <param name="id">Identifier.</param>
	private void _EventGroupActive(int id) {
		// Needs a stage to be shown already; nowobj is null until one of the activation methods
		// has run.
		this.nowobj.SetActive(false);
		this.nowobj = this.grouplist[id].CacheGameObject;
		this.nowobj.SetActive(true);
		Location = grouplist[id].Location + "の" + grouplist[id].Tag;
	}

	/// <summary>
	/// シた関連のみに希が付くもの.
	/// </summary>
	/// <returns>The first event group active.</returns>
	/// <param name="id">Identifier.</param>
	private void _FirstEventGroupActive(int id) {
		foreach(StageEventGroup group in this.grouplist) {
			if(group.CacheGameObject.activeSelf) {
				group.CacheGameObject.SetActive(false);
			}
		}
		// Every group is hidden first, then the group at id is shown.
		this.nowobj = this.grouplist[id].CacheGameObject;
		this.nowobj.SetActive(true);
	}

	/// <summary>
	/// 場所を指定して，ステージを取得.
	/// </summary>
	/// <returns>The stage.</returns>
	/// <param name="locationname">Locationname.</param>
	/// <param name="stagetag">Stagetag.</param>
	private GameObject _GetStage(string locationname, string stagetag) {
		for(int i = 0 ; i < grouplist.Count ; i++) {
			if(this.grouplist[i].Location == locationname && this.grouplist[i].Tag == stagetag) {
				return this.grouplist[i].CacheGameObject;
			}
		}
		return null;
	}

	/// <summary>
	/// オブジェクト名からキャッシュしたオブジェクトを返すよ.
	/// </summary>
	/// <returns>The stage object.</returns>
	/// <param name="objname">オブジェクト名.</param>
	private GameObject _GetStageObject(string objname) {
		// Returns the first name match, taking groups in order and then events in order.
		for(int i = 0 ; i < grouplist.Count ; i++) {
			for(int j = 0 ; j < grouplist[i].EventList.Count ; j++) {
				// キャッシュしたオブジェクトを取る方法.
				GameObject obj = grouplist[i].EventList[j].CacheGameObject;
				if(obj.name == objname) {
					return obj;
				}
			}
		}
		return null;
	}

	/// <summary>
	/// ステージのタグを返すよ.
	/// </summary>
	/// <returns>タグ.</returns>
	/// <param name="id">Identifier.</param>
	private string _StageTag(int id) {
		string stagetag = string.Empty;
		// A negative id still throws; only ids that are too large get the placeholder tag.
		if(id < grouplist.Count) {
			stagetag = grouplist[id].Tag;
			// A valid lookup also updates Location as a side effect.
			Location = grouplist[id].Location + "の" + grouplist[id].Tag;
		} else {
			stagetag = "バグです";
		}
		return stagetag;
	}

	#endregion

}
