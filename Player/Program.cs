using System;
using System.Text;

namespace Player
{
	/// <summary>
	/// Starts at Title (or the scene named as the argument) and reads one command a line:
	/// `&lt;object&gt; &lt;method&gt; [args]` (a tap on a button or stage object a finger can reach, e.g.
	/// `Window OnPress true`, `Desk ButtonUp`; or typing, `&lt;input&gt; set_value &lt;text&gt;`), `wait &lt;seconds&gt;`,
	/// `tilt &lt;x&gt; &lt;y&gt; &lt;z&gt;`, `touch &lt;began|moved|ended&gt; &lt;x&gt; &lt;y&gt;`, `pause`, `load &lt;scene&gt;`.
	/// Empty lines and lines starting with # are skipped.
	/// </summary>
	public static class Program
	{
		public static void Main(string[] args)
		{
			Console.OutputEncoding = Encoding.UTF8;
			Console.InputEncoding = Encoding.UTF8;
			Host host = new Host();
			Console.Write(host.Start(args.Length > 0 ? args[0] : "Title"));
			string line;
			while ((line = Console.ReadLine()) != null)
			{
				if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#")) continue;
				Console.WriteLine("> " + line);
				Console.Write(host.Run(line));
			}
		}
	}
}
