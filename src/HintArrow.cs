/*
 * Moves one hint arrow through a list of anchor transforms, reparenting the arrow so it follows
 * whichever anchor it sits on.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HintArrow : MonoBehaviour {

	[SerializeField]
	private	Transform	hintarrow;
	[SerializeField]
	private	Transform[]	hintarrow_point;

	private	int			count;
	private	int			maxpoint;
	
	private	GameObject	cachegameobj;
	
	// 矢印オブジェクト
	public UISprite ArrowSprite{
		get;
		private set;
	}
	// 矢印アクティブ
	public bool IsArrowActive{
		get{ return cachegameobj.activeSelf; }
		set{ cachegameobj.SetActive(value); }
	}


	// Use this for initialization
	void Awake () {
		cachegameobj = hintarrow.gameObject;
		IsArrowActive = false;
		ArrowSprite = hintarrow.GetComponent<UISprite>();
		// This is the highest usable index. With three anchors it is 2, and with none it is -1, so
		// no call ever shows the arrow.
		maxpoint = hintarrow_point.Length - 1;
	}

	// Use this for initialization
	void Start () {

	}

	/// <summary>
	/// Each run shows the arrow at the next anchor in order and advances count. Once every anchor
	/// has been used, further runs do nothing.
	/// </summary>
	public IEnumerator SetPoint(){
		if(count <= maxpoint){
			SetPoint(count);
			count++;
		}
		yield return null;
	}
	
	// 矢印を移動するための位置情報
	public void SetPoint(int pointid){
		if(pointid <= maxpoint){
			IsArrowActive = true;
			// Reparenting and then zeroing local position and rotation places the arrow exactly on
			// the anchor.
			hintarrow.parent = hintarrow_point[pointid];
			hintarrow.localPosition = Vector3.zero;
			hintarrow.localRotation = Quaternion.identity;
		}
	}

	// ヒントを出していない画面に移った時にヒントの矢印を消す
	public IEnumerator IHintArrowInActive(){
		// Waits one frame before hiding the arrow.
		yield return null;
		IsArrowActive = false;
	}
}
