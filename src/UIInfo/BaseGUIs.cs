/*
 * GUITextWindow pairs a label with an animation that starts when non-empty text is set. BaseUIInfo
 * is a base for info panels: it toggles the panel object, reads its logo label, and shows or hides
 * the logo frame.
 */
using UnityEngine;

[System.Serializable]
public class GUITextWindow
{
	[SerializeField]
	private Animation	anima;

	[SerializeField]
	private UILabel		send_label;

	// 送り側ラベルの文章
	public string SendLabel{
		get{ return send_label.text; }
		set{
			send_label.text = value;
			if(!string.IsNullOrEmpty(send_label.text) && !anima.isPlaying){
				anima.Play();
			}
		}
	}
}


namespace UIInfo
{
	// UIのInfo用の基本クラス
	public class BaseUIInfo : MonoBehaviour {
		
		[SerializeField]
		protected	GameObject	obj;
		// ロゴのラベル。
		[SerializeField]
		private UILabel		logo_label;
		private bool		_logoplay;
		
		private GameObject	logoframe;
		
		// オブジェクトのネーム 設定
		public string	Name{
			get{ return obj.name; }
			set{ obj.name = value; }
		}

		// オブジェクトのアクティブ 設定
		public bool		IsActive{
			get{ return obj.activeSelf; }
			set{ obj.SetActive(value); }
		}

		// ロゴラベルのテキスト取得用のみ
		public string LogoLabel{
			get{ return (logo_label == null)? string.Empty : logo_label.text; }
		}

		// true で点滅 false で消去
		public bool LogoAnimation{
			get{ return _logoplay; }
			set{
				_logoplay = value;
				if(logoframe == null){
					// The frame is the logo label's parent, looked up on first use and cached.
					logoframe = logo_label.transform.parent.gameObject;
				}
				// Setting true while the frame's animation is already playing also takes the else
				// branch, which stops the animation and hides the frame.
				if(!logoframe.animation.isPlaying && _logoplay){
					logoframe.SetActive(true);
				}
				else{
					logoframe.animation.Stop();
					logoframe.SetActive(false);
				}
			}
		}
		
		// 初期化
		public virtual void Init(){
			// いろいろ初期化する場合はここに書く。
		}

		// 呼ばれたらメニューを開閉する。
		public virtual bool OnMenu(){
			// Toggles the panel and returns the state it ends in.
			if(!IsActive){ IsActive = true; }
			else{ OnMenuClose(); }
			return IsActive;
		}

		// 呼ばれたらメニューのポップアップなどを閉じる処理
		public virtual void OnMenuClose(){
			if(IsActive){
				IsActive = false;
			}
		}
	}
}
