// Stand-in for the handheld console's SDK (Sce.PlayStation.*): not the SDK's code. The device's folders (/Application, /Documents) and small shared helpers.
using System;
using System.Globalization;
using System.IO;
using System.Runtime.CompilerServices;

namespace Sce.PlayStation.Core
{
	/// <summary>The device's files: a missing one throws, as on the device.</summary>
	internal static class Device
	{
		internal const string ApplicationFolder = "/Application";
		internal const string DocumentsFolder = "/Documents";

		/// <summary>
		/// Runs once, before any type of the stand-in is used (the game opens /Application files
		/// before it initializes the Director): /Application becomes a link to the folder the
		/// program runs from, and /Documents is created.
		/// </summary>
#pragma warning disable CA2255 // deliberate: the folders must exist before the game's first file access
		[ModuleInitializer]
		internal static void PrepareFolders()
		{
			string target = AppContext.BaseDirectory.TrimEnd('/');
			try
			{
				LinkApplicationFolder(target);
			}
			catch (Exception e)
			{
				Console.Error.WriteLine("device: cannot link " + ApplicationFolder + " to " + target + ": " + e.Message);
			}
			try
			{
				Directory.CreateDirectory(DocumentsFolder);
			}
			catch (Exception e)
			{
				Console.Error.WriteLine("device: cannot create " + DocumentsFolder + ": " + e.Message);
			}
		}
#pragma warning restore CA2255

		private static void LinkApplicationFolder(string target)
		{
			for (int attempt = 0; attempt < 3; attempt++)
			{
				FileInfo existing = new FileInfo(ApplicationFolder);
				if (existing.LinkTarget != null)
				{
					if (existing.LinkTarget.TrimEnd('/') == target)
					{
						return;
					}
					File.Delete(ApplicationFolder);
				}
				else if (Directory.Exists(ApplicationFolder) || File.Exists(ApplicationFolder))
				{
					// A real folder (or file) is left alone.
					return;
				}
				try
				{
					Directory.CreateSymbolicLink(ApplicationFolder, target);
					return;
				}
				catch (IOException)
				{
					// Another process made it meanwhile: look again.
				}
			}
		}

		internal static void RequireFile(string path)
		{
			if (!File.Exists(path)) throw new FileNotFoundException("file not found", path);
		}

		/// <summary>A number as the stand-in prints it: invariant culture, at most two decimals.</summary>
		internal static string Number(float value)
		{
			string text = value.ToString("0.##", CultureInfo.InvariantCulture);
			return text == "-0" ? "0" : text;
		}
	}
}
