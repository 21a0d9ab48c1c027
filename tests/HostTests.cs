/*
 * Runs Example.dll as its own dotnet process in a new temporary folder. It writes a script of
 * commands to its standard input, closes it, then checks what the two show commands printed.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

public class HostTests
{
	[Fact]
	public void TheExampleHostStartsTheGameAndPlaysTheScript()
	{
		string folder = Directory.CreateTempSubdirectory().FullName;
		var start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Example.dll"))
		{
			WorkingDirectory = folder,
			RedirectStandardInput = true,
			RedirectStandardOutput = true,
		};
		using Process host = Process.Start(start);
		host.StandardInput.Write("frames 2\nshow\nhonk\nclick missionButtons[0]\nclick settingTabButton\nframes 1\n" +
			"click homeScreenSettingTutorialButtonOn\nclick homeScreenStartButton\ntouch 240 60\ntilt 0.3\nframes 25\nshow\nquit\n");
		host.StandardInput.Close();
		string output = host.StandardOutput.ReadToEnd();
		Assert.True(host.WaitForExit(60000));

		// Each show prints one "addresses:" label, so two shows split the output into three
		// pieces. Replies to the commands between them, such as the unknown honk, land in
		// shows[1].
		string[] shows = output.Split("addresses:");
		Assert.Equal(3, shows.Length);
		Assert.Contains("text 27: Cars", shows[0]);
		Assert.Contains("panels: carTab", shows[0]);
		Assert.Contains("buttons: homeScreenStartButton", shows[0]);
		Assert.Contains("unknown command: honk", shows[1]);
		Assert.Contains("no button missionButtons[0] on screen", shows[1]);
		Assert.Contains("text 28: SCORE:", shows[1]);
		Assert.Contains("sounds: police accelaration", shows[1]);
		Assert.DoesNotContain("vertices in the last frame: 0", output);
		// The preferences file is written to the working folder, here the temporary one.
		Assert.True(File.Exists(Path.Combine(folder, "PlayerPrefs.txt")));
	}
}
