/*
 * OnReview sets a PlayerPrefs flag, opens the URL read at Start and hides the prompt.
 * OnLaterReview only hides it.
 */
using UnityEngine;

public class Review : MonoBehaviour {
	[SerializeField]
	private	GameObject		obj;

	private string url;

	// Use this for initialization
	void Start () {
		url = PlayerPrefs.GetString("reviewurl");
	}

	public void OnReview(){
		PlayerPrefs.SetInt("レビュー", 1);
		Application.OpenURL(url);
		obj.SetActive(false);
	}

	public void OnLaterReview(){
		obj.SetActive(false);
	}
}
