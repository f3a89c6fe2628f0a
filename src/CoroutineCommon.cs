using System;
using UnityEngine;

/// <summary>
/// MonoBehaviour を持たない呼び出し元のためのコルーチン実行。
/// 専用の GameObject (DontDestroyOnLoad でシーンをまたいで残る) を最初の呼び出しで作り、その上で動かす。
/// </summary>
public static class CoroutineCommon
{
	private sealed class Runner : MonoBehaviour { }

	private static Runner runner;

	private static Runner GetRunner()
	{
		if( runner == null ){
			GameObject obj = new GameObject( "CoroutineCommon" );
			UnityEngine.Object.DontDestroyOnLoad( obj );
			runner = obj.AddComponent<Runner>();
		}
		return runner;
	}

	/// <summary>
	/// seconds 秒後に action を呼ぶ
	/// </summary>
	public static void CallWaitForSeconds( float seconds, Action action )
	{
		GetRunner().StartCoroutine( PublicMethod.WaitMethod( seconds, action ) );
	}
}
