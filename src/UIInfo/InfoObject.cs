/*
 * Holds a set of BaseUIInfo panels with a shared close button and logo label. Init hides the close
 * button, then runs each panel's Init before hiding that panel.
 */
using UnityEngine;
using System.Xml.Schema;

namespace UIInfo
{
	// 情報をここに入れる
	public class InfoObject : MonoBehaviour
	{
		[SerializeField]
		private BaseUIInfo[] infos;
		[SerializeField]
		private GameObject	close;
		[SerializeField]
		private	UILabel		logo_label;

		public bool IsCloseButtonActive{
			get{ return close.activeSelf; }
			set{ close.SetActive(value); }
		}

		// ロゴ名変更
		public string LogoLabel{
			get{ return logo_label.text; }
			set{ logo_label.text = value; }
		}

		// 各オブジェクト取得用
		public BaseUIInfo[] Infos{
			get{ return infos; }
		}

		public void Init(){
			if(IsCloseButtonActive){ IsCloseButtonActive = false; }
			for(int i = 0; i < infos.Length; i++){
				infos[i].Init();
				if(infos[i].IsActive){
					infos[i].IsActive = false;
				}
			}
		}
	}
}
