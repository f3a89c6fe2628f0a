using UnityEngine;

/// <summary>
/// Serialised name and line pair; the field names are Japanese so the inspector shows them as they
/// are.
/// </summary>
[System.Serializable]
public class TextContents
{
	[SerializeField]private	string		名前欄	= null;		/** 名前欄 */
	[TextArea(1, 5)]
	[SerializeField]private		string	内容	= null;		/** セリフ */
	
	
	/// <summary>
	/// Initializes a new instance of the <see cref="TextContents"/> class.
	/// </summary>
	public TextContents(){}

	/// <summary>
	/// Initializes a new instance of the <see cref="TextContents"/> class.
	/// </summary>
	/// <param name="name">キャラ名</param>
	/// <param name="contents">セリフ内容</param>
	public TextContents( string name, string contents )
	{
		// The parameterless constructor is kept for serialisation; this one is used when building
		// from code.
		名前欄	= name;
		内容		= contents;
	}


	/// <summary>
	/// テキストコンテンツの設定
	/// </summary>
	/// <param name="name">名前</param>
	/// <param name="contents">セリフ</param>
	public void Set( string name, string contents )
	{
		名前欄	= name;
		内容		= contents;
	}


	/// <summary>
	/// 名前欄の取得
	/// </summary>
	/// <value>The name.</value>
	public string Name
	{
		get{ return 名前欄; }
	}

	/// <summary>
	/// 内容の取得
	/// </summary>
	/// <value>The contents.</value>
	public string Contents
	{
		get{ return 内容; }
	}
}
