using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// スクリーンショットの撮影と読み込み。撮影はサイズごとにメモリに残す。
/// ここには描画するものがないので、撮影した画像は size x size の白紙の Texture2D。
/// </summary>
public static class ScreenShot
{
	private static Dictionary<int, Texture2D> shots = new Dictionary<int, Texture2D>();

	/// <summary>
	/// 1フレーム待って (その画面の描画が終わってから) size x size で撮影し、onTaken を呼ぶ
	/// </summary>
	public static IEnumerator ITakeScreenShot( Action onTaken, int size )
	{
		yield return null;
		shots[size] = new Texture2D( size, size );
		if( onTaken != null ){
			onTaken();
		}
	}

	/// <summary>
	/// そのサイズで最後に撮影した画像 (撮影していなければ null)
	/// </summary>
	public static Texture LoadScreenShot( int size )
	{
		Texture2D shot;
		return shots.TryGetValue( size, out shot ) ? shot : null;
	}
}
