/*
 * Runs stage selection. Start initializes every MapIcon below this object and then fades in.
 * OnMapIcon keeps at most one icon open in cache_mapicon, closing the previous one and disabling
 * the open icon's own collider. OnClose re-enables all colliders and clears the cache.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace StageSelect
{
	public class StageSelect : MonoBehaviour
	{
		
		/** 現在タップしているステージメニュー */
		private MapIcon cache_mapicon					= null;
		
		/** MapIconコンポーネントのリスト */
		private List<MapIcon> mapiconlist				= new List<MapIcon>();


		/// <summary>
		/// 初期化メソッド Start.
		/// </summary>
		private IEnumerator Start()
		{
			// Each icon is initialized before the fade-in starts.
			foreach(var mapicon in transform.GetComponentsInChildren<MapIcon>())
			{
				mapicon.Init();

				//リストにコンポーネントを格納
				if(! mapiconlist.Contains(mapicon))
				{
					mapiconlist.Add(mapicon);
				}
			}

			yield return StartCoroutine( Singleton<FadeManager>.Instance.Brightly( 0.25f ) );	//フェードする
		}


		/// <summary>
		/// マップアイコンボタン OnMapIcon.
		/// </summary>
		public void  OnMapIcon( MapIcon mapicon )
		{
			//マップアイコンなどの表示
			if( cache_mapicon != null )
			{
				//名称確認をして非表示に
				if( cache_mapicon != mapicon )
				{
					//非表示
					cache_mapicon.SelectionDisappearance();
				}
				else
				{
					// Tapping the open icon again does nothing, not even the sound.
					return;
				}
			}

			AudioController.Play("タップ");			//効果音再生

			for( int i = 0; i < mapiconlist.Count; i++ )
			{
				bool selected = mapiconlist[i] == mapicon;          //フラグ

				// Only the selected icon loses its collider. If A is open and B is tapped, A
				// closes and its collider comes back.
				mapiconlist[i].collider2D.enabled = ! selected;		//コライダーを切り替える
			}

			cache_mapicon = mapicon;						//クローズをタップしたとき用
			cache_mapicon.SelectionAppearance();			//表示
		}


		/// <summary>
		/// クローズボタン押下 OnClose.
		/// </summary>
		public void OnClose()
		{
			//遅延呼び出し防止
			if( cache_mapicon != null )
			{
				for( int i = 0; i < mapiconlist.Count; i++ )
				{
					mapiconlist[i].collider2D.enabled = true;	//コライダーを有効に
				}
				
				AudioController.Play("閉じる");					//効果音再生

				cache_mapicon.SelectionDisappearance();			//非表示
				// Clearing the cache makes a repeat close call do nothing.
				cache_mapicon				= null;				//NULLクリア
			}
		}


		/// <summary>
		/// タイトルボタン OnTitle.
		/// </summary>
		public void OnTitle()
		{
			StartCoroutine( Singleton<FadeManager>.Instance.Darkly( "Title", 0.25f, null ) );
		}
	}
}
