using UnityEngine;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// 「鳥のいる高原」という場所の「最初」みたいなイベント取得して弄れる.
/// </summary>
public class StageEventGroup : MonoBehaviour {
	[UnityEngine.SerializeField]
	private string _location;
	[UnityEngine.SerializeField]
	private string _tag;
	/// <summary>
	/// キャッシュしたゲームオブジェクト.
	/// </summary>
	private GameObject cachegameobj;
	/// <summary>
	/// キャッシュしたTransform.
	/// </summary>
	private Transform cachetransform;
	/// <summary>
	/// 背景のキャッシュ.
	/// </summary>
	[UnityEngine.SerializeField]
	public Transform BackGround { get; private set; }
	/// <summary>
	/// イベントのリストキャッシュ.
	/// </summary>
	[HideInInspector]
	[SerializeField]
	private List<StageObjEvent> list = new List<StageObjEvent>();
	/// <summary>
	/// Inspector拡張個別で実行チェック管理.
	/// </summary>
	[HideInInspector]
	public bool check;

	#region property

	/// <summary> ロケーション. </summary>
	/// <value>The location.</value>
	public string Location {
		get { return this._location; }
	}
	/// <summary> イニシャル. </summary>
	/// <value>The tag.</value>
	public string Tag {
		get { return this._tag; }
	}
	/// <summary>
	/// イベントのリスト取得.
	/// </summary>
	/// <value>The event list.</value>
	public List<StageObjEvent> EventList {
		get { return this.list; }
	}
	/// <summary>
	/// このオブジェクトが持っているゲームオブジェクト.
	/// </summary>
	/// <value>The cache game object.</value>
	public GameObject CacheGameObject {
		get {
			if(this.cachegameobj == null) {
				this.cachegameobj = base.gameObject;
			}
			return this.cachegameobj;
		}
	}
	/// <summary>
	/// このオブジェクトが持っているTransform.
	/// </summary>
	/// <value>The cache transform.</value>
	public Transform CacheTransform {
		get {
			if(this.cachetransform == null){
				this.cachetransform = base.transform;
			}
			return this.cachetransform;
		}
	}

	/// <summary>
	/// オブジェクトの名前を返す.
	/// </summary>
	/// <value>The name of the object.</value>
	public string ObjName {
		get { return this.CacheGameObject.name; }
	}

	#endregion

	void Awake() {
		AnchorInit();
	}

	#region init

	/// <summary>
	/// 初期化.
	/// </summary>
	public void Init() {
		Transform parent = base.transform;
		this.list.Clear();
		// Looks three levels deep in name order, so the event list order follows the hierarchy
		// names.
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
	/// 背景、イベントオブジェクト含め、子供になりsる全てをアンカー設定.
	/// </summary>
	public void AnchorInit() {
		// Only direct children are anchored, and the first child named "Background" is kept as the
		// background.
		foreach(Transform child in CacheTransform.Cast<Transform>().OrderBy(t => t.name)) {
			if(child.name == "Background") {
				if(BackGround == null) {
					BackGround = child;
				}
			}
			var anchor = child.GetComponent<tk2dCameraAnchor>();
			if(anchor != null) {
				anchor.AnchorCamera = Camera.main;
				// Pins every anchored child to the middle of the main camera with no offset, so
				// positions are set from the layout and not kept from the scene.
				anchor.AnchorOffsetPixels = Vector2.zero;
				anchor.AnchorPoint = tk2dBaseSprite.Anchor.MiddleCenter;
				anchor.ForceUpdateTransform();
			}
		}
	}

	/// <summary>
	/// イベントをキャッシュする.
	/// </summary>
	/// <param name="obj">Object.</param>
	private void AddList(Transform obj) {
		var evt = obj.GetComponent<StageObjEvent>();
		// The Contains check keeps an event from being added or set up twice.
		if(evt != null && this.list.Contains(evt) == false) {
			evt.Init();
			this.list.Add(evt);
		}
	}

	#endregion

}
