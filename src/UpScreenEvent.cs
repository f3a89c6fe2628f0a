/*
 * Builds a lookup of the UIEventTrigger components found under this object, keyed by each object's
 * name with spaces removed. Init must run before EventTrigger is read; UpScreenGroup calls it
 * right after adding this component to a newly instantiated view.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class UpScreenEvent : MonoBehaviour
{
	private Dictionary<string, UIEventTrigger> eventtrigger = new Dictionary<string, UIEventTrigger>();
	public Dictionary<string, UIEventTrigger> EventTrigger { get { return eventtrigger; } }
	public GameObject CacheGameObject { get; private set; }
	public Transform CacheTransform { get; private set; }
	// Use this for initialization
	public void Init()
	{
		CacheGameObject = gameObject;
		CacheTransform = transform;
		
		//子オブジェクトの取得
		var childandchild = from Transform nasted in CacheTransform orderby nasted.name select nasted;
		foreach(Transform obj in childandchild)
		{
			AddList(obj);

			var childandchild1 = from Transform nasted1 in obj orderby nasted1.name select nasted1;
			foreach(Transform obj1 in childandchild1)
			{
				AddList(obj1);
				var childandchild2 = from Transform nasted2 in obj1 orderby nasted2.name select nasted2;
				foreach(Transform obj2 in childandchild2)
				{
					AddList(obj2);
					var childandchild3 = from Transform nasted3 in obj2 orderby nasted3.name select nasted3;
					foreach(Transform obj3 in childandchild3)
					{
						AddList(obj3);
						var childandchild4 = from Transform nasted4 in obj3 orderby nasted4.name select nasted4;
						foreach(Transform obj4 in childandchild4)
						{
							AddList(obj4);
						}
					}
				}
			}
		}
	}

	void AddList(Transform obj)
	{
		UIEventTrigger temp = obj.GetComponent<UIEventTrigger>();
		if(temp != null)
		{
			string keyname = obj.name.Replace(" ", string.Empty);
			// On a duplicate key the first object reached in this walk wins, e.g. "Btn A" and
			// "BtnA" both map to "BtnA".
			if(eventtrigger.ContainsKey(keyname)) return;
			eventtrigger.Add(keyname, temp);
		}
	}
}
