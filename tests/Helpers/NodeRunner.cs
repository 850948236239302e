using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;

namespace Tests.Helpers
{
	/// <summary>
	/// Runs a rendered page with one of the jsdom scripts of tests/js in node and returns the lines it prints.
	/// </summary>
	public static class NodeRunner
	{
		/// <summary>Saves <paramref name="markup"/> to a file and runs tests/js/<paramref name="script"/> on it for the control <paramref name="id"/> with <paramref name="args"/>.</summary>
		public static string[] Run(string script, string markup, string id, params string[] args)
		{
			string file = Path.GetTempFileName();
			try
			{
				File.WriteAllText(file, markup);
				var start = new ProcessStartInfo("node", "\"" + ScriptPath(script) + "\" \"" + file + "\" " + id + " " + string.Join(" ", args))
				{
					UseShellExecute = false,
					RedirectStandardOutput = true,
				};
				using (Process node = Process.Start(start))
				{
					string output = node.StandardOutput.ReadToEnd();
					node.WaitForExit();
					return output.TrimEnd('\n').Split('\n');
				}
			}
			finally
			{
				File.Delete(file);
			}
		}

		static string ScriptPath(string script, [CallerFilePath] string source = "")
		{
			return Path.Combine(Path.GetDirectoryName(source), "..", "js", script);
		}
	}
}
