using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CreaturesAndCastles.Tests
{
	/// <summary>
	/// Runs the built program as a user does: an input script on standard input, and what it
	/// prints. Tests share /Application and /Documents, so they run one at a time.
	/// </summary>
	public static class Game
	{
		public const string SaveFile = "/Documents/SaveFile.bin";

		// The splash ignores the first frames; a touch then leaves it.
		public const string ToCharacterSelect = "wait 2\ntouch 480 272\nwait 2\n";
		public const string ToAdventureSelect = ToCharacterSelect + "touch 110 394\nwait 2\n";
		public const string ToMedievalSave = ToAdventureSelect + "touch 200 200\nwait 2\n";
		public const string ToDarkCastleSave = ToAdventureSelect + "touch 700 200\nwait 2\n";
		// The save screen's Continue block enters the saved level.
		public const string Continue = "touch 235 135\nwait 5\n";

		public static string Run(string script)
		{
			ProcessStartInfo start = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "CreaturesAndCastles.dll") + "\"");
			start.RedirectStandardInput = true;
			start.RedirectStandardOutput = true;
			start.RedirectStandardError = true;
			start.UseShellExecute = false;
			using (Process process = Process.Start(start))
			{
				System.Threading.Tasks.Task<string> errors = process.StandardError.ReadToEndAsync();
				process.StandardInput.Write(script);
				process.StandardInput.Close();
				string output = process.StandardOutput.ReadToEnd();
				Assert.True(process.WaitForExit(120000), "the program did not end");
				Assert.True(process.ExitCode == 0, output + errors.Result);
				return output;
			}
		}

		/// <summary>Each block that a `screen` command printed, in order.</summary>
		public static List<string> Screens(string output)
		{
			return output.Split(new[] { "screen:\n" }, StringSplitOptions.None).Skip(1)
				.Select(s => s.Substring(0, s.IndexOf("end screen"))).ToList();
		}

		/// <summary>The line of the widget or sprite with this name in a screen.</summary>
		public static string Line(string screen, string name)
		{
			return screen.Split('\n').FirstOrDefault(l => l.Contains(" name=" + name + " ")) ?? "";
		}

		/// <summary>
		/// Where the first sprite drawn with this texture (a file under Content/Textures) stands in a
		/// screen: x and y in screen pixels, y growing upwards.
		/// </summary>
		public static float[] SpriteAt(string screen, string texture)
		{
			string line = screen.Split('\n').First(l => l.StartsWith("sprite:") && l.EndsWith("texture=/Application/Content/Textures/" + texture));
			string[] at = line.Split('(', ',', ')');
			return new[] { float.Parse(at[1], CultureInfo.InvariantCulture), float.Parse(at[2], CultureInfo.InvariantCulture) };
		}

		public static void StartWithoutSave()
		{
			Directory.CreateDirectory("/Documents");
			File.Delete(SaveFile);
		}

		/// <summary>A save whose adventure stands at this level, as if each level before it was won with 100 gold.</summary>
		public static void StartAtLevel(bool medieval, int level)
		{
			StartWithoutSave();
			CreaturesAndCastlesGameSettings.LoadSave();
			Global.Medieval = medieval;
			for (int i = 1; i < level; i++)
			{
				CreaturesAndCastlesGameSettings.Instance.CompleteLevel(100, 5);
			}
		}
	}
}
