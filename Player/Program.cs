using System;
using System.Text;

namespace Player
{
	/// <summary>
	/// Starts at Title (or the scene named as the argument) and reads one command a line:
	/// `&lt;object&gt; &lt;method&gt; [args]`, `wait &lt;seconds&gt;`, `tilt &lt;x&gt; &lt;y&gt; &lt;z&gt;`, `load &lt;scene&gt;`.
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
