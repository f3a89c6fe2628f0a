using UnityEngine;

/// <summary>
/// GameObject と Transform をキャッシュする MonoBehaviour の基底クラス。
/// サブクラスは Awake を上書きして base.Awake() を呼ぶ。
/// </summary>
public class BaseObject : MonoBehaviour
{
	private GameObject cachegameobj;
	private Transform cachetransform;

	protected virtual void Awake()
	{
		cachegameobj = gameObject;
		cachetransform = transform;
	}

	// オブジェクト名
	public string Name
	{
		get { return cachegameobj.name; }
	}

	// ローカルスケール
	public Vector3 LocalScale
	{
		get { return cachetransform.localScale; }
		set { cachetransform.localScale = value; }
	}
}
