using UnityEngine;

/// <summary>
/// ステージの UI (ツールバー、メニュー、ヒント矢印) をまとめる
/// </summary>
public class UIManager : Singleton<UIManager>
{
	[SerializeField]
	private ToolBar toolbar;                // 上下ツールバー
	[SerializeField]
	private Menu menu;                      // メニュー
	[SerializeField]
	private HintArrow hintarrow;            // ヒント矢印

	public ToolBar GetToolBar
	{
		get
		{
			return toolbar;
		}
	}

	public Menu GetMenu
	{
		get
		{
			return menu;
		}
	}

	public HintArrow GetHintArrow
	{
		get
		{
			return hintarrow;
		}
	}

	//------------------------------
	/// <summary>
	/// 初期化。BaseGameManager.Start がステージの Init (場所とステージの設定) の後に一度だけ呼ぶ
	/// (ToolBar.Init は設定されたステージグループを読む)。Menu.Init と ItemManager.Init はここからしか呼ばれない。
	/// </summary>
	//------------------------------
	public void Init()
	{
		toolbar.Init();
		menu.Init();
		Singleton<ItemManager>.Instance.Init();
	}
}
