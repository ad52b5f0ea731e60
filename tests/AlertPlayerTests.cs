/*
 * Runs the alertPlayer executable under mono after writing a sound path into the current user's
 * ceTwit settings, then checks its exit code and output: an empty path plays Owl.wav beside the
 * exe, and a path to no file ends with a FileNotFoundException.
 */
using System.Diagnostics;
using System.IO;
using Microsoft.Win32;
using Xunit;

namespace ceTwit2.Tests
{
	public class AlertPlayerTests
	{
		/// <summary>
		/// Writes soundpath before the process starts, then waits for it to exit so ExitCode and
		/// both redirected streams can be read.
		/// </summary>
		static Process Play(string soundpath)
		{
			using (var k = Registry.CurrentUser.CreateSubKey("ceTwit\\Settings"))
				k.SetValue("soundpath", soundpath);
			var exe = Path.Combine(App.Root, "002_alertPlayer/bin/Debug/net48/alertPlayer.exe");
			var p = new ProcessStartInfo("mono", exe) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
			p.EnvironmentVariables["MONO_IOMAP"] = "all";
			var run = Process.Start(p);
			run.WaitForExit();
			return run;
		}

		[Fact]
		public void Job20_PlaysTheStoredSoundOrOwlWavBesideTheExe()
		{
			var owl = Play("");
			Assert.Equal(0, owl.ExitCode);
			Assert.Contains("Owl.wav", owl.StandardOutput.ReadToEnd());
			var missing = Play("/nowhere/alert.wav");
			Assert.NotEqual(0, missing.ExitCode);
			Assert.Contains("FileNotFoundException", missing.StandardError.ReadToEnd());
			// Runs once more with an empty path so the stored soundpath is left empty rather than
			// pointing at the missing file.
			Play("");
		}
	}
}
