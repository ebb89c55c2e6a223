// The start: does the host's part, as GTA IV and ScriptHookDotNet would, for ChaosModIV. Its output folder is
// the game folder; it creates the script and drives it from typed commands, one a line (see the README).
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using GTA;

static class Program
{
	static void Main()
	{
		ChaosModIV.Main script = new ChaosModIV.Main();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			// Splitting on spaces and dropping empty entries turns "key  F5" into ["key", "F5"]; a
			// blank line gives an empty array, whose FirstOrDefault is null, so case null ignores
			// it.
			string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			try
			{
				switch (words.FirstOrDefault())
				{
					case "key":
						// The word is lowercased so the "ctrl+" prefix is found in any case:
						// "Ctrl+F5" becomes "ctrl+f5", then Enum.Parse ignores case on "f5" to
						// give Keys.F5, and control is true.
						string key = words[1].ToLowerInvariant();
						script.PressKey((Keys)Enum.Parse(typeof(Keys), key.Replace("ctrl+", ""), true), key.StartsWith("ctrl+"));
						break;
					case "wait":
						Game.Advance(int.Parse(words[1]));
						break;
					case "player":
						Game.LocalPlayer.Character.Position = Position(words);
						break;
					case "wanted":
						Game.LocalPlayer.WantedLevel = int.Parse(words[1]);
						break;
					case "ped":
						// The optional fifth word is read as a hexadecimal model hash, with or
						// without a 0x prefix; without it, the fixed default hash is used.
						new Ped(new Model(Convert.ToUInt32(words.Length > 4 ? words[4] : "0x0A1B2C3D", 16)), Position(words));
						break;
					case "kill":
						// This takes up to the given number of living peds, in World.GetAllPeds
						// order, skipping the player's character through the Ped-to-Player !=
						// operator.
						foreach (Ped ped in World.GetAllPeds().Where(p => p.isAliveAndWell && p != Game.LocalPlayer).Take(int.Parse(words[1])))
						{
							ped.Die(Game.LocalPlayer);
						}
						break;
					case "die":
						Game.LocalPlayer.Character.Die();
						break;
					case "screen":
						script.DrawFrame();
						break;
					case "world":
						Console.WriteLine(Game.LocalPlayer);
						World.Peds.ForEach(Console.WriteLine);
						World.Vehicles.ForEach(Console.WriteLine);
						World.Blips.ForEach(Console.WriteLine);
						break;
					case null:
						break;
					default:
						Console.WriteLine("unknown command: " + line);
						break;
				}
			}
			catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException || e is OverflowException)
			{
				// Bad numbers, a missing word and unknown key names all end up here; any other
				// exception leaves Main.
				Console.WriteLine("bad command: " + line);
			}
		}
	}

	static Vector3 Position(string[] words)
	{
		// The invariant culture means "1.5" parses with a dot whatever the system locale is; words
		// 1 to 3 are X, Y and Z.
		return new Vector3(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture), float.Parse(words[3], CultureInfo.InvariantCulture));
	}
}
