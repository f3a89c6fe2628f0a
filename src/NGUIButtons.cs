/*
 * Applies one color to a button and its label. SetColor always sets the default color, and sets
 * hover and pressed only when their flags are in mode, so All sets all three.
 */
using UnityEngine;
using System;

public class NGUIButtons : MonoBehaviour {
	
	[SerializeField]
	private UIButton	button;
	[SerializeField]
	private UILabel		label;

	[Flags]
	public enum ColorMode{
		Nomal		= 1 << 0,
		Hover		= 1 << 1,
		Pressed		= 1 << 2,
		All			= Nomal | Hover | Pressed,
	};

	public void SetColor(Color color,
	                     ColorMode mode = ColorMode.Nomal){
		
		if(button != null){
			button.defaultColor = color;
			if(mode.HasFlag(ColorMode.Hover)){
				button.hover = color;
			}
			if(mode.HasFlag(ColorMode.Pressed)){
				button.pressed = color;
			}
		}
		
		if(label != null){
			label.color = color;
		}
	}
}
