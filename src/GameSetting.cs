/*
 * Holds the game's settings asset and the parser for its dialogue text. When enabled, the asset
 * clears both text lists and refills them from the Text/Stage and Text/Common resource folders
 * through GameDataExtension. Each text file becomes one TextData.Data: its lines are split into
 * keys and Contents, and each Content into Lines of four comma-separated fields. TextData.GetText
 * picks a Data by index (the current scene ID or a given stage number), then a Content by key, and
 * falls back to the last Data when that fails.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// ゲーム設定
/// </summary>
public class GameSetting : ScriptableObject 
{
    [SerializeField] private GameObject bluebird;
    public GameObject BlueBirdPrefab { get { return bluebird; } }
    [SerializeField] private TextData commontext;
    [SerializeField] private TextData stagetext;
    [SerializeField] private List<string> scenelist = new List<string>();

    public List<string> SceneList
    {
        get
        {
            return scenelist;
        }
    }

    public TextData CommonText
    {
        get
        {
            return commontext;
        }
    }

    public TextData StageText
    {
        get
        {
            return stagetext;
        }
    }

    /// <summary>
    /// OnEnable runs when the asset is loaded, so the text lists are rebuilt at that point.
    /// </summary>
    void OnEnable()
    {
        Init();
    }

    /// <summary>
    /// 初期化
    /// </summary>
    [ContextMenu("Init")]
    void Init()
    {
        SceneNameEntry();
        // Clears both lists before the loads below append to them; without this, each enable would
        // add duplicate entries.
        CommonText.Init();
        StageText.Init();
        // The loaders write into the TextData of GameDataExtension.Data, which LoadSetting loads
        // from Resources if unset, rather than into this instance's fields directly.
        GameDataExtension.LoadResourceStageText("Text/Stage");
        GameDataExtension.LoadResourceCommonText("Text/Common");
        // Loads the prefab only when none is assigned in the inspector, so an assigned one is
        // kept.
        if (bluebird == null)
        {
            bluebird = Resources.Load<GameObject>("BlueBird");
        }
    }

    /// <summary>
    /// シーン名の保存
    /// </summary>
    void SceneNameEntry()
    {
    }
}

#region テキスト用データクラス
[Serializable]
public class SceneData
{
    private List<string> scenelist = new List<string>();

    public SceneData() { }

    public List<string> SceneList
    {
        get
        {
            return scenelist;
        }
    }

    /// <summary>
    /// 初期化
    /// </summary>
    public void Init()
    {
        // Only logs each stored name; nothing is changed.
        foreach(string sts in SceneList)
        {
            Debug.Log("SceneData->" + sts);
        }
    }
}

[Serializable]
public class TextData
{
    /// <summary>
    /// One entry per loaded text file, in load order; the list index is the scene or stage number
    /// GetText uses.
    /// </summary>
    [SerializeField]
    List<Data> data = new List<Data>();

    /// <summary>
    /// データタイプ
    /// </summary>
    public enum DataType
    {
        /// <summary>共通データ</summary>
        Common,
        /// <summary>ステージ別データ</summary>
        Stage,
    }

    /// <summary>
    /// テキストのデータリスト(外部参照用)
    /// </summary>
    public List<Data> GetData { get { return data; } }

    /// <summary>
    /// 初期化
    /// </summary>
    public void Init()
    {
        data.Clear();
    }

    /// <summary>
    /// データの書き込み
    /// </summary>
    /// <param name="d_data"></param>
    public void WriteData(string d_data)
    {
        data.Add(new Data(d_data));
    }

    /// <summary>
    /// テキストの取得
    /// </summary>
    /// <param name="key">行区切りのキー</param>
    /// <returns></returns>
    public List<Data.Content.Line> GetText(string key)
    {
        List<Data.Content.Line> lines = null;

        try
        {
            // Any exception here, whether an index outside the list (NowSceneID is -1 when the
            // scene is not in the list) or a missing key, sends the lookup to the last entry
            // instead. If the key is also absent there, that exception reaches the caller.
            lines = data[SceneManager.NowSceneID].Text[key].LineData;
        }
        catch (Exception e)
        {
            lines = data[data.Count - 1].Text[key].LineData;
            string errorText = PublicMethod.StringBuild("GetText key--->",key,"\n",e.Message);
            Debug.LogWarning(errorText);
        }

        return lines;
    }

    /// <summary>
    /// テキストの取得
    /// </summary>
    /// <param name="stagenum"></param>
    /// <param name="key">行区切りのキー</param>
    /// <returns></returns>
    public List<Data.Content.Line> GetText(int stagenum, string key)
    {
        List<Data.Content.Line> lines = null;

        try
        {
            // Same fallback as above, with the caller's stage number as the index; -1 or a number
            // past the last entry uses the last entry.
            lines = data[stagenum].Text[key].LineData;
        }
        catch (Exception e)
        {
            lines = data[data.Count - 1].Text[key].LineData;
            string errorText = PublicMethod.StringBuild("GetText key--->", key, "\n", e.Message);
            Debug.LogWarning(errorText);
        }

        return lines;
    }

    /// <summary>
    /// データクラス
    /// </summary>
    public class Data
    {
        /// <summary>
        /// 共通テキスト (Text/Common、ファイル名順) の番号
        /// </summary>
        public enum ORDER
        {
            /// <summary>共通 (0_共通.txt)</summary>
            共通,
            /// <summary>ヒント (1_ヒント.txt)</summary>
            ヒント,
            /// <summary>エンディング (2_エンディング.txt)</summary>
            エンディング,
        }

        /// <summary>
        /// コンテンツクラス
        /// </summary>
        public class Content
        {
            #region 列挙型
            /// <summary>
            /// サウンドタイプ
            /// </summary>
            public enum SoundType
            {
                BGM,
                SE
            }
            #endregion
            /// <summary>行区切りオブジェクト</summary>
            public class Line
            {
                public Line(string _platename, string _platetype, string _pointtype, string _text)
                {
                    platename = _platename;
                    // Only the exact strings "有" (with icon) and "左" select Icon and Left. Anything
                    // else gives Name and Right.
                    platetype = _platetype == "有" ? TextPlate.PlateType.Icon : TextPlate.PlateType.Name;
                    pointtype = _pointtype == "左" ? TextPlate.PointType.Left : TextPlate.PointType.Right;
                    text = _text;
                }

                /// <summary>
                /// クリック時に処理分け (string = "なし"はデフォルトなので処理なし)
                /// </summary>
                public string platename { get; private set; }
                /// <summary>
                /// テキスト枠のポインター(tailorsprite = 左or右専用, normalsprite = 左右共通)
                /// </summary>
                public TextPlate.PointType pointtype { get; private set; }
                /// <summary>
                /// ﾃｷｽﾄ枠をｸﾘｯｸした際の鍵の表示
                /// </summary>
                public TextPlate.PlateType platetype { get; private set; }
                /// <summary>
                /// テキスト内容
                /// </summary>
                public string text { get; private set; }
                /// <summary>
                /// テキスト枠クリック時の条件付き処理(クリック時に条件をenumで判断して処理する)
                /// </summary>
                public Func<IEnumerator> ClickEvent { get; set; }
                /// <summary>
                /// テキスト枠クリック時の処理(クリックで呼ばれる処理をcallbackに入れる)
                /// </summary>
                public Action ClickActionEvent { get; set; }
            }

            public Content(string value)
            {
                // '+' separates Lines inside one value. A Line with fewer than four comma fields
                // is dropped and fields after the fourth are ignored, so a comma inside the text
                // cuts it off there.
                string[] lines = value.Split('+');
                for (int i = 0; i < lines.Length; i++)
                {
                    string[] data = lines[i].Split(',');

                    if (data.Length >= 4)
                    {
                        string platename = data[0];
                        string platetype = data[1];
                        string pointtype = data[2];
                        // For example "A,x,y,Hi;;there" gives platename "A", PlateType.Name,
                        // PointType.Right, and "Hi" and "there" on two lines, because ";;" becomes
                        // a line break.
                        string text = data[3].Replace(";;", "\n");
                        linedata_list.Add(new Line(platename, platetype, pointtype, text));
                    }
                }
            }

            /// <summary>データ取得処理完了フラグ</summary>
            public bool check;
            
            List<Line> linedata_list = new List<Line>();
            /// <summary>
            /// 先頭行コンテンツリスト
            /// </summary>
            public List<Line> LineData
            {
                get
                {
                    return linedata_list;
                }
            }

        }

        Dictionary<string, TextData.Data.Content> text = new Dictionary<string, TextData.Data.Content>();

        public Data(string d_data)
        {
            string[] lines = d_data.Split('\n');

            for (int i = 0; i < lines.Length; i++)
            {
                //空行とコメント行を無視する
                if (lines[i].Length == 0 || lines[i].Contains("//"))
                {
                    continue;
                }

                //キーとデータを区別
                string[] datum = lines[i].Split('=');
                // Lines with no '=' are ignored. The key is the part before the first '=', and
                // only the part between the first and second '=' is parsed, so text after a second
                // '=' is dropped.
                if (datum.Length >= 2)
                {
                    string key = datum[0];
                    Content content = new Content(datum[1]);
                    // With a duplicate key, the first occurrence wins and later ones are
                    // discarded.
                    if (!text.ContainsKey(key))
                    {
                        text.Add(key, content);
                    }
                }
            }
        }

        /// <summary>データ取得処理完了フラグ</summary>
        public bool check;

        /// <summary>
        /// テキストの内容
        /// </summary>
        public Dictionary<string, TextData.Data.Content> Text
        {
            get
            {
                return text;
            }
        }
    }
}
#endregion
