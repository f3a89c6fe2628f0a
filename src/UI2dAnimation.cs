using UnityEngine;

/// <summary>
/// UI sprite のスプライトを切り替える.
/// </summary>
[RequireComponent (typeof (UI2DSprite))]
public class UI2dAnimation : MonoBehaviour
{
	/// <summary>
	/// Fetched lazily on first use; RequireComponent makes sure the component exists.
	/// </summary>
	private UI2DSprite	_sprite	= null;


	public UI2DSprite Sprite
	{
		get
		{
			if( _sprite == null )
			{
				_sprite = GetComponent<UI2DSprite>();
			}

			return _sprite;
		}
	}


	/// <summary>
	/// UI2DSpriteのスプライトを切り替える.
	/// </summary>
	/// <param name="sprite">スプライト</param>
	public void SetSprite( Sprite sprite )
	{
		// Swaps the displayed sprite without touching any other part of UI2DSprite state.
		Sprite.sprite2D	=	sprite;
	}
}
