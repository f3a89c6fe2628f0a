using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 拡張メソッドと文字列の補助
/// </summary>
public static class MyExtention
{
	/// <summary>
	/// targets のどれかに一致する部分を全て replacement に置き換える
	/// (MultipleReplace("マップ(12)", "", "マップ(", ")") → "12")
	/// </summary>
	public static string MultipleReplace( string text, string replacement, params string[] targets )
	{
		foreach( string target in targets ){
			if( !(string.IsNullOrEmpty( target )) ){
				text = text.Replace( target, replacement );
			}
		}
		return text;
	}

	/// <summary>
	/// コンポーネントの GameObject の有効/無効
	/// </summary>
	public static void SetActive( this Component component, bool value )
	{
		component.gameObject.SetActive( value );
	}

	/// <summary>
	/// ウィジェット (スプライト、ラベル) の色
	/// </summary>
	public static void SetColor( this UIWidget widget, Color color )
	{
		widget.color = color;
	}

	/// <summary>
	/// スプライトの不透明度 (1 で不透明、色はそのまま)
	/// </summary>
	public static void SetColor( this SpriteRenderer renderer, float alpha )
	{
		Color color = renderer.color;
		color.a = alpha;
		renderer.color = color;
	}

	/// <summary>
	/// count 回、ランダムな2要素を入れ替えてリストを混ぜる
	/// </summary>
	public static void RandomSort<T>( this List<T> list, int count )
	{
		if( list.Count < 2 ) return;
		for( int i=0 ; i<count ; i++ ){
			int a = Random.Range( 0, list.Count );
			int b = Random.Range( 0, list.Count );
			T temp = list[a];
			list[a] = list[b];
			list[b] = temp;
		}
	}

	/// <summary>
	/// URL 用にエスケープする。空白は %20 (mailto の件名でメーラーが + をそのまま出さないように)
	/// </summary>
	public static string MyEscapeURL( this string text )
	{
		return System.Uri.EscapeDataString( text );
	}

	/// <summary>
	/// 角度 value が center から range 度以内か (360 度をまたいでも比べる: 355 は 5 から 10 度)
	/// </summary>
	public static bool RotationRange( this float value, float center, float range )
	{
		float diff = ( value - center ) % 360f;
		if( diff < 0f ) diff += 360f;
		if( diff > 180f ) diff = 360f - diff;
		return diff <= range;
	}
}
