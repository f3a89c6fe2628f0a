using System;
using UnityEngine;
using UIInfo;

namespace Player
{
	public static partial class Scenes
	{
		/// <summary>
		/// The example scene for the game's components that no scene here holds (no code of the game makes, shows or
		/// calls them, and the scene files that held them are not here), one short example each, in world units,
		/// every button a box of its own that no other covers. Command `name OnPress true` on a button:
		///   Review (its panel starts shown): ReviewButton (OnReview), LaterReviewButton (OnLaterReview);
		///   ActAdConfirmation (starts shown): AdYesButton (OnYes), AdCloseButton (OnClose);
		///   InfoObject with ShareInfo: InfoButton (ShareInfo.OnMenu: opens / closes SharePanel), in the panel
		///     ShareShotButton (OnScreenShotShare) and Android (OnShare; shown once the share text has come);
		///     LogoButton (ShareInfo.LogoAnimation on, then off: blinks, then hides LogoFrame);
		///   the typing box (TextSend): TypeButton (clears its label, then SetText "ab$c#", typing, kept after),
		///     TypeSkipButton (SetTextButton: the whole line at once); GUITextWindow: SendButton (SendLabel "次へ");
		///   CameraObj: CameraShotButton (OnScreenShot: shows CameraPanel), in the panel CameraCloseButton (OnClose)
		///     and CameraClipBoardButton (OnClipBoardCopy);
		///   Star (ButtonTweenScale.StarUp, on the star itself); SpriteButton (UI2dAnimation.SetSprite: 二枚目 on
		///     AnimSprite);
		///   NGUIButtons: BlackButton (SetColor black), GrayAllButton (SetColor gray, ColorMode.All);
		///   StageLocation: GroupAButton / GroupBButton (EventGroupActive 0 / 1).
		/// At its start the scene does what the parts' callers would do once: InfoObject.Init (ShareInfo downloads
		/// its share text), ActAdConfirmation.Init (no UIManager here, so it stretches nothing), Haze.SetPoint from
		/// the background Sky's bounds (as BaseGameManager.Start does), StageLocation.Init and FirstEventGroupActive 0.
		/// </summary>
		static void PartsScene()
		{
			Action start = null;

			Review review = Kit.Add<Review>("Review");
			GameObject reviewpanel = Kit.Obj("ReviewPanel", review.gameObject);
			Kit.Set(review, "obj", reviewpanel);
			PartButton("ReviewButton", reviewpanel, -1.9f, 4.5f, review.OnReview);
			PartButton("LaterReviewButton", reviewpanel, 0f, 4.5f, review.OnLaterReview);

			ActAdConfirmation ad = Kit.Add<ActAdConfirmation>("ActAdConfirmation");
			Kit.Set(ad, "bg", Kit.Add<UI2DSprite>("AdBG", ad.gameObject));
			PartButton("AdYesButton", ad.gameObject, -1.9f, 3.5f, ad.OnYes);
			PartButton("AdCloseButton", ad.gameObject, 0f, 3.5f, ad.OnClose);
			start += ad.Init;

			InfoObject info = Kit.Add<InfoObject>("InfoObject");
			Kit.Set(info, "close", Kit.Obj("InfoClose", info.gameObject));
			Kit.Set(info, "logo_label", Kit.Label("InfoLogo", info.gameObject, "INFO"));
			ShareInfo share = Kit.Add<ShareInfo>("ShareInfo", info.gameObject);
			GameObject sharepanel = Kit.Obj("SharePanel", share.gameObject);
			Kit.Set(share, "obj", sharepanel);
			Kit.Set(share, "logo_label", Kit.Label("ShareLogo", Kit.Clip(Kit.Obj("LogoFrame", sharepanel), "点滅", 1f).gameObject, "SHARE"));
			Kit.Set(share, "colliderbg", Kit.Obj("ShareCollBG", sharepanel));
			Kit.Set(share, "screenshot", Kit.Add<UITexture>("ShareShot", sharepanel));
			Kit.Set(share, "android_label", Kit.Add<UIInput>("ShareText", sharepanel));
			Kit.Set(Kit.Get(share, "button"), "android", PartButton("Android", sharepanel, 1.9f, 2.5f, share.OnShare, false));
			Kit.Set(Kit.Get(share, "button"), "ios", Kit.Obj("iOS", sharepanel, false));
			Kit.Set(info, "infos", new BaseUIInfo[] { share });
			PartButton("InfoButton", info.gameObject, -1.9f, 2.5f, () => share.OnMenu());
			PartButton("ShareShotButton", sharepanel, 0f, 2.5f, share.OnScreenShotShare);
			PartButton("LogoButton", info.gameObject, -1.9f, -2.5f, () => share.LogoAnimation = !share.LogoAnimation);
			start += info.Init;

			// The typing box: a TextSend and a GUITextWindow as a script holding them would keep them.
			UIWidget box = Kit.Add<UIWidget>("TextBox");
			GameObject typewindow = Kit.Obj("TypeWindow", box.gameObject, false);
			TextSend send = new TextSend();
			Kit.Set(send, "textwindow", typewindow);
			Kit.Set(send, "text_label", Kit.Label("TypeLabel", typewindow));
			Kit.Set(send, "name_label", Kit.Label("TypeName", typewindow, "なまえ"));
			PartButton("TypeButton", box.gameObject, -1.9f, 1.5f, () =>
			{
				send.TextLabel = string.Empty;
				box.StartCoroutine(send.SetText("ab$c#", true, () => Debug.Log("[TextBox] typed"), 0f, 2f, 0.1f, true));
			});
			PartButton("TypeSkipButton", box.gameObject, 0f, 1.5f, () => send.SetTextButton(() => Debug.Log("[TextBox] skipped")));
			GUITextWindow gui = new GUITextWindow();
			AnimationPlayer sendanima = Kit.Clip(Kit.Obj("SendWindow", box.gameObject), "送り", 2f);
			Kit.Set(gui, "anima", sendanima);
			Kit.Set(gui, "send_label", Kit.Label("SendLabel", sendanima.gameObject));
			PartButton("SendButton", box.gameObject, 1.9f, 1.5f, () => gui.SendLabel = "次へ");

			// CameraObj hides its panel as it wakes; the shot shows it.
			CameraObj camera = Kit.Add<CameraObj>("CameraObj");
			GameObject camerapanel = Kit.Obj("CameraPanel", camera.gameObject);
			Kit.Set(camera, "obj", camerapanel);
			Kit.Set(camera, "screenshot", Kit.Add<UI2DSprite>("CameraShot", camerapanel));
			PartButton("CameraShotButton", camera.gameObject, -1.9f, 0.5f, camera.OnScreenShot);
			PartButton("CameraCloseButton", camerapanel, 0f, 0.5f, camera.OnClose);
			PartButton("CameraClipBoardButton", camerapanel, 1.9f, 0.5f, camera.OnClipBoardCopy);

			ButtonTweenScale star = Kit.At(Kit.Add<ButtonTweenScale>("Star"), 1.9f, 4.5f);
			Kit.Button(star.gameObject, 0.8f, 0.8f, star.StarUp);

			UI2dAnimation anim = Kit.Add<UI2DSprite>("AnimSprite").gameObject.AddComponent<UI2dAnimation>();
			anim.Sprite.sprite2D = Kit.Sprite2D("一枚目");
			UnityEngine.Sprite second = Kit.Sprite2D("二枚目");
			PartButton("SpriteButton", anim.gameObject, 1.9f, 3.5f, () => anim.SetSprite(second));

			NGUIButtons buttons = Kit.Add<NGUIButtons>("NGUIButtons");
			Kit.Set(buttons, "button", Kit.Add<UIButton>("ColorButton", buttons.gameObject));
			Kit.Set(buttons, "label", Kit.Label("ColorLabel", buttons.gameObject, "色"));
			PartButton("BlackButton", buttons.gameObject, -1.9f, -0.5f, () => buttons.SetColor(Color.black));
			PartButton("GrayAllButton", buttons.gameObject, 0f, -0.5f, () => buttons.SetColor(Color.gray, NGUIButtons.ColorMode.All));

			// The background fills the view (5.6 x 10); the haze sits on its lower and upper edge.
			GameObject sky = Kit.Obj("Sky");
			sky.tag = "BackGround";
			SpriteRenderer background = sky.AddComponent<SpriteRenderer>();
			background.sprite = Kit.Sprite2D("空", 560, 1000);
			Haze haze = Kit.Add<Haze>("Haze");
			Kit.Set(haze, "haze", new[] { Kit.Obj("HazeLow", haze.gameObject).transform, Kit.Obj("HazeHigh", haze.gameObject).transform });
			start += () => haze.SetPoint(background.bounds.min.y, background.bounds.max.y);

			StageLocation location = Kit.Add<StageLocation>("StageLocation");
			foreach (string tag in new[] { "A", "B" })
			{
				StageEventGroup group = Kit.Add<StageEventGroup>("Group" + tag, location.gameObject);
				Kit.Set(group, "_location", "場所");
				Kit.Set(group, "_tag", tag);
			}
			PartButton("GroupAButton", location.gameObject, -1.9f, -1.5f, () => location.EventGroupActive(0));
			PartButton("GroupBButton", location.gameObject, 0f, -1.5f, () => location.EventGroupActive(1));
			start += location.Init;
			start += () => location.FirstEventGroupActive(0);

			Kit.Add<PartsStart>("PartsStart").calls = start;
		}

		/// <summary>A button at (x, y) in world units, a 1.7 x 0.8 box whose press runs the call (command `name OnPress true`).</summary>
		static GameObject PartButton(string name, GameObject parent, float x, float y, EventDelegate.Callback press, bool active = true)
		{
			GameObject go = Kit.At(Kit.Obj(name, parent, active).transform, x, y).gameObject;
			Kit.Button(go, 1.7f, 0.8f, press);
			return go;
		}

		/// <summary>Makes the calls the parts' own callers would make once, at the scene's start (its first frame).</summary>
		class PartsStart : MonoBehaviour
		{
			public Action calls;

			void Start()
			{
				calls();
			}
		}
	}
}
