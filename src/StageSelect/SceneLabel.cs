using UnityEngine;
using System.Linq;

namespace StageSelect
{
	/// <summary>
	/// A stage button on the map; it is greyed out and never tappable unless its clear flag is set.
	/// </summary>
	public class SceneLabel : MonoBehaviour
	{
		
		/** ボタンフラグ */
		private	bool		flag;
		
		//コンポーネント格納用
		private GameObject	cache_gameobj;
		
		//ステージ番号
		public	int			Number{ get; private set; }


		/// <summary>
		/// コライダーの有効 or 無効
		/// </summary>
		/// <value>
		/// <c>true</c> if is collider; otherwise, <c>false</c>.
		/// </value>
		public bool IsCollider
		{
			get
			{
				//nullじゃない場合取得但し、bool判定
				//nullなら偽を返す
				return cache_gameobj.collider2D != null ? cache_gameobj.collider2D.enabled : false;
			}
			set
			{
				//コライダーが存在する場合
				if( cache_gameobj.collider2D != null )
				{
					cache_gameobj.collider2D.enabled	=	value;
				}
			}
		}


		/// <summary>
		/// 初期化メソッド
		/// </summary>
		public void Init()
		{
			SceneManager.Init();							//初期化メソッド
			
			// Stage 1 is always marked cleared so at least one stage is open on a fresh save.
			if( !PlayerPrefs.HasKey("ステージ1_クリア") )
			{
				PlayerPrefs.SetInt("ステージ1_クリア", 1);
			}
			
			cache_gameobj		= this.gameObject;					//キャッシュに格納
			
			int stagenumber				= 0;								//ステージ番号の格納用
			string scenename	= cache_gameobj.name.Replace("Scene", string.Empty);  //シーン名作成
			
			// A name that fails to parse gives Number 0, which makes OnScene do nothing.
			int.TryParse( scenename, out stagenumber );						//文字列をInt型に変換
			this.Number			= stagenumber;								//ステージ番号を格納
			
			// Key format, e.g. Number 3 gives "ステージ3_クリア"; the stage writes 1 under this key when
			// it is cleared.
			string _stage		= PublicMethod.StringBuild("ステージ", Number, "_クリア");		//ステージクリア判別用文字列生成
			
			//ステージごとのクリア判定
			flag				= PlayerPrefs.GetInt(_stage, 0) == 1;  //ステージクリアなら
			
			// Colliders stay off until the frame finishes appearing, even for cleared stages.
			this.IsCollider			= false;				//コライダーの無効化

			if( flag )											//判定用フラグが真の場合
			{
				return;											//終了
			}
			else
			{
				//色をグレーに
				foreach( Transform t1 in this.transform.Cast<Transform>().OrderBy( t=> t.name ))
				{
					UILabel label = t1.GetComponent<UILabel>();
					if( label != null )
					{
						label.color = Color.gray;	//色をグレーに
					}
					
					foreach( Transform t2 in t1.Cast<Transform>().OrderBy( t=> t.name ) )
					{
						label = t2.GetComponent<UILabel>();
						if( label != null )
						{
							label.color = Color.gray;
						}
						
						// Each grandchild must have a child with a UI2DSprite.
						var sprite	= t2.GetChild(0).GetComponent<UI2DSprite>();
						sprite.color = Color.gray;
					}
				}
			}
		}


		/// <summary>
		/// アイコン表示時の処理
		/// </summary>
		public void Appearance()
		{
			//判別用フラグが真の時
			if( flag )
			{
				IsCollider = true; 			//コライダー有効化
			}
		}


		/// <summary>
		/// アイコン非表示時の処理
		/// </summary>
		public void Disappearance()
		{
			IsCollider = false;		//コライダーの無効化
		}


		/// <summary>
		/// ステージ移動ボタン押下
		/// </summary>
		public void OnScene()
		{
			// As in MapFrame, Number 5 loads "Stage05".
			if( Number >= 1 )
			{
				AudioController.Play("タップ");			//効果音を流す
				string label = PublicMethod.StringBuild("Stage", Number.ToString("d2"));   //文字列生成
				StartCoroutine(Singleton<FadeManager>.Instance.Darkly(label, 0.25f, null));
			}
		}
	}
}
