// Stand-in for 2D Toolkit (tk2d): only the members the game's scripts call. A sprite is known by the name
// of its current sprite (set by the scene); the camera anchor places its object on the screen of an
// orthographic camera. No sprite collections, meshes or drawing.
using UnityEngine;

public class tk2dSpriteDefinition
{
	public string name;
}

public class tk2dBaseSprite : MonoBehaviour
{
	public enum Anchor
	{
		MiddleCenter = 4,
	}

	/// <summary>The name of the sprite shown now (in tk2d, the collection's sprite at spriteId).</summary>
	public string spriteName = "";

	public tk2dSpriteDefinition GetCurrentSpriteDef()
	{
		return new tk2dSpriteDefinition { name = spriteName ?? "" };
	}
}

public class tk2dSprite : tk2dBaseSprite
{
}

public class tk2dCameraAnchor : MonoBehaviour
{
	public Camera AnchorCamera { get; set; }
	public Vector2 AnchorOffsetPixels { get; set; }
	public tk2dBaseSprite.Anchor AnchorPoint { get; set; }

	/// <summary>
	/// Moves the object to the anchor point of the camera's screen plus the pixel offset, both turned into
	/// world units of the orthographic camera (its view is 2 * orthographicSize high). Keeps its depth.
	/// </summary>
	public void ForceUpdateTransform()
	{
		Camera cam = AnchorCamera;
		if (cam == null) cam = Camera.main;
		if (cam == null) return;
		float unit = cam.orthographicSize * 2f / Screen.height;
		// tk2d numbers its anchors from the lower left, three per row: column = n % 3, row = n / 3.
		int n = (int)AnchorPoint;
		Vector3 p = cam.transform.position;
		p.x += ((n % 3 - 1) * 0.5f * Screen.width + AnchorOffsetPixels.x) * unit;
		p.y += ((n / 3 - 1) * 0.5f * Screen.height + AnchorOffsetPixels.y) * unit;
		p.z = transform.position.z;
		transform.position = p;
	}
}
