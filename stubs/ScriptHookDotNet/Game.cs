// Stand-in for GTA IV as ScriptHookDotNet shows it: a flat world (ground at Z 0) with no rendering and no AI,
// a game clock in milliseconds that only the host advances, and one player. What a script does to the world
// is printed, one line each, as it happens.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;

namespace GTA
{
	public static class Game
	{
		internal static readonly List<Timer> timers = new List<Timer>();
		static bool madDrivers;

		// The game's folder, the one the running program starts from; scripts\ lies below it.
		public static string InstallFolder
		{
			get { return AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar); }
		}

		public static Size Resolution
		{
			// A fixed size in this stub, where ScriptHookDotNet reports the game's actual screen
			// resolution.
			get { return new Size(1920, 1080); }
		}

		public static Player LocalPlayer { get; private set; } = new Player();

		internal static int Time { get; private set; }

		public static bool MadDrivers
		{
			get { return madDrivers; }
			set
			{
				madDrivers = value;
				Console.WriteLine("mad drivers set to {0}", value);
			}
		}

		public static void DisplayText(string text)
		{
			Console.WriteLine("display text \"{0}\"", text);
		}

		// The host's part: let game time pass, each started timer and script ticking as it falls due.
		public static void Advance(int ms)
		{
			int end = Time + ms;
			for (Timer next; (next = timers.Where(t => t.running && !t.busy && t.due <= end).OrderBy(t => t.due).FirstOrDefault()) != null; next.Fire())
			{
				Time = next.due;
			}
			Time = Math.Max(Time, end);
		}

		// The host's part: a fresh world, with no script running in it.
		public static void Restart()
		{
			timers.Clear();
			World.Peds.Clear();
			World.Vehicles.Clear();
			World.Blips.Clear();
			Time = 0;
			madDrivers = false;
			LocalPlayer = new Player();
		}
	}

	public class Player
	{
		int money;
		int wantedLevel;

		internal Player()
		{
			Respawn();
		}

		public Ped Character { get; private set; }

		// The host's part, and the game's: the player comes back with a new character, as after a death.
		public void Respawn()
		{
			Character = new Ped(new Model(0x6F0783F5), new Vector3());
		}

		public int Money
		{
			get { return money; }
			set
			{
				money = value;
				Console.WriteLine("money set to {0}", value);
			}
		}

		public int WantedLevel
		{
			get { return wantedLevel; }
			set
			{
				wantedLevel = value;
				Console.WriteLine("wanted level set to {0}", value);
			}
		}

		public override string ToString()
		{
			return string.Format("player at {0}, money {1}, wanted level {2}, {3}", Character.Position, money, wantedLevel, Character.isDead ? "dead" : "alive");
		}
	}

	public static class World
	{
		public static readonly List<Ped> Peds = new List<Ped>();
		public static readonly List<Vehicle> Vehicles = new List<Vehicle>();
		public static readonly List<Blip> Blips = new List<Blip>();

		public static Ped[] GetAllPeds()
		{
			return Peds.ToArray();
		}

		public static Vehicle CreateVehicle(Model model, Vector3 position)
		{
			Vehicle vehicle = new Vehicle(model, position);
			Vehicles.Add(vehicle);
			Console.WriteLine("vehicle {0} created at {1}", model, position);
			return vehicle;
		}

		public static void AddExplosion(Vector3 position, ExplosionType type, float radius)
		{
			Console.WriteLine("explosion {0} at {1}, radius {2}", type, position, radius);
		}
	}
}

namespace GTA.Native
{
	public static class Function
	{
		public static void Call(string name, params object[] arguments)
		{
			// Every other native is ignored in this stub; in the game each name runs its native.
			if (name == "PRINT_STRING_WITH_LITERAL_STRING_NOW")
			{
				Console.WriteLine("message \"{0}\" for {1} ms", arguments[1], arguments[2]);
			}
		}

		// The one player is number 0, and CONVERT_INT_TO_PLAYERINDEX keeps the number it is given.
		public static T Call<T>(string name, params object[] arguments)
		{
			return (T)Convert.ChangeType(name == "GET_PLAYER_ID" ? 0 : arguments[0], typeof(T));
		}
	}
}
