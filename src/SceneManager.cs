/*
 * Tracks where the current scene sits in the scene list from GameSetting, and names the first and
 * next scenes. The static constructor, run on first use of any static member, creates a persistent
 * GameObject carrying this component and takes the list from GameDataExtension.Data. NowSceneID
 * reflects the loaded level only as of the last Init call.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// シーン管理
/// </summary>
public class SceneManager : MonoBehaviour
{
    /// <summary>最大シーン数</summary>
    public static int MaxSceneCount { get; private set; }
    /// <summary>現在のシーン</summary>
    public static int NowSceneID { get; private set; }
    /// <summary>最初のシーン</summary>
    public static string FirstSceneName
    {
        get
        {
            return _FirstSceneName();
        }
    }
    /// <summary>現在のシーン名</summary>
    public static string NowSceneName { get; private set; }
    /// <summary>次のシーン</summary>
    public static string NextSceneName
    {
        get
        {
            return _NextSceneName();
        }
    }

    /// <summary>保存しているシーンデータ</summary>
    static List<string> data;
    private static readonly MonoBehaviour mMonoBehaviour;

    static SceneManager()
    {
        GameObject gameObject = new GameObject("SceneManager");
        mMonoBehaviour = gameObject.AddComponent<SceneManager>();
        DontDestroyOnLoad(gameObject);

        GameDataExtension.LoadSetting();
        data = GameDataExtension.Data.SceneList;
    }

    public static void Init()
    {
        NowSceneName = Application.loadedLevelName;
        // Stays -1 when the loaded level's name is not in the list.
        NowSceneID = -1;

        MaxSceneCount = data.Count;
        for (int i = 0; i < data.Count; i++)
        {
            if (data[i] == NowSceneName)
            {
                NowSceneID = i;
                break;
            }
        }
    }

    static string _FirstSceneName()
    {
        string str = "Title";
        if (data.Count > 0)
        {
            str = data[0];
        }
        return str;
    }

    static string _NextSceneName()
    {
        string str = "None";
        int next = NowSceneID + 1;

        // With the list [A, B, C]: in B the ID is 1 and the result is C; in C, or when the ID is
        // -1, the result is "None".
        if (data.Count > 0 && NowSceneID >= 0 && next < data.Count)
        {
            str = data[next];
        }
        return str;
    }
}
