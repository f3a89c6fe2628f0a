/*
 * Each TextPlate holds two alternative speaker plates for one side of the text window: a name-only
 * plate and an icon plate that adds a face sprite above the name. Init has to run before anything
 * else, because it caches the sprite and label components and hides both plates. PlateChange shows
 * one of the two for a speaker name, or neither when the name is empty. PlateColor and PlateActive
 * then act only on whichever plate is currently shown.
 */
using UnityEngine;

//------------------------------
/// <summary>
/// テキストウィンドウに表示するネームプレート
/// </summary>
//-------------------------------
public class TextPlate : MonoBehaviour
{

	[SerializeField]
	private NamePlate nameplate;            // 名前
	[SerializeField]
	private IconPlate iconplate;            // アイコン

	// プレートが有効かどうか
	public bool IsNamePlateActive
	{
		get
		{
			return nameplate.IsActive;
		}
		// Setting always shows one plate and hides the other, so this property cannot hide both at
		// once.
		set
		{
			nameplate.IsActive = value;
			iconplate.IsActive = !(value);
		}
	}

	//-------------------------------
	/// <summary>
	/// 初期化
	/// </summary>
	//--------------------------------
	public void Init()
	{
		nameplate.Init();
		iconplate.Init();
	}

	void Start()
	{

	}

	//--------------------------------
	/// <summary>
	/// プレートの有効化
	/// </summary>
	//--------------------------------
	public void PlateActive( bool active )
	{
		// 有効化を切り替える
		if( nameplate.IsActive ){
			nameplate.IsActive = active;
		}

		if( iconplate.IsActive ){
			iconplate.IsActive = active;
		}
	}

	//--------------------------------
	/// <summary>
	/// プレート、表示の色を変更する
	/// </summary>
	//--------------------------------
	public void PlateColor( bool dark )
	{
		if( nameplate.IsActive ){
			nameplate.PlateColor( dark );
		}

		if( iconplate.IsActive ){
			iconplate.PlateColor( dark );
		}
	}

	//----------------------------
	/// <summary>
	/// ネームプレートの交換
	/// </summary>
	//----------------------------
	public void PlateChange( PlateType tyep, string _name )
	{
		// StringNullEmpty
		if( string.IsNullOrEmpty( _name ) ){
			// どちらも無効化
			nameplate.IsActive = false;
			iconplate.IsActive = false;
		}
		else{
			// PlateType.Name shows the name plate; any other value, such as Icon, shows the icon
			// plate with its face sprite.
			bool isname = tyep == PlateType.Name;
			nameplate.IsActive = isname;
			if( nameplate.IsActive ){
				nameplate.PlateColor( false );
				// 名前を表示
				nameplate.NameLabel = _name;
			}
			
			iconplate.IsActive = !isname;
			if( iconplate.IsActive ){
				iconplate.PlateColor( false );
				// 名前とスプライトを表示
				iconplate.NameLabel = _name;
				// The sprite name is built from the speaker name, so "チロ" becomes "顔(チロ)", and the
				// atlas must hold a sprite with exactly that name.
				iconplate.SpriteName = PublicMethod.StringBuild( "顔(", _name, ")" );
			}
		}
	}

	//----------------------
	/// <summary>
	/// 名前のみのプレート
	/// </summary>
	//----------------------
	[System.Serializable]
	public class NamePlate
	{
		[SerializeField]
		protected GameObject obj;           // オブジェクト

		protected UISprite name_plate;      // プレート
		protected UILabel name_label;       // ネーム表示

		// 初期化
		public virtual void Init()
		{
			// Expects a UISprite on the plate object itself and a UILabel on its first child; any
			// other hierarchy makes Init fail.
			name_plate = obj.GetComponent<UISprite>();
			name_label = name_plate.cachedTransform.GetChild(0).GetComponent<UILabel>();
		
			if( IsActive ){
				IsActive = false;
			}
		}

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

		// プレートとラベルの色
		public virtual void PlateColor( bool dark )
		{
			// dark greys both the plate and its text; false sets both back to white.
			name_plate.SetColor( dark ? Color.gray : Color.white );
			name_label.SetColor( dark ? Color.gray : Color.white );
		}

		// プレートの名前
		public string NameLabel
		{
			get
			{
				return name_label.text;
			}
			set
			{
				name_label.text = value;
			}
		}
	}

	//-------------------------
	/// <summary>
	/// アイコン付きのネームプレート
	/// </summary>
	//-------------------------
	[System.Serializable]
	public class IconPlate : NamePlate
	{

		private UISprite icon_plate;        // 顔プレート

		public override void Init()
		{
			// Hierarchy here is one level deeper: the object holds the face sprite, its first
			// child holds the name plate, and that child's first child holds the label.
			icon_plate = obj.GetComponent<UISprite>();
			name_plate = icon_plate.cachedTransform.GetChild(0).GetComponent<UISprite>();
			name_label = name_plate.cachedTransform.GetChild(0).GetComponent<UILabel>();
		
			if( IsActive ){
				IsActive = false;
			}
		}

		// プレートスプライト
		public string SpriteName
		{
			get
			{
				return icon_plate.spriteName;
			}
			set
			{
				icon_plate.spriteName = value;
			}
		}

		// プレートとラベルの色
		public override void PlateColor( bool dark )
		{
			icon_plate.SetColor( dark ? Color.gray : Color.white );
			name_plate.SetColor( dark ? Color.gray : Color.white );
			// Same as the base method, but also greys or whitens the face sprite.
			name_label.SetColor( dark ? Color.gray : Color.white );
		}
	}

	// プレートタイプ
	public enum PlateType
	{
		Name,
		Icon,
	}

	// ポイントタイプ
	public enum PointType
	{
		/// <summary>
		/// TextWindow casts these values to int and uses them to index its plate array, so Left is
		/// 0 and Right is 1.
		/// </summary>
		Left,
		Right,
	}
}
