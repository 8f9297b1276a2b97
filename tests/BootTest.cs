/*
 * Starts the built example program as its own process, with its home and working folder set to
 * this test's temporary folder. It then checks that the program exits with 0 after printing the
 * logos level and its plugin, localization and sound managers.
 */
using System.Diagnostics;
using System.IO;
using UnityEngine;
using Xunit;

public class BootTest : GameTest
{
	static string Example()
	{
		// From bin/<config>/<target> of this test build, four levels up reach the folder that
		// holds the example project, whose build is looked up under the same config and target
		// names.
		string dir = System.AppContext.BaseDirectory.TrimEnd('/');
		string config = Path.GetFileName(Path.GetDirectoryName(dir));
		return Path.GetFullPath(Path.Combine(dir, "..", "..", "..", "..", "example", "bin", config, Path.GetFileName(dir), "Example"));
	}

	[Fact]
	public void TheExampleBootsIntoLogosKeepingTheManagers()
	{
		var start = new ProcessStartInfo(Example()) { RedirectStandardOutput = true, WorkingDirectory = folder };
		start.Environment["HOME"] = folder;
		Directory.CreateDirectory(folder);
		using var process = Process.Start(start);
		string output = process.StandardOutput.ReadToEnd();
		process.WaitForExit();

		Assert.Equal(0, process.ExitCode);
		Assert.Contains("Level: LogosPC", output);
		Assert.Contains("Object: PluginManager", output);
		Assert.Contains(output.Split('\n'), l => l.StartsWith("Object: Localization manager"));
		Assert.Contains(output.Split('\n'), l => l.StartsWith("Object: Sound manager"));
	}
}
