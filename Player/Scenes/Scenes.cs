using System;
using System.Reflection;
using UnityEngine;

namespace Player
{
	/// <summary>
	/// The scenes that Application.LoadLevel asks for, built in code as the scene files would hold
	/// them (the files are not here). Each stage's own objects are in Scenes/StageNN.cs.
	/// </summary>
	public static partial class Scenes
	{
		public static void Build(string name)
		{
			Camera();
			Fade();
			Kit.Add<AdManager>("AdManager");
			if (name == "Title") TitleScene();
			else if (name == "StageSelect") StageSelectScene();
			else if (name == "Ending" || name == "ED") EndingScene();
			else if (name == "Parts") PartsScene();
			else
			{
				MethodInfo stage = typeof(Scenes).GetMethod(name, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);
				if (stage == null) throw new ArgumentException("no scene " + name);
				stage.Invoke(null, new object[] { StageUI.Build() });
			}
		}

		/// <summary>The prefabs that Resources.Load serves: the blue bird.</summary>
		public static void RegisterPrefabs()
		{
			GameObject bird = EngineHost.NewPrefab("BlueBird");
			bird.AddComponent<SpriteRenderer>();
			Animator anima = bird.AddComponent<Animator>();
			// Each flight ends, as the prefab's animation event does, in CompletedDestroy (the bird is re-placed).
			Kit.Clip(bird, "右方向アニメーション", 2f, "CompletedDestroy");
			Kit.Clip(bird, "左方向アニメーション", 2f, "CompletedDestroy");
			// The idle state CompletedDestroy returns to: a flight cut short by a move ends there, without its event.
			Kit.Clip(bird, "待機", 1f);
			ParticleSystem kirakira = Kit.Add<ParticleSystem>("Kirakira", bird);
			Kit.Set(bird.AddComponent<BlueBird>(), "anima", anima);
			Kit.Set(bird.GetComponent<BlueBird>(), "kirakira", kirakira);
			EngineHost.Prefabs["BlueBird"] = bird;
		}

		static Camera Camera()
		{
			Camera camera = Kit.Add<Camera>("Main Camera");
			camera.gameObject.tag = "MainCamera";
			camera.transform.localPosition = new Vector3(0f, 0f, -10f);
			return camera;
		}

		/// <summary>The fade overlay (covering at the scene's start) and the loading label.</summary>
		static FadeManager Fade()
		{
			FadeManager fade = Kit.Add<FadeManager>("FadeManager");
			UISprite overlay = Kit.Sprite("FadeOverlay", fade.gameObject, "黒");
			overlay.color = Color.black;
			Kit.Set(fade, "overlay", overlay);
			Kit.Set(fade, "nowloading", Kit.Label("NowLoadingLabel", fade.gameObject, "Now Loading...", false).gameObject);
			return fade;
		}

		/// <summary>The title's buttons (StartButton, SelectButton) and the package panel with its close button, in world units.</summary>
		static void TitleScene()
		{
			TitleManager title = Kit.Add<TitleManager>("TitleManager");
			ActPackage package = Kit.Add<ActPackage>("ActPackage", title.gameObject);
			Kit.Depth(package.gameObject, -1f);
			Kit.Box(package.gameObject, 5f, 8f);
			Kit.Button(Kit.At(Kit.Obj("ActPackageCloseButton", package.gameObject).transform, 2f, 3.5f).gameObject, 0.8f, 0.8f, title.OnActPackageClose);
			Kit.Set(title, "actpackage", package);
			Kit.Set(title, "escape", Kit.Add<AdEscapeBaner>("AdEscapeBaner", title.gameObject));
			Kit.Set(title, "osusume", Kit.Obj("Osusume", title.gameObject, false));
			Kit.Button(Kit.At(Kit.Obj("StartButton", title.gameObject).transform, 0f, -2f).gameObject, 2f, 1f, title.OnStart);
			Kit.Button(Kit.At(Kit.Obj("SelectButton", title.gameObject).transform, 0f, -3.5f).gameObject, 2f, 1f, title.OnSelect);
		}

		/// <summary>
		/// Five map icons of four stages each in a row (MapIcon1..5, each a button that opens its frame); every label
		/// SceneNN sits three levels under its icon (its SceneLabel.OnScene, and its press through MapFrame.OnScene
		/// with its title); FrameCloseButton and TitleButton. In world units.
		/// </summary>
		static void StageSelectScene()
		{
			StageSelect.StageSelect select = Kit.Add<StageSelect.StageSelect>("StageSelect");
			StageSelect.MapFrame frame = Kit.Add<StageSelect.MapFrame>("MapFrame");
			Kit.Set(frame, "bg", Kit.Sprite("MapFrameBG", frame.gameObject));
			for (int icon = 0; icon < 5; icon++)
			{
				StageSelect.MapIcon mapicon = Kit.At(Kit.Add<StageSelect.MapIcon>("MapIcon" + (icon + 1), select.gameObject), -2.2f + 1.1f * icon, 3f);
				Kit.Button(mapicon.gameObject, 1f, 1f, () => select.OnMapIcon(mapicon));
				GameObject stages = Kit.Obj("Stages", Kit.Obj("Frame", mapicon.gameObject));
				for (int n = icon * 4 + 1; n <= icon * 4 + 4; n++)
				{
					string nn = n.ToString("d2");
					GameObject scene = Kit.At(Kit.Add<StageSelect.SceneLabel>("Scene" + nn, stages), 0f, -1.5f - 1.2f * (n - 1 - icon * 4)).gameObject;
					UILabel title = Kit.Label("Title" + nn, scene, "Scene" + nn);
					Kit.Button(scene, 1f, 1f, () => frame.OnScene(title));
					Kit.Add<UI2DSprite>("Sprite" + nn, Kit.Obj("Icon" + nn, title.gameObject));
				}
			}
			Kit.Button(Kit.At(Kit.Obj("FrameCloseButton", select.gameObject).transform, 2f, -4.2f).gameObject, 1f, 1f, select.OnClose);
			Kit.Button(Kit.At(Kit.Obj("TitleButton", select.gameObject).transform, -2f, -4.2f).gameObject, 1f, 1f, select.OnTitle);
		}
	}
}
