/*
 * Controls a map icon's expandable frame. Init treats the first child as the frame and adds a
 * TweenScale that grows it from Vector3.forward to Vector3.one over 0.2 s. It also collects
 * SceneLabel components three levels down, in name order. SelectionAppearance plays the tween and
 * enables the labels when it finishes. SelectionDisappearance disables the labels first, then
 * reverses the tween and hides the frame at the end. Init must run before the other members, since
 * they all use the cached frame, the tween and the callbacks.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;

namespace StageSelect
{
	public class MapIcon : MonoBehaviour
	{
		
		private Animation						anima;			/** アニメーションの再生に使用 */
		private Transform						cache_frame;	/** マップアイコンフレーム */
		private SceneLabel						cache_label;	/** ステージラベル */
		private TweenScale						tweenscale;		/** スケールのTween */
		
		/** Tweenから呼ばれるコールバック */
		private List<EventDelegate.Callback>	callback	= new List<EventDelegate.Callback>();
		
		/** ステージラベルのリスト */
		private List<SceneLabel>				labellist	= new List<SceneLabel>();



		/// <summary>
		/// マップアイコンフレームの表示状態
		/// </summary>
		/// <value>
		/// <c>true</c> if is active; otherwise, <c>false</c>.
		/// </value>
		public bool IsActive
		{
			get{ return cache_frame.gameObject.activeSelf; }
			set{ cache_frame.SetActive( value ); }
		}


		/// <summary>
		/// 初期化メソッド
		/// </summary>
		public void Init()
		{
			// The order matters: callback[0] is the appearance handler and callback[1] the
			// disappearance handler.
			callback.Add( this.AppearanceCompleted );
			callback.Add( this.DisappearanceCompleted );

			// The frame must be the first child of this object.
			cache_frame			= this.transform.GetChild( 0 );

			tweenscale			= cache_frame.gameObject.AddComponent<TweenScale>();
			// Vector3.forward has x and y at zero, so the frame starts invisible while z stays 1.
			tweenscale.from		= Vector3.forward;
			tweenscale.to		= Vector3.one;
			tweenscale.SetOnFinished( callback[0] );
			tweenscale.duration	= 0.2f;
			// The tween stays disabled until a selection method enables it.
			tweenscale.enabled	= false;

			
			anima				= this.gameObject.animation;	//アニメーションを取得

			this.IsActive			= false;						//マップアイコンフレームの非表示
			// Matches the tween's start value, so the first forward play begins from zero.
			cache_frame.localScale	= Vector3.forward;				//スケールを0に

			//名称ソートして階層を検索
			foreach( Transform trans1 in this.transform.Cast<Transform>().OrderBy( t=> t.name ) )
			{
				foreach( Transform trans2 in trans1.Cast<Transform>().OrderBy( t=> t.name ) )
				{
					foreach( Transform trans3 in trans2.Cast<Transform>().OrderBy( t=> t.name ) )
					{
						SceneLabel label	= trans3.GetComponent<SceneLabel>();	//コンポーネントを返す
						
						if( label != null )
						{
							label.Init();					//初期化メソッドを実行
							
							labellist.Add( label );			//リストに格納
						}
					}
				}
			}
		}


		/// <summary>
		/// 表示  SelectionAppearance.
		/// </summary>
		public void SelectionAppearance()
		{
			this.IsActive			= true;		//表示

			tweenscale.enabled		= true;		//スクリプトの有効化
			// Reset on every play because SelectionDisappearance replaces it with callback[1].
			tweenscale.SetOnFinished( callback[0] );
			tweenscale.Play();					//スケールの再生
		}


		/// <summary>
		/// 非表示  SelectionDisappearance.
		/// </summary>
		public void SelectionDisappearance()
		{
			// Labels lose their colliders before the shrink starts, so they cannot be tapped while
			// closing.
			for( int i = 0; i < labellist.Count; i++ )
			{
				labellist[i].Disappearance();
			}
				
			tweenscale.enabled		= true;		//スクリプトの有効化
			tweenscale.SetOnFinished( callback[1] );
			tweenscale.PlayReverse();			//逆再生
		}


		/// <summary>
		/// TweenScaleの再生完了時のコールバック AppearanceCompleted.
		/// </summary>
		private void AppearanceCompleted()
		{
			// Sets the exact end scale and enables only the labels that SceneLabel.Appearance
			// allows.
			cache_frame.localScale	= Vector3.one;			//スケールを元に戻す

			for( int i = 0; i < labellist.Count; i++ )
			{
				labellist[i].Appearance();					//ラベルの表示
			}

			tweenscale.enabled		= false;				//再生終了	
		}
		
		/// <summary>
		/// Disappearances the completed.
		/// </summary>
		private void DisappearanceCompleted()
		{
			// The frame is hidden only after the reverse tween ends, so the shrink stays visible.
			this.IsActive			= false;				//マップアイコンフレームの非表示
			cache_frame.localScale	= Vector3.forward;		//スケールを0に

			tweenscale.enabled		= false;				//再生終了	
		}

	}
}
