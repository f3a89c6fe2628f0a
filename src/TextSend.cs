/*
 * Extends BaseTextSend with an inspector-assigned UILabel whose text is read and written through
 * NameLabel.
 */
using UnityEngine;

//----------------------------
/// <summary>
/// テキストStruct
/// </summary>
//----------------------------
[System.Serializable]
public class TextSend : BaseTextSend
{

	[SerializeField]
	private UILabel name_label;

	//未登録のキャラの時に使用するプレートラベル
	public string NameLabel
	{
		get
		{
			return name_label.text;
		}
		set
		{
			name_label.text = value;
		}
	}
}
