using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Player
{
	/// <summary>
	/// The UI every stage scene holds, built as the stage scenes held it: TextWindow, UIManager (ToolBar,
	/// Menu with the Shiru panel and the map app, HintArrow), ItemManager (item boxes, Dog and Cat, the
	/// item atlas), UpScreenGroup, StageGroup, StageClear with Share, and InputEventTrigger.
	/// Objects start as the scripts expect (what the code turns on later starts off).
	///
	/// For the stage builders (Scenes/StageNN.cs, `static void StageNN(StageUI ui)`):
	///   GameObject Location(string location, string tag)  a StageEventGroup under StageGroup; returns its
	///                                                      "Background" (child 0) to put stage objects under
	///   GameObject UpScreen(string name)                   the close-up prefab "Up" + name, instantiated by
	///                                                      UpScreenGroup at load; returns the prefab root
	///   void ItemNames(params string[] names)              item / companion sprite names for the item atlas
	///   T Manager&lt;T&gt;() where T : BaseGameManager        the stage's GameManagerNN, on an object of that name
	///   GameObject Find(string name)                       a named object of the shared UI (e.g. "HintButton")
	///   fields: TextWindow, UIManager, ToolBar, Menu, MapAppli, HintArrow, ItemManager, ItemAtlas,
	///           UpScreenGroup, StageGroup, StageClear, Share, InputEventTrigger
	/// Kit.StageObj / Kit.Trigger make stage objects (StageObjEvent) and close-up buttons (UIEventTrigger).
	/// Stage objects are laid out in world units (the view is 10 high, about 5.6 wide); the NGUI parts,
	/// close-ups included, in screen pixels (640 x 1136, origin at the centre). References into a close-up
	/// prefab point at the prefab, not at the copy the scene shows: the game code finds the copies by name
	/// (UpScreenGroup.GetUpObject / GetUpScreenObj).
	///
	/// Buttons a player taps (command `name OnPress true`): Window (the text window frame: next line),
	/// TextCloseButton, MenuButton, MenuCloseButton, ShiruButton, MapButton, StageSelectButton, ShareButton,
	/// ReportButton, MoreAppButton, HintButton, ShiruCloseButton, MapCloseButton, the map icons マップ(自宅) ..
	/// マップ(神社), LeftArrow / RightArrow, UpScreenCloseButton, ClearButton, then NextButton, RetryButton,
	/// HomeButton, ClearStageSelectButton, ClearShareButton, ScreenShotButton, ClearReportButton,
	/// ClearMoreAppButton, and Share's SNSButton, ScreenShotCloseButton, ClipBoardCopyButton, ShareCloseButton.
	/// ItemBox1..ItemBox6 (OnItem) and Dog / Cat (OnFellow) take taps on their own objects; stage objects take
	/// `name ButtonUp` (their StageObjEvent) or touches. Depth (world z, nearer is lower) orders what a tap
	/// reaches: the clear screen and Share (-9), the text window frame (-8), UICollBG (-7.5), the open menu
	/// (-7), UIManager and ItemManager (-6), close-ups (-2, their background -1.9), ObjCollBG (-1), the stage's
	/// ObjColl blocker (-0.5), stage objects (0).
	/// </summary>
	public class StageUI
	{
		/// <summary>The map app's places, as BaseGameManager.OnHome .. OnShrine move to them.</summary>
		public static readonly string[] Places = { "自宅", "学校", "ネットカフェ", "公園", "コンビニ", "神社" };

		/// <summary>Item boxes in the item bar (ItemManager fills them in name order).</summary>
		public const int ItemBoxCount = 6;

		public TextWindow TextWindow;
		public UIManager UIManager;
		public ToolBar ToolBar;
		public Menu Menu;
		public MapAppli MapAppli;
		public HintArrow HintArrow;
		public ItemManager ItemManager;
		public UIAtlas ItemAtlas;
		public UpScreenGroup UpScreenGroup;
		public StageGroup StageGroup;
		public StageClear StageClear;
		public Share Share;
		public InputEventTrigger InputEventTrigger;

		List<GameObject> roots = new List<GameObject>();

		public static StageUI Build()
		{
			StageUI ui = new StageUI();
			ui.BuildTextWindow();
			ui.BuildUIManager();
			ui.BuildItemManager();
			ui.BuildUpScreenGroup();
			ui.BuildStageGroup();
			ui.BuildStageClear();
			ui.BuildInput();
			return ui;
		}

		/// <summary>Just the text window, for a scene with no other stage UI (the ending).</summary>
		public static TextWindow BuildTextWindowOnly()
		{
			StageUI ui = new StageUI();
			ui.BuildTextWindow();
			return ui.TextWindow;
		}

		/// <summary>A StageEventGroup (location, tag) under StageGroup; returns its Background to put the stage's objects under.</summary>
		public GameObject Location(string location, string tag)
		{
			StageEventGroup group = Kit.Add<StageEventGroup>(location + "の" + tag, StageGroup.gameObject);
			Kit.Set(group, "_location", location);
			Kit.Set(group, "_tag", tag);
			// ToolBar steps through one location's groups by index, so each location's groups stay together.
			List<StageEventGroup> list = StageGroup.GroupList;
			int last = list.FindLastIndex(g => g.Location == location);
			list.Insert(last < 0 ? list.Count : last + 1, group);
			return Kit.Obj("Background", group.gameObject);
		}

		/// <summary>The close-up prefab "Up" + name, which UpScreenGroup instantiates at load; returns the prefab root.</summary>
		public GameObject UpScreen(string name)
		{
			GameObject prefab = EngineHost.NewPrefab("Up" + name);
			UpScreenGroup.GetUpObjEvent.Add(new UpScreenGroup.UpObjEvent { prefabs = prefab });
			return prefab;
		}

		/// <summary>Adds sprite names to the item atlas (items and companion icons are only shown if the atlas has them).</summary>
		public void ItemNames(params string[] names)
		{
			foreach (string name in names)
			{
				if (!ItemAtlas.spriteNames.Contains(name)) ItemAtlas.spriteNames.Add(name);
			}
		}

		/// <summary>The stage's GameManagerNN on an object of its class name; the stage sets its fields with Kit.Set.</summary>
		public T Manager<T>() where T : BaseGameManager
		{
			return Kit.Add<T>(typeof(T).Name);
		}

		/// <summary>A named object of the shared UI.</summary>
		public GameObject Find(string name)
		{
			foreach (GameObject root in roots)
			{
				if (root.name == name) return root;
				GameObject found = Kit.Child(root, name);
				if (found != null) return found;
			}
			return null;
		}

		/// <summary>
		/// A top-level object of the shared UI at the given depth (the camera looks from z = -10). NGUI parts are
		/// laid out in screen pixels: their root is scaled so that a pixel is a pixel of the main camera's view.
		/// </summary>
		T Top<T>(string name, float z, bool ngui = true) where T : Component
		{
			T component = Kit.At(Kit.Add<T>(name), 0f, 0f, z);
			if (ngui) component.transform.localScale = Vector3.one * (2f * Camera.main.orthographicSize / Screen.height);
			roots.Add(component.gameObject);
			return component;
		}

		/// <summary>A collider over the whole view at that world depth that keeps taps off what lies behind (starts off).</summary>
		static GameObject Blocker(string name, GameObject parent, float z, string tag = null)
		{
			GameObject go = Kit.Depth(Kit.Obj(name, parent, false), z);
			if (tag != null) go.tag = tag;
			Kit.Box(go, 20f / parent.transform.lossyScale.x, 20f / parent.transform.lossyScale.y);
			return go;
		}

		/// <summary>Text window at the bottom: frame (clicked to advance), two plates, label, close button, next marker, blockers.</summary>
		void BuildTextWindow()
		{
			TextWindow = Top<TextWindow>("TextWindow", -7.5f);
			GameObject window = Kit.Sprite("Window", TextWindow.gameObject, "テキストウィンドウ", false).gameObject;
			window.transform.localPosition = new Vector3(0f, -300f, 0f);
			Kit.Depth(window, -8f);
			Kit.Button(window, 620f, 240f, TextWindow.OnNextText);
			TextPlate left = Plate("Left", window, -200f);
			TextPlate right = Plate("Right", window, 200f);
			Kit.Set(TextWindow, "textwindow", window);
			Kit.Set(TextWindow, "textplate", new[] { left, right });
			Kit.Set(TextWindow, "textlabel", Kit.Label("TextLabel", window));
			GameObject close = Kit.At(Kit.Sprite("TextCloseButton", window, "閉じる", false), 270f, 90f).gameObject;
			Kit.Button(close, 60f, 60f, TextWindow.OnTextWindowClose);
			Kit.Set(TextWindow, "closebtn", close);
			Kit.Set(TextWindow, "next", Kit.Sprite("Next", window, "送り", false).gameObject);
			// ObjCollBG keeps taps off the stage's objects only: close-ups, like the rest of NGUI's UI, lie in front of it.
			Kit.Set(TextWindow, "obj_collbg", Blocker("ObjCollBG", TextWindow.gameObject, -1f));
			Kit.Set(TextWindow, "ui_collbg", Blocker("UICollBG", TextWindow.gameObject, -7.5f));
		}

		/// <summary>A speaker plate: a name plate (sprite, label as child 0) and an icon plate (face, then name plate, then label).</summary>
		static TextPlate Plate(string side, GameObject window, float x)
		{
			TextPlate plate = Kit.At(Kit.Add<TextPlate>(side + "Plate", window), x, 160f);
			UISprite nameplate = Kit.Sprite(side + "NamePlate", plate.gameObject, "ネームプレート", false);
			Kit.Label(side + "Name", nameplate.gameObject);
			UISprite iconplate = Kit.Sprite(side + "IconPlate", plate.gameObject, "顔", false);
			Kit.Label(side + "IconName", Kit.Sprite(side + "IconNamePlate", iconplate.gameObject, "ネームプレート").gameObject);
			Kit.Set(Kit.Get(plate, "nameplate"), "obj", nameplate.gameObject);
			Kit.Set(Kit.Get(plate, "iconplate"), "obj", iconplate.gameObject);
			return plate;
		}

		/// <summary>UIManager with the ToolBar, the Menu and the HintArrow.</summary>
		void BuildUIManager()
		{
			UIManager = Top<UIManager>("UIManager", -6f);
			ToolBar = BuildToolBar(UIManager.gameObject);
			Menu = BuildMenu(UIManager.gameObject);
			HintArrow = BuildHintArrow(UIManager.gameObject);
			Kit.Set(UIManager, "toolbar", ToolBar);
			Kit.Set(UIManager, "menu", Menu);
			Kit.Set(UIManager, "hintarrow", HintArrow);
		}

		/// <summary>Top bar with the place label; bottom bar (anchored) with the left and right arrows.</summary>
		ToolBar BuildToolBar(GameObject parent)
		{
			ToolBar toolbar = Kit.Add<ToolBar>("ToolBar", parent);
			GameObject top = Kit.At(Kit.Sprite("ToolBarTop", toolbar.gameObject, "ツールバー上"), 0f, 520f).gameObject;
			Kit.Set(toolbar.GetTop, "obj", top);
			Kit.Set(toolbar.GetTop, "stage_label", Kit.Label("ToolBarLabel", top));
			GameObject bottom = Kit.At(Kit.Sprite("ToolBarBottom", toolbar.gameObject, "ツールバー下"), 0f, -530f).gameObject;
			bottom.AddComponent<UIAnchor>();
			Kit.Set(toolbar.GetBottom, "obj", bottom);
			UISprite left = Kit.At(Kit.Sprite("LeftArrow", bottom, "矢印左"), -270f, 0f);
			UISprite right = Kit.At(Kit.Sprite("RightArrow", bottom, "矢印右"), 270f, 0f);
			Kit.Button(left.gameObject, 60f, 60f, () => toolbar.OnArrow(left.transform));
			Kit.Button(right.gameObject, 60f, 60f, () => toolbar.OnArrow(right.transform));
			Kit.Set(toolbar.GetBottom, "leftarrow", left);
			Kit.Set(toolbar.GetBottom, "rightarrow", right);
			// The menu button at the top right.
			Kit.Button(Kit.At(Kit.Sprite("MenuButton", parent, "メニュー"), 270f, 480f).gameObject, 80f, 80f, () => Menu.OnMenu());
			return toolbar;
		}

		/// <summary>
		/// The menu panel (starts closed) with the app places, the Shiru hint panel and the map app; the Menu object
		/// plays the open/close clips, whose end events switch the panels' buttons on and off.
		/// </summary>
		Menu BuildMenu(GameObject parent)
		{
			Menu menu = Kit.Add<Menu>("Menu", parent);
			Kit.Clip(menu.gameObject, "Shiru起動", 0.5f, "AnimaAppearanceComp");
			Kit.Clip(menu.gameObject, "Shiru終了", 0.5f, "AnimaDisappearanceComp");
			Kit.Clip(menu.gameObject, "Map起動", 0.5f, "AnimaAppearanceComp");
			Kit.Clip(menu.gameObject, "Map終了", 0.5f, "AnimaDisappearanceComp");
			// The open panel covers the screen in front of the rest of the UI (its background takes the taps).
			GameObject panel = Kit.Depth(Kit.Sprite("MenuPanel", menu.gameObject, "メニュー背景", false).gameObject, -7f);
			Kit.Box(panel, 640f, 1136f);
			Kit.Set(menu, "menuobj", panel);
			Kit.Set(menu, "closebutton", Button("MenuCloseButton", panel, 250f, 450f, "閉じる", menu.OnMenuClose));
			GameObject applis = Kit.Obj("Applis1", panel);
			Kit.Set(menu, "applis", new[] { applis, Kit.Obj("Applis2", panel, false) });
			Kit.Set(menu, "stage_label", Kit.Label("MenuStageLabel", panel));
			Button("ShiruButton", applis, -180f, 250f, "アプリ(Shiru)", menu.OnShiruAppearance);
			Button("MapButton", applis, 0f, 250f, "アプリ(マップ)", menu.OnMapAppearance);
			Button("StageSelectButton", applis, 180f, 250f, "アプリ(ステージセレクト)", menu.OnStageSelect);
			Button("ShareButton", applis, -180f, 70f, "アプリ(シェア)", menu.OnShare);
			Button("ReportButton", applis, 0f, 70f, "アプリ(不具合報告)", menu.OnReport);
			Button("MoreAppButton", applis, 180f, 70f, "アプリ(その他)", menu.OnMoreApp);

			// Shiru and the map app each cover the menu's apps while open.
			GameObject shiru = Kit.Obj("Shiru", panel, false);
			Kit.Box(shiru, 640f, 1136f);
			object shiruobj = Kit.Get(menu, "shiruobj");
			Kit.Set(shiruobj, "shiruobj", shiru);
			Kit.Set(shiruobj, "bg", Kit.Sprite("ShiruBG", shiru, "Shiru背景").transform);
			Kit.Set(shiruobj, "mike", Kit.Sprite("ShiruMike", shiru, "マイク", false).gameObject);
			Kit.Set(shiruobj, "hintbutton", Button("HintButton", shiru, 0f, 100f, "ヒント", menu.OnHint, false));
			Kit.Set(shiruobj, "closebutton", Button("ShiruCloseButton", shiru, 250f, 450f, "戻る", menu.OnMenuClose, false));
			Kit.Set(Kit.Get(menu, "shareobj"), "shareobj", Kit.Obj("MenuShare", panel, false));

			MapAppli = Kit.Add<MapAppli>("MapAppli", panel, false);
			GameObject map = MapAppli.gameObject;
			Kit.Set(MapAppli, "obj", map);
			Kit.Set(MapAppli, "bg", Kit.Sprite("MapBG", map, "マップ背景").transform);
			GameObject icons = Kit.Obj("MapIcons", map);
			Kit.Box(icons, 640f, 1136f);
			EventDelegate.Callback[] moves = { MapAppli.OnHome, MapAppli.OnSchool, MapAppli.OnNetCafe, MapAppli.OnPark, MapAppli.OnStore, MapAppli.OnShrine };
			for (int i = 0; i < Places.Length; i++)
			{
				UISprite icon = Kit.At(Kit.Sprite("マップ(" + Places[i] + ")", icons), -180f + 180f * (i % 3), 110f - 180f * (i / 3));
				Kit.Button(icon.gameObject, 140f, 140f, moves[i]);
			}
			Kit.Set(MapAppli, "mapicon", icons.transform);
			Kit.Set(MapAppli, "closebutton", Button("MapCloseButton", map, 250f, 450f, "戻る", menu.OnMenuClose, false));
			Kit.Set(menu, "mapappli", MapAppli);
			return menu;
		}

		/// <summary>A button sprite at (x, y) in pixels whose press runs the call (command `name OnPress true`).</summary>
		static GameObject Button(string name, GameObject parent, float x, float y, string sprite, EventDelegate.Callback press, bool active = true)
		{
			GameObject go = Kit.At(Kit.Sprite(name, parent, sprite, active), x, y).gameObject;
			Kit.Button(go, 120f, 120f, press);
			return go;
		}

		/// <summary>The hint arrow (starts hidden) and the points it moves to: the menu button, the map icon, the Dog box.</summary>
		HintArrow BuildHintArrow(GameObject parent)
		{
			HintArrow arrow = Kit.Add<HintArrow>("HintArrow", parent);
			Kit.Set(arrow, "hintarrow", Kit.Sprite("HintArrowSprite", arrow.gameObject, "ヒント矢印").transform);
			Transform[] points =
			{
				Kit.At(Kit.Obj("HintPoint1", arrow.gameObject).transform, 270f, 480f),
				Kit.At(Kit.Obj("HintPoint2", arrow.gameObject).transform, 0f, 170f),
				Kit.At(Kit.Obj("HintPoint3", arrow.gameObject).transform, 215f, -400f),
			};
			Kit.Set(arrow, "hintarrow_point", points);
			return arrow;
		}

		/// <summary>The item bar: boxes ItemBox1..n (frame sprite, selection frame) and the companions Dog and Cat, sharing one atlas.</summary>
		void BuildItemManager()
		{
			ItemManager = Top<ItemManager>("ItemManager", -6f);
			Kit.Set(ItemManager, "item_upscreen", ItemManager.ItemUpScreen.ON);
			ItemAtlas = Kit.Add<UIAtlas>("ItemAtlas", ItemManager.gameObject);
			ItemNames("枠(基本)", "アイコン(チロ)", "アイコン(チレット)");
			GameObject boxes = Kit.Obj("ItemBoxes", ItemManager.gameObject);
			for (int i = 1; i <= ItemBoxCount; i++)
			{
				ItemBox box = Kit.At(Kit.Add<ItemBox>("ItemBox" + i, boxes), -300f + 62f * i, -460f);
				Kit.Box(box.gameObject, 56f, 56f);
				UISprite item = Kit.Sprite("Item" + i, box.gameObject, "枠(基本)");
				item.atlas = ItemAtlas;
				Kit.Set(box, "item", item);
				Kit.Set(box, "active_frame", Kit.Sprite("ItemFrame" + i, box.gameObject, "枠(選択)", false));
			}
			GameObject fellows = Kit.Obj("FellowBoxes", ItemManager.gameObject);
			Fellow<DogBox>("Dog", fellows, 215f);
			Fellow<CatBox>("Cat", fellows, 285f);
			Kit.Set(ItemManager, "itembox_obj", boxes.transform);
			Kit.Set(ItemManager, "fellowbox_obj", fellows.transform);
		}

		/// <summary>A companion box named as ItemManager matches it (Dog, Cat); tappable once it shows the companion's icon.</summary>
		void Fellow<T>(string name, GameObject parent, float x) where T : FellowBox
		{
			T box = Kit.At(Kit.Add<T>(name, parent), x, -460f);
			Kit.Box(box.gameObject, 56f, 56f);
			UISprite icon = Kit.Sprite(name + "Icon", box.gameObject, "枠(基本)");
			icon.atlas = ItemAtlas;
			Kit.Set(box, "fellow", icon);
			Kit.Set(box, "activeframe", Kit.Sprite(name + "Frame", box.gameObject, "枠(選択)", false).gameObject);
		}

		/// <summary>The close-up group with its background (tag ObjColl, named UpScreenBg as UpScreenObjClose looks for it).</summary>
		void BuildUpScreenGroup()
		{
			UpScreenGroup = Top<UpScreenGroup>("UpScreenGroup", -2f);
			// The close-up's close button sits on its background, in front of the close-up itself.
			GameObject bg = Blocker("UpScreenBg", UpScreenGroup.gameObject, -1.9f, "ObjColl");
			Kit.Depth(Button("UpScreenCloseButton", bg, 250f, 380f, "閉じる", UpScreenGroup.OnUpScreenClose), -2.1f);
		}

		/// <summary>The stage's location groups (added by Location) and the blocker StageGroup knows as ObjColl.</summary>
		void BuildStageGroup()
		{
			StageGroup = Top<StageGroup>("StageGroup", 0f, false);
			Blocker("StageObjColl", StageGroup.gameObject, -0.5f, "ObjColl");
			// What the Unity editor kept in the scene: each group's list of stage objects.
			StageGroup.gameObject.AddComponent<EventLists>();
		}

		/// <summary>The clear screen (panel, fading backdrop, clear button, the buttons after it) and Share, with the clear clip.</summary>
		void BuildStageClear()
		{
			StageClear = Top<StageClear>("StageClear", -9f);
			Kit.Clip(StageClear.gameObject, "クリア画面", 1f, "AnimationCompleted");
			Kit.Set(StageClear, "obj_collbg", Blocker("ClearObjCollBG", StageClear.gameObject, -8.9f));
			GameObject panel = Kit.Obj("ClearPanel", StageClear.gameObject, false);
			Kit.Set(StageClear, "obj", panel);
			UISprite backdrop = Kit.Sprite("ClearUICollBG", panel, "黒");
			backdrop.gameObject.AddComponent<AnimatedAlpha>();
			Kit.Box(backdrop.gameObject, 2400f, 2400f);
			Kit.Set(StageClear, "ui_collbg", backdrop.gameObject);
			Kit.Set(StageClear, "stagenumber", Kit.At(Kit.Label("ClearStageLabel", panel), 0f, 230f));
			UISprite button = Kit.Sprite("ClearButton", panel, "クリア");
			button.gameObject.AddComponent<AnimatedAlpha>();
			Kit.Button(button.gameObject, 340f, 170f, StageClear.OnClear);
			Kit.Set(StageClear, "clearbutton", button.gameObject);
			GameObject joint = Kit.Obj("ClearJoint", panel, false);
			Kit.Set(StageClear, "jointobj", joint);
			GameObject applis = Kit.Obj("ClearApplis1", joint);
			Kit.Set(StageClear, "applis", new[] { applis, Kit.Obj("ClearApplis2", joint, false) });

			// Share in front of the clear screen and the menu: its blocker, then the screenshot and share panels.
			Share = Kit.Add<Share>("Share", StageClear.gameObject);
			Kit.Depth(Share.gameObject, -9.1f);
			Kit.Set(Share, "menu", Menu);
			Kit.Set(Share, "uicoll", Blocker("ShareUICollBG", Share.gameObject, -9.05f));
			GameObject shot = Kit.Obj("ScreenShot", Share.gameObject, false);
			object screenshot = Kit.Get(Share, "screenshot");
			Kit.Set(screenshot, "obj", shot);
			Kit.Set(screenshot, "screenshot", Kit.Add<UI2DSprite>("ScreenShotImage", shot));
			Kit.Obj("ClipBoard", Kit.Obj("Frame", shot));
			Button("SNSButton", shot, 0f, -300f, "シェア", Share.OnSNS);
			Button("ScreenShotCloseButton", shot, 250f, 400f, "閉じる", Share.OnClose);
			GameObject sharepanel = Kit.Sprite("SharePanel", Share.gameObject, "シェア", false).gameObject;
			Button("ClipBoardCopyButton", sharepanel, -150f, 0f, "コピー", Share.OnClipBoardCopy);
			Button("ShareCloseButton", sharepanel, 250f, 250f, "閉じる", StageClear.OnShareClose);
			Kit.Set(Kit.Get(Share, "shareobj"), "shareobj", sharepanel);
			Kit.Set(StageClear, "share", Share);

			// The buttons after the clear button.
			Button("NextButton", applis, 0f, -100f, "次へ", StageClear.OnNext);
			Button("RetryButton", applis, -200f, -250f, "リトライ", StageClear.OnRetry);
			Button("HomeButton", applis, 0f, -250f, "ホーム", StageClear.OnHome);
			Button("ClearStageSelectButton", applis, 200f, -250f, "ステージセレクト", StageClear.OnStageSelect);
			Button("ClearShareButton", applis, -200f, -400f, "シェア", StageClear.OnShare);
			Button("ScreenShotButton", applis, 0f, -400f, "スクリーンショット", Share.OnScreenShot);
			Button("ClearReportButton", applis, 200f, -400f, "不具合報告", StageClear.OnReport);
			Button("ClearMoreAppButton", applis, 200f, -100f, "その他", StageClear.OnMoreApp);
		}

		/// <summary>Touches on stage objects (the StageObj layer, set by StageObjEvent.Init) through the main camera.</summary>
		void BuildInput()
		{
			InputEventTrigger = Top<InputEventTrigger>("InputEventTrigger", 0f, false);
			Kit.Set(InputEventTrigger, "viewcamera", Camera.main);
			Kit.Set(InputEventTrigger, "taplayers", (LayerMask)(1 << LayerMask.NameToLayer("StageObj")));
		}

		/// <summary>
		/// Fills each StageEventGroup's list of stage objects (and puts them on the tap layer), as the editor kept
		/// them in the scene: runs as the scene wakes, after the stage builder added its objects and before the
		/// first frame, in which the GameManager's Start looks them up.
		/// </summary>
		class EventLists : MonoBehaviour
		{
			void Awake()
			{
				foreach (StageEventGroup group in GetComponent<StageGroup>().GroupList.ToList()) group.Init();
			}
		}
	}
}
