using System.Collections;
using System.Text;
using UnityEngine;

/// <summary>
/// 汎用メソッド
/// </summary>
public static class PublicMethod
{
	/// <summary>
	/// 引数を順に文字列にしてつなげる ("ステージ", 3, "_クリア" → "ステージ3_クリア")
	/// </summary>
	public static string StringBuild( params object[] values )
	{
		StringBuilder sb = new StringBuilder();
		foreach( object v in values ){
			sb.Append( v );
		}
		return sb.ToString();
	}

	/// <summary>
	/// プレハブを複製して、その GameObject を返す
	/// </summary>
	public static GameObject PrefabMake( GameObject prefab )
	{
		return Object.Instantiate( prefab );
	}

	/// <summary>
	/// seconds 秒待ってから action を呼ぶコルーチン
	/// </summary>
	public static IEnumerator WaitMethod( float seconds, System.Action action )
	{
		yield return new WaitForSeconds( seconds );
		if( action != null ){
			action();
		}
	}

	/// <summary>
	/// 端末の傾きを角度 (度, 0～360) で返す。Input.acceleration は端末の座標で見た重力
	/// (単位 g, -1～1: 縦持ちで立てると (0,-1,0)、画面を上にして置くと (0,0,-1)、
	/// 画面を下にすると (0,0,1)) なので、
	///   x = atan2( a.z, -a.y )  端末の左右軸まわりの回転: 縦持ちで立てて 0、画面を下にして 90、
	///                           上下逆さで 180、画面を上にして 270
	///   y = atan2( -a.x, -a.z ) 端末の上下軸まわりの回転: 画面を上にして 0、
	///                           左右の辺を下にして 90 / 270、画面を下にして 180
	/// z は使わない (0)。例: 画面を下に向ける (0,0,1) と x = 90, y = 180 (ステージ11の水を捨てる傾き)。
	/// </summary>
	public static Vector3 Acceleration()
	{
		Vector3 a = Input.acceleration;
		Vector3 angle = Vector3.zero;
		angle.x = Degree( a.z, -a.y );
		angle.y = Degree( -a.x, -a.z );
		return angle;
	}

	// atan2 を度にして 0～360 に収める
	private static float Degree( float y, float x )
	{
		float deg = (float)( System.Math.Atan2( y, x ) * 180.0 / System.Math.PI );
		return ( deg + 360f ) % 360f;
	}
}
