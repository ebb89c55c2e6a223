// Stand-in for Bass.Net (Un4seen.Bass), the BASS audio library: NuGet serves no Bass.Net and there is no
// sound device here. A stream opens from a file that exists, and playing it prints the file's name and volume.
using System;
using System.Collections.Generic;
using System.IO;

namespace Un4seen.Bass
{
	public enum BASSInit { BASS_DEVICE_DEFAULT = 0 }
	public enum BASSFlag { BASS_STREAM_PRESCAN = 0x20000 }
	public enum BASSAttribute { BASS_ATTRIB_VOL = 2 }

	public static class Bass
	{
		// A stream's handle is its place in these lists, plus one: 0 is no stream.
		static readonly List<string> files = new List<string>();
		static readonly List<float> volumes = new List<float>();

		public static bool BASS_Init(int device, int freq, BASSInit flags, IntPtr win)
		{
			return true;
		}

		public static int BASS_StreamCreateFile(string file, long offset, long length, BASSFlag flags)
		{
			if (!File.Exists(file))
			{
				return 0;
			}
			files.Add(file);
			volumes.Add(1f);
			return files.Count;
		}

		public static bool BASS_ChannelSetAttribute(int handle, BASSAttribute attrib, float value)
		{
			if (handle < 1 || handle > files.Count)
			{
				return false;
			}
			volumes[handle - 1] = value;
			return true;
		}

		public static bool BASS_ChannelPlay(int handle, bool restart)
		{
			if (handle < 1 || handle > files.Count)
			{
				return false;
			}
			string file = files[handle - 1];
			Console.WriteLine("sound {0} played at volume {1}", file.Substring(file.LastIndexOfAny(new[] { '/', '\\' }) + 1), volumes[handle - 1]);
			return true;
		}
	}
}
