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

		static void TitleScene()
		{
			TitleManager title = Kit.Add<TitleManager>("TitleManager");
			Kit.Set(title, "actpackage", Kit.Add<ActPackage>("ActPackage", title.gameObject));
			Kit.Set(title, "escape", Kit.Add<AdEscapeBaner>("AdEscapeBaner", title.gameObject));
			Kit.Set(title, "osusume", Kit.Obj("Osusume", title.gameObject, false));
		}

		/// <summary>Five map icons of four stages each; every label SceneNN sits three levels under its icon.</summary>
		static void StageSelectScene()
		{
			GameObject select = Kit.Add<StageSelect.StageSelect>("StageSelect").gameObject;
			for (int icon = 0; icon < 5; icon++)
			{
				GameObject mapicon = Kit.Add<StageSelect.MapIcon>("MapIcon" + (icon + 1), select).gameObject;
				Kit.Box(mapicon);
				GameObject stages = Kit.Obj("Stages", Kit.Obj("Frame", mapicon));
				for (int n = icon * 4 + 1; n <= icon * 4 + 4; n++)
				{
					string nn = n.ToString("d2");
					GameObject scene = Kit.Add<StageSelect.SceneLabel>("Scene" + nn, stages).gameObject;
					Kit.Box(scene);
					UILabel title = Kit.Label("Title" + nn, scene, "Scene" + nn);
					Kit.Add<UI2DSprite>("Sprite" + nn, Kit.Obj("Icon" + nn, title.gameObject));
				}
			}
			StageSelect.MapFrame frame = Kit.Add<StageSelect.MapFrame>("MapFrame");
			Kit.Set(frame, "bg", Kit.Sprite("MapFrameBG", frame.gameObject));
		}
	}
}
