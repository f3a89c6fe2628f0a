/*
 * Keeps flags and strings in two static dictionaries keyed by name. Getters fall back to the
 * caller's default for a missing key, setters overwrite, and AllDelete empties both.
 */
using System.Collections.Generic;

/// <summary>
/// シーン中だけ保持するフラグと文字列 (メモリ上のみ)。
/// BaseGameManager.OnDestroy の AllDelete で消えるので、次のシーンには持ち越さない。
/// 保存が必要なものは PlayerPrefs を使う。
/// </summary>
public static class Session
{
	private static Dictionary<string, bool> booleans = new Dictionary<string, bool>();
	private static Dictionary<string, string> strings = new Dictionary<string, string>();

	public static bool GetBoolean( string key, bool defaultValue = false )
	{
		bool value;
		// A stored false is returned as false. The default (false unless given) applies only to
		// keys never set since the last AllDelete.
		return booleans.TryGetValue( key, out value ) ? value : defaultValue;
	}

	public static void SetBoolean( string key, bool value )
	{
		// Indexer assignment adds or replaces, so a repeated key keeps its latest value.
		booleans[key] = value;
	}

	public static string GetString( string key, string defaultValue )
	{
		string value;
		return strings.TryGetValue( key, out value ) ? value : defaultValue;
	}

	public static void SetString( string key, string value )
	{
		strings[key] = value;
	}

	/// <summary>
	/// 全てのフラグと文字列を消す
	/// </summary>
	public static void AllDelete()
	{
		booleans.Clear();
		strings.Clear();
	}
}
