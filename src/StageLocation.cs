using UnityEngine;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// This is a non-singleton copy of StageGroup's logic. Init collects the groups and then indexes
/// their locations.
/// </summary>
public class StageLocation : MonoBehaviour {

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
	/// 衝突判定（タッチ判定）キャッシュ.
	/// </summary>
	/// <value>The obj coll.</value>
	public GameObject ObjColl { get; private set; }
	/// <summary>
	/// 今いるステージ（例：「とある場所」）.
	/// </summary>
	private string locationname;
	/// <summary>
	/// 場所の列挙をキャッシュ.
	/// </summary>
	private Dictionary<string, List<int>> locationlist = new Dictionary<string, List<int>>();
	/// <summary>
	/// いま表示しているオブジェクトをキャッシュしています.
	/// </summary>
	private GameObject nowobj;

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
		InitLocation();
	}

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
		// Each ID is the group's grouplist position, e.g. A,B,A gives A=[0,2] and B=[1].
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
		foreach(var kv in this.locationlist) {
			foreach(var val in kv.Value) {
				Debug.Log(kv.Key + "=" + val);
			}
		}
	}

	/// <summary>
	/// ロケーションをセットする.
	/// </summary>
	/// <param name="key">Key.</param>
	public void SetLocation(string key) {
		// Unlike StageGroup, an unknown key keeps the previous location.
		if(this.locationlist.ContainsKey(key) == false) {
			Debug.Log("[" + this.locationname + "]そんな場所はないよー！");
			return;
		}
		this.locationname = key;
	}

	/// <summary>
	///イベントグループを選択して表示させる.
	/// </summary>
	/// <returns>The group active.</returns>
	/// <param name="id">Identifier.</param>
	public void EventGroupActive(int id) {
		// Throws until FirstEventGroupActive has set nowobj.
		this.nowobj.SetActive(false);
		this.nowobj = this.grouplist[id].CacheGameObject;
		this.nowobj.SetActive(true);
	}

	/// <summary>
	/// シた関連のみに希が付くもの.
	/// </summary>
	/// <returns>The first event group active.</returns>
	/// <param name="id">Identifier.</param>
	public void FirstEventGroupActive(int id) {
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
	/// オブジェクト名からキャッシュしたオブジェクトを返すよ.
	/// </summary>
	/// <returns>The stage object.</returns>
	/// <param name="objname">オブジェクト名.</param>
	public GameObject GetStageObject(string objname) {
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
	public string StageTag(int id) {
		string stagetag = string.Empty;
		// Ids that are too large get the placeholder tag, but negative ids throw.
		if(id < grouplist.Count) {
			stagetag = grouplist[id].Tag;
		} else {
			stagetag = "バグです";
		}
		return stagetag;
	}

	#endregion

}
