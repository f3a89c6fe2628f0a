/*
 * Starts Stage13 to check the scene order and the 20-entry stage text table. It then loads two
 * temporary text files in name order, checking that comment lines are skipped, that "+" continues
 * a key, that ";;" becomes a line break and how plate and point columns map, plus the fallback for
 * an unknown stage. The finally block restores the shared table and the resource root.
 */
using System.IO;
using Player;
using UnityEngine;
using Xunit;

public class TextDataTests
{
	[Fact]
	public void J26_TextDataAndSceneOrder()
	{
		Host host = new Host();
		host.Start("Stage13");
		Assert.Equal(12, SceneManager.NowSceneID);
		Assert.Equal("Stage14", SceneManager.NextSceneName);
		Assert.Equal("Stage01", SceneManager.FirstSceneName);
		TextData text = GameDataExtension.Data.StageText;
		Assert.Equal(20, text.GetData.Count);

		// Two more files in name order: continuation, comment and line-break rules, then the fallback.
		string root = Path.Combine(Path.GetTempPath(), "j26");
		Directory.CreateDirectory(Path.Combine(root, "Text", "J26"));
		// The "//" line is skipped; "有" gives an Icon plate and "左" gives Left, while the "+" line
		// adds a second Name, Right line under the same key.
		File.WriteAllText(Path.Combine(root, "Text", "J26", "a.txt"), "// キー=,無,右,comment\nキー=チロ,有,左,一行目;;二行目\n+,無,右,二つ目\n");
		File.WriteAllText(Path.Combine(root, "Text", "J26", "b.txt"), "キー=,無,右,最後\n");
		string resources = EngineHost.ResourcesRoot;
		EngineHost.ResourcesRoot = root;
		try
		{
			GameDataExtension.LoadResourceStageText("Text/J26");
			var lines = text.GetText(20, "キー");
			Assert.Equal(2, lines.Count);
			Assert.Equal("チロ", lines[0].platename);
			Assert.Equal(TextPlate.PlateType.Icon, lines[0].platetype);
			Assert.Equal(TextPlate.PointType.Left, lines[0].pointtype);
			Assert.Equal("一行目\n二行目", lines[0].text);
			Assert.Equal(TextPlate.PlateType.Name, lines[1].platetype);
			Assert.Equal(TextPlate.PointType.Right, lines[1].pointtype);
			// Stage 99 has no entry, yet the key still resolves to "最後", the line from b.txt, the
			// file read last.
			Assert.Equal("最後", text.GetText(99, "キー")[0].text);
		}
		finally
		{
			// Drops the entries appended after the original 20 so the shared table stays as other
			// tests expect.
			text.GetData.RemoveRange(20, text.GetData.Count - 20);
			EngineHost.ResourcesRoot = resources;
		}
	}
}
