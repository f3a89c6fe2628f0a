/*
 * Owns the top and bottom toolbars and moves through stage event groups with the bottom bar's
 * arrow buttons. Init reads the minimum and maximum group IDs from StageGroup and takes the first
 * active group in that range as the current one. It then sets the arrows, the top stage label, and
 * the bottom bar's anchor offset from a saved preference. OnArrow moves the ID left or right,
 * activates that group, relabels the top bar and tells the game manager. In Once mode the ID stops
 * at each end and the arrow at that end hides; in Loop mode the ID wraps around and both arrows
 * stay visible.
 */
using UnityEngine;
using System;

//---------------------------
/// <summary>
/// チュートリアルと本体のツールバーを分ける
/// </summary>
//---------------------------
public class ToolBar : MonoBehaviour
{

    [SerializeField]
    private BehaviorType behaviortype;  // 挙動
    [SerializeField]
    private Top top;                    // 上ツールバー
    [SerializeField]
    private Bottom bottom;              // 下ツールバー

    // 上ツールバー
    public Top GetTop
    {
	    get
	    {
		    return top;
	    }
    }

    // 下ツールバー
    public Bottom GetBottom
    {
	    get
	    {
		    return bottom;
	    }
    }

    // 現在のイベントグループID
    public int EventGroupID
    {
	    // If Init finds no active group, this keeps its previous value, which is 0 before it is
	    // ever set.
	    get;
	    private set;
    }

    // 最大
    public int MaxEventGroupNum
    {
	    get;
	    private set;
    }

    // 最低値
    public int MinEventGroupNum
    {
	    get;
	    private set;
    }

    //----------------------------
    /// <summary>
    /// 初期化
    /// </summary>
    //-----------------------------
    public void Init()
    {
	    // 最大値と最低値を取得
	    MaxEventGroupNum = Singleton<StageGroup>.Instance.GetLocationMaxID();
	    MinEventGroupNum = Singleton<StageGroup>.Instance.GetLocationMinID();


	    // Inclusive range, so GroupList must be indexable at every ID from the minimum to the
	    // maximum.
	    for( int i=MinEventGroupNum ; i<=MaxEventGroupNum ; i++ )
	    {
		    StageEventGroup groupdata = Singleton<StageGroup>.Instance.GroupList[i];
		    if( groupdata.CacheGameObject.activeSelf )
		    {
			    EventGroupID = i;
			    break;
		    }
	    }
	    // 矢印ボタン
	    BottomButtonActive();

	    // ラベル初期化
	    top.StageLabel = StageGroup.StageTag( EventGroupID );

        // アンカー設定
	    bottom.AnchorHeight = PlayerPrefs.GetFloat( "toolpos", 8.0f );
    }

    // ボタン
    private void BottomButtonActive()
    {
	    // Once mode shows the left arrow only above the minimum and the right arrow only below the
	    // maximum; for example, min 0, max 3 and ID 0 show only the right arrow.
	    if( behaviortype == BehaviorType.Once )
	    {
		    bottom.IsLeftArrowActive = ( EventGroupID > MinEventGroupNum );
		    bottom.IsRightArrowActive = ( EventGroupID < MaxEventGroupNum );
	    }
	    else
	    {
		    bottom.IsLeftArrowActive = true;
		    bottom.IsRightArrowActive = true;
	    }
    }


	//--------------------------------
	/// <summary>
	/// 上下ツールバーの有効化
	/// </summary>
	//--------------------------------
	public void IsToolBarActive( Type type )
	{
		// Type is a flag enum, so All (3) matches both checks; IsToolBarInActive hides only the
		// bottom bar when called without an argument.
		if( type.HasFlag( Type.Top ) ){
			top.IsActive = true;
		}

		if( type.HasFlag( Type.Bottom ) ){
			bottom.IsActive = true;
		}
	}

	//-------------------------------
	/// <summary>
	/// 上下ツールバーの無効化
	/// </summary>
	//-------------------------------
	public void IsToolBarInActive( Type type = Type.Bottom )
	{
		if( type.HasFlag( Type.Top ) ){
			top.IsActive = false;
		}

		if( type.HasFlag( Type.Bottom ) ){
			bottom.IsActive = false;
		}
	}

    //---------------------------------
    /// <summary>
    /// ツールバーボタン押下
    /// </summary>
    //----------------------------------
    public void OnArrow( Transform obj )
    {
	    // A transform that matches neither arrow leaves the ID unchanged, but the group is still
	    // activated and the game manager still notified.
	    AudioController.Play( "タップ" );

	    // 左右の判定
	    if( obj == bottom.LeftTransform ){
		    // 左
		    LeftMove();
	    }
	    else if( obj == bottom.RightTransform ){
		    // 右
		    RightMove();
	    }

	    // ステージ初期化
        StageGroup.EventGroupActive( EventGroupID );

	    // 上ラベル変更
	    top.StageLabel = StageGroup.StageTag( EventGroupID );

	    // ステージ移動を通知
	    Singleton<BaseGameManager>.Instance.OnStageMoveed();
    }

    // 左
    private void LeftMove()
    {
	    // Once mode clamps at the minimum and hides the left arrow, for example min 0 and ID 1
	    // gives 0; the right arrow is always shown again. Loop mode wraps to the maximum, for
	    // example 0 goes to -1 and then to max.
	    EventGroupID--;
	    if( behaviortype == BehaviorType.Once ){
		    bottom.IsRightArrowActive = true;
		    if( EventGroupID <= MinEventGroupNum ){
			    EventGroupID = MinEventGroupNum;
			    bottom.IsLeftArrowActive = false;
		    }
	    }
	    else{
		    if( EventGroupID < MinEventGroupNum ){
			    EventGroupID = MaxEventGroupNum;
		    }
	    }
    }

    // 右
    private void RightMove()
    {
	    // Once mode clamps at the maximum and hides the right arrow, and the left arrow is always
	    // shown again; Loop mode wraps from past the maximum back to the minimum.
	    EventGroupID++;
	    if( behaviortype == BehaviorType.Once ){
		    bottom.IsLeftArrowActive = true;
		    if( EventGroupID >= MaxEventGroupNum ){
			    EventGroupID = MaxEventGroupNum;
			    bottom.IsRightArrowActive = false;
		    }
	    }
	    else{
		    if( EventGroupID > MaxEventGroupNum ){
			    EventGroupID = MinEventGroupNum;
		    }
	    }
    }

    //----------------------
    /// <summary>
    /// 上ツールバー
    /// </summary>
    //-----------------------
    [System.Serializable]
    public class Top
    {
	    [SerializeField]
	    private GameObject obj;                 // オブジェクト

	    [SerializeField]
	    private UILabel stage_label;            // ステージ表示用

	    // 表示するステージ
	    public string StageLabel
	    {
		    get
		    {
			    return stage_label.text;
		    }
		    set
		    {
			    // A missing label is ignored, and a null or empty tag is shown as "タグ無し".
			    if( stage_label != null ){
			        stage_label.text = string.IsNullOrEmpty( value ) ? "タグ無し" : value;
			    }
		    }
	    }
	    
	    // アクティブかどうか
	    public bool IsActive
	    {
		    get
		    {
				return obj.activeSelf;
		    }
		    set
		    {
			    obj.SetActive( value );
		    }
    	}
    }

	//-------------------------
	/// <summary>
	/// 下ツールバー
	/// </summary>
	//-----------------------
	[System.Serializable]
	public class Bottom
	{
		[SerializeField]
		private GameObject obj;                     // オブジェクト

		[SerializeField]
		private UISprite leftarrow;		            // ボタン左矢印
		[SerializeField]
		private UISprite rightarrow;	            // ボタン右矢印

		/// <summary>
		/// Not serialized, so both accessors fetch it from obj on first use.
		/// </summary>
		private UIAnchor anchor;

		public float AnchorHeight
		{
			get
			{
				if( anchor == null ){
					anchor = obj.GetComponent<UIAnchor>();
				}
				return anchor.pixelOffset.y;
			}
			set
			{
				if( anchor == null ){
					anchor = obj.GetComponent<UIAnchor>();
				}
				Vector2 offset = anchor.pixelOffset;
				offset.y = value;
				anchor.pixelOffset = offset;
				// runOnlyOnce is set before AnchorUpdate, so the new y offset is applied now and
				// the anchor does not keep repositioning every frame.
				anchor.runOnlyOnce = true;
				anchor.AnchorUpdate();
			}
		}

		// アクティブかどうか
		public bool IsActive
		{
			get
			{
				return obj.activeSelf;
			}
			set
			{
				obj.SetActive( value );
			}
		}

		// ボタンの左矢印
		public Transform LeftTransform
		{
			get
			{
				return leftarrow.cachedTransform;
			}
		}

		// ボタンの右矢印
		public Transform RightTransform
		{
			get
			{
				return rightarrow.cachedTransform;
			}
		}


		// ボタンの左矢印
		public bool IsLeftArrowActive
		{
			get
			{
				return leftarrow.cachedGameObject.activeSelf;
			}
			set
			{
				// Passing false for iscolor means these setters only show or hide the arrow and
				// never reach the grey-out branch.
				ArrowActive( leftarrow, false, value );
			}
		}

		// ボタンの右矢印
		public bool IsRightArrowActive
		{
			get
			{
				return rightarrow.cachedGameObject.activeSelf;
			}
			set
			{
				ArrowActive( rightarrow, false, value );
			}
		}

		// 矢印ボタンの有効化
		private void ArrowActive( UISprite arrow, bool iscolor, bool value )
		{
			if( !( iscolor ) ){
				arrow.SetActive( value );
			}
			else{
				// Greys the arrow sprite and every direct child that carries a UILabel.
				arrow.SetColor( Color.gray );
				Transform sp = arrow.cachedTransform;
				for( int i=0 ; i<sp.childCount ; i++ ){
					UILabel l = sp.GetChild(i).GetComponent<UILabel>();
					if( l != null ){
						l.SetColor( Color.gray );
					}
				}
			}
		}
	}

	// 挙動
	public enum BehaviorType
	{
		Once,       // 一回のみOK
		Loop,       // 無限ループ
	}

	/// <summary>
	/// Values are separate bits, which lets HasFlag test for combinations such as All.
	/// </summary>
	[Flags]
	public enum Type
	{
		Top = 1,    // 上
		Bottom = 2, // 下
		All = 3,    // 全部
	}
}
