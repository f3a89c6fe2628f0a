/*
 * Shows a captured screenshot in a panel. OnScreenShot asks ScreenShot to capture at size 480 and
 * passes a callback that activates the panel and wraps the loaded texture in a sprite.
 */
using UnityEngine;

public class CameraObj : MonoBehaviour {

	[SerializeField]
	private GameObject obj;
	[SerializeField]
	private UI2DSprite screenshot;

	private	int size = 480;
	
	public bool IsActive{
		get{ return obj.activeSelf; }
		set{ obj.SetActive(value); }
	}

	public UI2DSprite GetScreenShot{
		get{ return screenshot; }
	}

	// Use this for initialization
	void Awake () {
		if(IsActive){ IsActive = false; }
	}

	public void OnScreenShot(){
		StartCoroutine(ScreenShot.ITakeScreenShot(() => {
			IsActive = true;
			Texture2D shot = (Texture2D)ScreenShot.LoadScreenShot(size);
			// Scales the screen width by the factor that fits the longer side into size. On a
			// 1080x1920 screen, 480 / 1920 * 1080 gives 270.
			int width = (int)(size / (float)Mathf.Max(Screen.width, Screen.height) * Screen.width);
			// The pivot is the bottom-left corner at 100 pixels per unit, and the rect height is
			// size - 100, which is 380 here.
			Sprite sp = Sprite.Create(shot, new Rect(0f, 0f, width, size - 100), Vector2.zero, 100);
			sp.texture.filterMode = FilterMode.Point;
			sp.texture.Apply();
			GetScreenShot.sprite2D = sp;
			GetScreenShot.MakePixelPerfect();
		}, size));
	}

	public void OnClose(){
		IsActive = false;
	}

	public void OnClipBoardCopy(){

		ClipBoardHelper.ClipBoard = "テスト1";
	}
}
