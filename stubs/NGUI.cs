// Stand-in for NGUI 3.x: only the members the game's scripts (and the Player host that plays Unity's part)
// call, each doing its work on plain state: widgets hold their colour, text, sprite and size, tweens move
// their value frame by frame and fire their finished delegates. No drawing, no UICamera, no UIPanel.
using System.Collections.Generic;
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	public GameObject cachedGameObject { get { return gameObject; } }
	public Transform cachedTransform { get { return transform; } }
}

public class UIWidget : UIRect
{
	Color mColor = Color.white;

	public int width;
	public int height;

	public Color color
	{
		get { return mColor; }
		set { mColor = value; }
	}

	public float alpha
	{
		get { return mColor.a; }
		set { mColor.a = value; }
	}

	/// <summary>
	/// Anchors the widget's edges to the target's rectangle with the given pixel offsets: the target's
	/// widget size, or the whole screen for the UI root. The widget is centred on the target.
	/// </summary>
	public void SetAnchor(GameObject go, int left, int bottom, int right, int top)
	{
		UIWidget target = go.GetComponent<UIWidget>();
		int tw = target != null ? target.width : Screen.width;
		int th = target != null ? target.height : Screen.height;
		width = tw - left + right;
		height = th - bottom + top;
		transform.position = go.transform.position;
		Vector3 p = transform.localPosition;
		p.x += (left + right) * 0.5f;
		p.y += (bottom + top) * 0.5f;
		transform.localPosition = p;
	}

	/// <summary>Snaps the widget to whole pixels at unit scale, as NGUI does; subclasses also take their image's size.</summary>
	public virtual void MakePixelPerfect()
	{
		Vector3 p = transform.localPosition;
		p.x = (float)System.Math.Round(p.x);
		p.y = (float)System.Math.Round(p.y);
		transform.localPosition = p;
		transform.localScale = Vector3.one;
	}
}

public abstract class UIBasicSprite : UIWidget
{
	float mFill = 1f;

	public float fillAmount
	{
		get { return mFill; }
		set { mFill = Mathf.Clamp01(value); }
	}
}

public class UILabel : UIWidget
{
	string mText = "";

	public string text
	{
		get { return mText; }
		set { mText = value ?? ""; }
	}

	public UIFont bitmapFont { get; set; }
}

public class UISprite : UIBasicSprite
{
	public UIAtlas atlas { get; set; }
	public string spriteName { get; set; }
}

public class UI2DSprite : UIBasicSprite
{
	public Sprite sprite2D { get; set; }

	public override void MakePixelPerfect()
	{
		if (sprite2D != null)
		{
			width = (int)System.Math.Round(sprite2D.rect.width);
			height = (int)System.Math.Round(sprite2D.rect.height);
		}
		base.MakePixelPerfect();
	}
}

public class UITexture : UIBasicSprite
{
	public Texture mainTexture { get; set; }

	public override void MakePixelPerfect()
	{
		if (mainTexture != null)
		{
			width = mainTexture.width;
			height = mainTexture.height;
		}
		base.MakePixelPerfect();
	}
}

public class UISpriteData
{
	public string name;
}

/// <summary>Holds the names of the sprites the scene gives it.</summary>
public class UIAtlas : MonoBehaviour
{
	public List<string> spriteNames = new List<string>();

	public UISpriteData GetSprite(string name)
	{
		if (string.IsNullOrEmpty(name) || !spriteNames.Contains(name)) return null;
		return new UISpriteData { name = name };
	}
}

public class UIFont : MonoBehaviour
{
}

/// <summary>A text field: its value is shown by its label.</summary>
public class UIInput : MonoBehaviour
{
	public UILabel label;

	string mValue = "";

	public string value
	{
		get { return mValue; }
		set
		{
			mValue = value ?? "";
			if (label != null) label.text = mValue;
		}
	}
}

public class UIButtonColor : MonoBehaviour
{
	public Color hover = new Color(225f / 255f, 200f / 255f, 150f / 255f, 1f);
	public Color pressed = new Color(183f / 255f, 163f / 255f, 123f / 255f, 1f);

	bool hasDefault;
	Color mDefaultColor;

	/// <summary>The colour at rest: the widget's own colour until set; setting it applies it at once.</summary>
	public Color defaultColor
	{
		get
		{
			if (!hasDefault)
			{
				UIWidget w = GetComponent<UIWidget>();
				return w != null ? w.color : Color.white;
			}
			return mDefaultColor;
		}
		set
		{
			hasDefault = true;
			mDefaultColor = value;
			UIWidget w = GetComponent<UIWidget>();
			if (w != null) w.color = value;
		}
	}
}

public class UIButton : UIButtonColor
{
}

public class UIButtonScale : MonoBehaviour
{
	public Vector3 hover = new Vector3(1.1f, 1.1f, 1.1f);
	public Vector3 pressed = new Vector3(1.05f, 1.05f, 1.05f);
	public float duration = 0.2f;
}

/// <summary>Runs its event lists when NGUI's press / drag messages reach the object.</summary>
public class UIEventTrigger : MonoBehaviour
{
	public List<EventDelegate> onPress = new List<EventDelegate>();
	public List<EventDelegate> onDragEnd = new List<EventDelegate>();
	public List<EventDelegate> onDrag = new List<EventDelegate>();

	public void OnPress(bool pressed)
	{
		if (pressed) EventDelegate.Execute(onPress);
	}

	public void OnDrag(Vector2 delta)
	{
		EventDelegate.Execute(onDrag);
	}

	public void OnDragEnd()
	{
		EventDelegate.Execute(onDragEnd);
	}
}

/// <summary>
/// Keeps the object offset by pixelOffset from where it would sit without it: each update applies the
/// change of the offset since the last one. Runs every frame unless runOnlyOnce.
/// </summary>
public class UIAnchor : MonoBehaviour
{
	public bool runOnlyOnce = true;
	public Vector2 pixelOffset;

	Vector2 applied;

	public void AnchorUpdate()
	{
		Vector3 p = transform.localPosition;
		p.x += pixelOffset.x - applied.x;
		p.y += pixelOffset.y - applied.y;
		transform.localPosition = p;
		applied = pixelOffset;
	}

	void Update()
	{
		AnchorUpdate();
		if (runOnlyOnce) enabled = false;
	}
}

/// <summary>
/// Moves a factor between 0 and 1 over duration seconds, in the direction of the last Play / PlayReverse,
/// and samples the value at it. At the end it disables itself and fires the finished delegates.
/// An enabled tween plays forward from the start of the scene, as in NGUI.
/// </summary>
public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	float factor;
	float direction = 1f;

	public void SetOnFinished(EventDelegate.Callback del)
	{
		SetOnFinished(new EventDelegate(del));
	}

	public void SetOnFinished(EventDelegate del)
	{
		onFinished.Clear();
		onFinished.Add(del);
	}

	public void Play()
	{
		direction = 1f;
		enabled = true;
	}

	public void PlayReverse()
	{
		direction = -1f;
		enabled = true;
	}

	/// <summary>Back to the start of the current direction (0 forward, 1 reversed), sampled there.</summary>
	public void ResetToBeginning()
	{
		factor = direction < 0f ? 1f : 0f;
		Sample(factor);
	}

	void Update()
	{
		factor += (duration > 0f ? Time.deltaTime / duration : 1f) * direction;
		bool finished = direction > 0f ? factor >= 1f : factor <= 0f;
		factor = Mathf.Clamp01(factor);
		Sample(factor);
		if (!finished) return;
		// Disabled before the callbacks, so a callback that plays the tween again keeps it running;
		// a copy is run, so a callback that sets a new delegate does not run it now.
		enabled = false;
		EventDelegate.Execute(new List<EventDelegate>(onFinished));
	}

	protected abstract void Sample(float f);
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void Sample(float f)
	{
		transform.localPosition = Vector3.Lerp(from, to, f);
	}
}

/// <summary>Tweens the alpha of the widget on the object, or of its SpriteRenderer when there is no widget.</summary>
public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	protected override void Sample(float f)
	{
		float a = Mathf.Lerp(from, to, f);
		UIWidget w = GetComponent<UIWidget>();
		if (w != null)
		{
			w.alpha = a;
			return;
		}
		SpriteRenderer sr = GetComponent<SpriteRenderer>();
		if (sr != null)
		{
			Color c = sr.color;
			c.a = a;
			sr.color = c;
		}
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void Sample(float f)
	{
		transform.localScale = Vector3.Lerp(from, to, f);
	}
}

/// <summary>Tweens the colour of the widget on the object, or of its SpriteRenderer when there is no widget.</summary>
public class TweenColor : UITweener
{
	public Color from = Color.white;
	public Color to = Color.white;

	protected override void Sample(float f)
	{
		Color c = Color.Lerp(from, to, f);
		UIWidget w = GetComponent<UIWidget>();
		if (w != null)
		{
			w.color = c;
			return;
		}
		SpriteRenderer sr = GetComponent<SpriteRenderer>();
		if (sr != null) sr.color = c;
	}
}

/// <summary>Applies its alpha (animated by others) to the widget on the object each frame.</summary>
public class AnimatedAlpha : MonoBehaviour
{
	public float alpha = 1f;

	void OnEnable()
	{
		Update();
	}

	void Update()
	{
		UIWidget w = GetComponent<UIWidget>();
		if (w != null) w.alpha = alpha;
	}
}

[System.Serializable]
public class EventDelegate
{
	public delegate void Callback();

	Callback callback;

	public EventDelegate(Callback call)
	{
		callback = call;
	}

	public void Execute()
	{
		if (callback != null) callback();
	}

	/// <summary>Runs each delegate of the list in order.</summary>
	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		for (int i = 0; i < list.Count; i++)
		{
			if (list[i] != null) list[i].Execute();
		}
	}
}

public static class NGUITools
{
	/// <summary>Instantiates the prefab under the parent, keeping the prefab's local position and scale.</summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = Object.Instantiate(prefab);
		Transform t = go.transform;
		t.parent = parent.transform;
		t.localPosition = prefab.transform.localPosition;
		t.localScale = prefab.transform.localScale;
		go.layer = parent.layer;
		return go;
	}
}
