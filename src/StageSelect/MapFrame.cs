using UnityEngine;

namespace StageSelect
{
    public class MapFrame : MonoBehaviour
    {

        [SerializeField]
        private		UISprite	bg		= null;		/** 背景オブジェクト */



        // Use this for initialization
        void Start()
        {
            
        }
        

        /// <summary>
        /// マップアイコンボタン押下
        /// </summary>
        /// <param name='title'>
        /// タイトルラベル
        /// </param>
        public void OnScene( UILabel title )
        {
            int stagenumber = 0;  /** ステージ番号格納用 */
            // Strips "Scene" from the label text, e.g. "Scene05" becomes "05" and stagenumber 5, which
            // loads "Stage05".
            string titletext = title.text.Replace( "Scene", string.Empty );

            int.TryParse( titletext, out stagenumber );
            // A failed parse leaves stagenumber at 0, so labels without a number do nothing.
            if( stagenumber >= 1 )
            {
                string label = PublicMethod.StringBuild( "Stage", stagenumber.ToString( "d2" ) );

				StartCoroutine( Singleton<FadeManager>.Instance.Darkly( label, 0.25f, null ) );
            }
        }
    }
}
