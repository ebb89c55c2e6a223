// Stand-in for ScriptHookDotNet's script host (GTA IV is not to be had here): it runs a script's Tick and its
// timers on the game's clock, reads its INI settings, and lets the host raise KeyDown and PerFrameDrawing.
// Nothing is rendered: Graphics prints each sprite and text that is drawn.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

namespace GTA
{
	public class Script
	{
		readonly Timer ticker = new Timer(0, true);

		public Script()
		{
			// ChaosModIV.net.dll reads scripts\ChaosModIV.ini
			Settings = new SettingsFile(Path.Combine(Path.Combine(Game.InstallFolder, "scripts"), Path.GetFileNameWithoutExtension(GetType().Assembly.GetName().Name) + ".ini"));
			ticker.Tick += (sender, e) => Tick?.Invoke(this, e);
		}

		public event EventHandler Tick;
		public event EventHandler<KeyEventArgs> KeyDown;
		public event EventHandler<GraphicsEventArgs> PerFrameDrawing;

		public SettingsFile Settings { get; private set; }

		public int Interval
		{
			get { return ticker.Interval; }
			set { ticker.Interval = value; }
		}

		public void Wait(int ms)
		{
			Game.Advance(ms);
		}

		// The host's part: a key pressed, and a frame drawn.
		public void PressKey(Keys key, bool control)
		{
			KeyDown?.Invoke(this, new KeyEventArgs(key, control));
		}

		public void DrawFrame()
		{
			PerFrameDrawing?.Invoke(this, new GraphicsEventArgs());
		}
	}

	public class Timer
	{
		internal int due;
		internal bool running;
		internal bool busy;

		public Timer(int interval, bool startNow)
		{
			Interval = interval;
			Game.timers.Add(this);
			if (startNow)
			{
				Start();
			}
		}

		public event EventHandler Tick;

		public int Interval { get; set; }

		public void Start()
		{
			running = true;
			due = Game.Time + Math.Max(1, Interval);
		}

		public void Stop()
		{
			running = false;
		}

		// The next Tick falls due an interval after this one ends: a Wait in it lets game time pass.
		internal void Fire()
		{
			busy = true;
			Tick?.Invoke(this, EventArgs.Empty);
			busy = false;
			due = Game.Time + Math.Max(1, Interval);
		}
	}

	public class SettingsFile
	{
		readonly Dictionary<string, string> values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

		internal SettingsFile(string file)
		{
			string category = "";
			foreach (string line in File.Exists(file) ? File.ReadAllLines(file) : new string[0])
			{
				string text = line.Trim();
				int equals = text.IndexOf('=');
				if (text.StartsWith("["))
				{
					category = text.Trim('[', ']');
				}
				else if (equals > 0)
				{
					values[category + "." + text.Substring(0, equals).Trim()] = text.Substring(equals + 1).Trim();
				}
			}
		}

		public int GetValueInteger(string name, string category, int defaultValue)
		{
			return Get(name, category, defaultValue);
		}

		public float GetValueFloat(string name, string category, float defaultValue)
		{
			return Get(name, category, defaultValue);
		}

		public bool GetValueBool(string name, string category, bool defaultValue)
		{
			return Get(name, category, defaultValue);
		}

		T Get<T>(string name, string category, T defaultValue)
		{
			string value;
			return values.TryGetValue(category + "." + name, out value) ? (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture) : defaultValue;
		}
	}

	public class KeyEventArgs : EventArgs
	{
		public KeyEventArgs(Keys key, bool control)
		{
			Key = key;
			Control = control;
		}

		public Keys Key { get; private set; }
		public bool Control { get; private set; }
	}

	public class GraphicsEventArgs : EventArgs
	{
		public Graphics Graphics { get; } = new Graphics();
	}

	public class Graphics
	{
		public void DrawSprite(Texture texture, float x, float y, float width, float height, float rotation)
		{
			Console.WriteLine("draw sprite of {0} bytes at {1}, {2}", texture.size, x, y);
		}

		public void DrawText(string text, RectangleF rectangle, TextAlignment alignment, Color color, Font font)
		{
			Console.WriteLine("draw text \"{0}\" at {1}, {2}", text, rectangle.X, rectangle.Y);
		}
	}

	public class Texture
	{
		internal readonly int size;

		public Texture(byte[] data)
		{
			size = data.Length;
		}
	}

	public class Font
	{
		public Font(string name, float height, FontScaling scaling, bool bold, bool italic)
		{
		}
	}

	public enum FontScaling { Normal }
	public enum TextAlignment { Left, Center }
}
