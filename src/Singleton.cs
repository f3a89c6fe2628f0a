using UnityEngine;

/// <summary>
/// シーンに1つだけある管理オブジェクトの基底クラス。
/// Instance はシーン内の T を FindObjectOfType で探してキャッシュする。キャッシュした
/// オブジェクトが破棄されると (Unity の == null) 次の参照で探し直すので、シーンが変わっても
/// 新しいシーンの T が返る。シーンに無ければ null。
/// サブクラスは自分の Awake を持つので、ここでは Awake を定義しない。
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T instance;

	/// <summary>
	/// シーン内の T (サブクラスも含む: Singleton&lt;BaseGameManager&gt; はステージの GameManagerNN)
	/// </summary>
	public static T Instance
	{
		get
		{
			if( instance == null ){
				instance = FindObjectOfType<T>();
			}
			return instance;
		}
	}
}
