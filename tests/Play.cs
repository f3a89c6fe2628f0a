using System.Text;
using Player;

/// <summary>Types a script of Player commands, one a line, and returns all that they printed.</summary>
public static class Play
{
	public static string Script(this Host host, string commands)
	{
		StringBuilder output = new StringBuilder();
		foreach (string line in commands.Split('\n'))
		{
			if (line.Trim().Length > 0) output.Append(host.Run(line));
		}
		return output.ToString();
	}
}
