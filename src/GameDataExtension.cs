/*
 * Loads the GameSetting asset from Resources, fetches an XML parameter document over the network,
 * and feeds text assets into the setting's TextData lists. LoadXML and LoadSetting share the
 * IsLoad flag, so once either sets it, later calls of both return at once. The private helpers
 * read the first node matching an XPath in the loaded document, strip whitespace from its text and
 * parse it, giving zero for values that do not parse.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using UnityEngine;

/// <summary>
/// ゲームデータ拡張
/// </summary>
public class GameDataExtension
{
    /// <summary>ゲームデータ</summary>
    public static GameSetting Data { get; private set; }
    /// <summary>ロード完了フラグ</summary>
    public static bool IsLoad { get; private set; }

    /// <summary>パラメータ</summary>
    static XmlDocument param = new XmlDocument();
    static string path = "http://game-params.example/fighter/params.php";

    public static void LoadXML()
    {
        if (IsLoad)
        {
            return;
        }

        Data = Resources.Load<GameSetting>("Settings/GameSetting");
        Debug.Log((Data != null) ? "GameSetting------->読み込み成功" : "GameSetting------->読み込み失敗");

        Debug.Log("param-------->" + param);

        try
        {
            // Set only once the parameters have come, so a failed load is tried again.
            XmlReaderSettings settings = new XmlReaderSettings();
            // With DTD processing refused, a document carrying one makes the reader throw, and the
            // catch below logs it.
            settings.ProhibitDtd = true;
            using (XmlReader reader = XmlReader.Create(path, settings))
            {
                param.Load(reader);
            }
            IsLoad = true;
            SetGameData();

            StringBuilder strb = new StringBuilder();
            strb.Append(Path.GetFileName(path));
            strb.Append("------->読み込み成功");
            Debug.Log(strb.ToString());
        }
        catch (Exception e)
        {
            StringBuilder strb = new StringBuilder();
            strb.AppendLine(e.Message);
            strb.Append(Path.GetFileName(path));
            strb.Append("------->読み込み失敗");
            Debug.LogError(strb.ToString());
        }
    }

    public static void LoadSetting()
    {
        if (IsLoad)
        {
            return;
        }

        if (Data == null)
        {
            // Loads from the Resources root, not the Settings folder LoadXML uses. IsLoad is set
            // even when the result is null, so later calls do not retry.
            Data = Resources.Load<GameSetting>("GameSetting");
            Debug.Log((Data != null) ? "GameSetting------->読み込み成功" : "GameSetting------->読み込み失敗");
            IsLoad = true;
        }
    }

    public static void LoadResourceStageText(string path)
    {
        LoadSetting();
        TextAsset[] asset = Resources.LoadAll<TextAsset>(path);
        for (int i = 0; i < asset.Length; i++)
        {
            // Joins continuation lines: a line break directly followed by '+' is removed, so the
            // line "k=a,b,c,d" followed by "+e,f,g,h" becomes "k=a,b,c,d+e,f,g,h", one key whose
            // Content holds two Lines.
            string str = asset[i].text.Replace("\n+", "+");
            // Each asset becomes one Data entry appended in load order, and that position is the
            // index GetText looks up.
            Data.StageText.WriteData(str);
        }
    }

    public static void LoadResourceCommonText(string path)
    {
        LoadSetting();
        TextAsset[] asset = Resources.LoadAll<TextAsset>(path);
        for (int i = 0; i < asset.Length; i++)
        {
            string str = asset[i].text.Replace("\n+", "+");
            // Same continuation-line joining as the stage loader; each asset is appended to
            // CommonText.
            Data.CommonText.WriteData(str);
        }
    }

    #region ゲームパラメータの設定
    static void SetGameData()
    {

    }

    static void SetTapData()
    {

    }
    #endregion

    #region 取得メソッド
    /// <summary>
    /// Concatenates the parts with no separator, so TagCreate("//root", "/speed") gives
    /// "//root/speed".
    /// </summary>
    static string TagCreate(params string[] tags)
    {
        StringBuilder strb = new StringBuilder();
        for (int i = 0; i < tags.Length; i++)
        {
            strb.Append(tags[i]);
        }

        return strb.ToString();
    }

    static decimal DecimalParse(string tag)
    {
        // Reads only the first node matching the XPath; when its text does not parse, TryParse
        // leaves 0.
        string param_str = Replace(param.SelectNodes(tag)[0].InnerText);
        decimal ret = new decimal(0);
        decimal.TryParse(param_str, out ret);
        return ret;
    }

    static float SingleParse(string tag)
    {
        string param_str = Replace(param.SelectNodes(tag)[0].InnerText);
        float ret = 0f;
        float.TryParse(param_str, out ret);
        return ret;
    }

    static int IntParse(string tag)
    {
        string param_str = Replace(param.SelectNodes(tag)[0].InnerText);
        int ret = 0;
        int.TryParse(param_str, out ret);
        return ret;
    }

    static string StringParse(string tag)
    {
        return Replace(param.SelectNodes(tag)[0].InnerText);
    }

    static decimal[] DecimalParses(string tag)
    {
        // Splits the stripped text on commas; each item that fails to parse stays 0 in the result.
        string[] param_str = Replace(param.SelectNodes(tag)[0].InnerText).Split(',');
        decimal[] ret = new decimal[param_str.Length];
        for (int i = 0; i < param_str.Length; i++)
        {
            decimal.TryParse(param_str[i], out ret[i]);
        }

        return ret;
    }

    static float[] SingleParses(string tag)
    {
        string[] param_str = Replace(param.SelectNodes(tag)[0].InnerText).Split(',');
        float[] ret = new float[param_str.Length];
        for (int i = 0; i < param_str.Length; i++)
        {
            float.TryParse(param_str[i], out ret[i]);
        }

        return ret;
    }

    static int[] IntParses(string tag)
    {
        // Example: " 1, 2 ,x" is stripped to "1,2,x", so the result is [1, 2, 0].
        string[] param_str = Replace(param.SelectNodes(tag)[0].InnerText).Split(',');
        int[] ret = new int[param_str.Length];
        for (int i = 0; i < param_str.Length; i++)
        {
            int.TryParse(param_str[i], out ret[i]);
        }

        return ret;
    }

    static string[] StringParses(string tag)
    {
        return Replace(param.SelectNodes(tag)[0].InnerText).Split(',');
    }

    static string Replace(string text)
    {
        // Removes line feeds, ASCII spaces, ideographic spaces (U+3000) and tabs everywhere in the
        // text, not only at the ends, so "1 000" parses as 1000.
        return text.Replace("\n", string.Empty).Replace(" ", string.Empty).Replace("\u3000", string.Empty).Replace("\t", string.Empty);
    }
    #endregion
}
