/*
 * Places the first two haze transforms at the given heights, with x and z set to zero.
 */
using UnityEngine;

public class Haze : MonoBehaviour {
	[SerializeField] Transform[] haze;

	void Start () {
	}

	public void SetPoint (float min, float max) {
		haze [0].position = Vector3.up * min;
		haze [1].position = Vector3.up * max;
	}
}
