using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// ステージのオブジェクトの時イベントクラス.
/// </summary>
public class StageObjEvent : MonoBehaviour {
	/// <summary>
	/// 最初タップしたときのイベントデリ.
	/// </summary>
	[HideInInspector]
	public List<EventDelegate> downevent = new List<EventDelegate>();
	/// <summary>
	/// タップを完了したときのイベントデリ.
	/// </summary>
	[HideInInspector]
	public List<EventDelegate> upevent = new List<EventDelegate>();
	/// <summary>
	/// タップしたオブジェクトがどっか行ったときのイベントデリ.
	/// </summary>
	[HideInInspector]
	public List<EventDelegate> moveevent = new List<EventDelegate>();
	/// <summary>
	/// タップしたオブジェクトがどっかへ行ったときに1回来るイベントデリ.
	/// </summary>
	[HideInInspector]
	public List<EventDelegate> movedevent = new List<EventDelegate>();
	/// <summary>
	/// キャッシュしたゲームオブジェクト.
	/// </summary>
	private GameObject cachegameobj;
	/// <summary>
	/// キャッシュしたTransform.
	/// </summary>
	private Transform cachetransform;
	private ButtonTweenScale tweenscale;
	/// <summary>
	/// Inspector目視確認用.
	/// </summary>
	[HideInInspector]
	public bool check;


	#region property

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

	}

	/// <summary>
	/// 初期化.
	/// </summary>
	public void Init() {
		// Moves the object to the "StageObj" layer; if that layer is not defined, NameToLayer
		// returns -1.
		CacheGameObject.layer = LayerMask.NameToLayer("StageObj");
	}

	/// <summary>
	/// Each touch phase runs its own delegate list, and subclasses can override a phase.
	/// </summary>
	public virtual void ButtonDown() {
		EventDelegate.Execute(downevent);
	}

	public virtual void ButtonUp() {
		EventDelegate.Execute(upevent);
	}

	public virtual void ButtonMove() {
		EventDelegate.Execute(moveevent);
	}

	public virtual void ButtonMoved() {
		EventDelegate.Execute(movedevent);
	}
}
