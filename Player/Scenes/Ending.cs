using System.Collections.Generic;
using UnityEngine;

namespace Player
{
	public static partial class Scenes
	{
		/// <summary>
		/// The ending scene (asked for as "Ending" by stage 20 and as "ED" by the clear screen's next button):
		/// the text window and Ending with its views - home, the phone menu, CHiRP (six approval entries),
		/// SNS, the normal and best endings, the tap collider, Shiru and the review popup. The views that
		/// the chain turns on start hidden, its tweens start stopped, the colliders start off. Laid out in pixels.
		/// Commands: Window `OnPress true` (the text), EndingTap `OnPress true` (after the end logo), ReviewOK /
		/// ReviewNO `OnPress true` (the best ending's review popup).
		/// </summary>
		static void EndingScene()
		{
			// The game data is loaded by the stages before it (SceneManager); a start at the ending loads it as they would.
			GameDataExtension.LoadSetting();
			StageUI.BuildTextWindowOnly();
			Ending ending = Kit.Add<Ending>("Ending");
			// Laid out in screen pixels, as the NGUI parts of a stage are.
			ending.transform.localScale = Vector3.one * (2f * UnityEngine.Camera.main.orthographicSize / Screen.height);
			GameObject root = ending.gameObject;

			GameObject home = Kit.Obj("Home", root);
			Ending.CommonED common = new Ending.CommonED();
			common.home = new Ending.Home { obj = home, mituru = Kit.Sprite("Mituru", home).gameObject, mitiru = Kit.Sprite("Mitiru", home).gameObject };

			GameObject menu = Kit.Obj("PhoneMenu", root, false);
			common.menu = new Ending.Menu { obj = menu, chirp = EndingTween<TweenScale>(Kit.Sprite("CHiRPIcon", menu, "アプリ(CHiRP)").gameObject, 0.5f) };

			GameObject chirp = Kit.Obj("CHiRP", root, false);
			GameObject approval = Kit.Obj("Approval", chirp);
			// One entry per character, in Ending.characters' order once sorted by name.
			for (int i = 1; i <= 6; i++) Kit.Sprite("Approval" + i, approval, "ちまたーくん");
			common.chirp = new Ending.CHiRP
			{
				obj = chirp,
				approval = approval.transform,
				shintyaku = Kit.Sprite("Shintyaku", chirp, "通知マーク", false).gameObject.AddComponent<TweenScale>(),
				view = EndingTween<TweenPosition>(Kit.Sprite("CHiRPView", chirp).gameObject, 1f),
				talk = EndingTween<TweenPosition>(Kit.Sprite("CHiRPTalk", chirp).gameObject, 1f),
				friendlabel = Kit.Label("FriendLabel", chirp),
			};
			common.chirp.shintyaku.enabled = false;

			GameObject sns = Kit.Obj("SNS", root, false);
			common.sns = new Ending.SNS { obj = sns, view = EndingTween<TweenScale>(Kit.Sprite("SNSView", sns).gameObject, 1f) };
			Kit.Set(ending, "common", common);

			GameObject normal = Kit.Obj("NormalEnd", root, false);
			Kit.Set(ending, "normal", new Ending.Normal
			{
				obj = normal,
				photo = EndingTween<TweenAlpha>(Kit.Sprite("NormalPhoto", normal).gameObject, 2f),
				narration = EndingTween<TweenPosition>(Kit.Sprite("NormalNarration", normal).gameObject, 3f),
				endlogo = EndingTween<TweenAlpha>(Kit.Sprite("NormalEndLogo", normal).gameObject, 2f),
			});

			GameObject best = Kit.Obj("BestEnd", root, false);
			List<UI2DSprite> shares = new List<UI2DSprite>();
			for (int i = 1; i <= 3; i++)
			{
				UI2DSprite share = Kit.Add<UI2DSprite>("Share" + i, best);
				share.enabled = false;
				shares.Add(share);
			}
			Kit.Set(ending, "best", new Ending.Best
			{
				obj = best,
				bg = Kit.Add<UI2DSprite>("BestBG", best),
				photo = EndingTween<TweenAlpha>(Kit.Sprite("BestPhoto", best).gameObject, 2f),
				narration = EndingTween<TweenPosition>(Kit.Sprite("BestNarration", best).gameObject, 3f),
				shares = shares,
				japanmap = Kit.Add<UI2DSprite>("JapanMap", best, false),
				japan_sprite = new List<Sprite> { Kit.Sprite2D("日本1"), Kit.Sprite2D("日本2"), Kit.Sprite2D("日本3") },
				worldmap = Kit.Add<UI2DSprite>("WorldMap", best, false),
				world_sprite = new List<Sprite> { Kit.Sprite2D("世界1"), Kit.Sprite2D("世界2"), Kit.Sprite2D("世界3"), Kit.Sprite2D("世界4") },
				endlogo = EndingTween<TweenAlpha>(Kit.Sprite("BestEndLogo", best).gameObject, 2f),
			});

			// The tap over the whole screen after the end logo (command `EndingTap OnPress true`).
			GameObject coll = Kit.Trigger("EndingTap", root, ending.OnShiruAppp).gameObject;
			Kit.Box(coll, 640f, 1136f, false);
			Kit.Set(ending, "coll", coll);
			Kit.Set(ending, "shiru", Kit.Sprite("Shiru", root, "シル", false).gameObject);

			// The review popup: its scale tween's end makes the two buttons tappable.
			GameObject review = Kit.Sprite("ReviewPopup", root, "レビュー", false).gameObject;
			TweenScale popup = review.AddComponent<TweenScale>();
			popup.from = Vector3.zero;
			popup.duration = 0.5f;
			popup.enabled = false;
			GameObject ok = Kit.At(Kit.Trigger("ReviewOK", review, ending.ReviewOK), -120f, -100f).gameObject;
			GameObject no = Kit.At(Kit.Trigger("ReviewNO", review, ending.ReviewNO), 120f, -100f).gameObject;
			Kit.Box(ok, 200f, 80f, false);
			Kit.Box(no, 200f, 80f, false);
			popup.SetOnFinished(() => ending.ReviewFinish(ok, no));
			Kit.Set(ending, "reviewobj", review);
		}

		/// <summary>A stopped tween of that length on the object (Ending plays it when its turn comes).</summary>
		static T EndingTween<T>(GameObject go, float duration) where T : UITweener
		{
			T tween = go.AddComponent<T>();
			tween.duration = duration;
			tween.enabled = false;
			return tween;
		}
	}
}
