// Stand-in for ScriptHookDotNet's plain types: Vector3, Model, and the enum values that ChaosModIV uses.
using System;
using System.Globalization;

namespace GTA
{
	public struct Vector3
	{
		static readonly Random random = new Random();
		public float X;
		public float Y;
		public float Z;

		public Vector3(float x, float y, float z)
		{
			X = x;
			Y = y;
			Z = z;
		}

		public float DistanceTo(Vector3 other)
		{
			return (float)Math.Sqrt((X - other.X) * (X - other.X) + (Y - other.Y) * (Y - other.Y) + (Z - other.Z) * (Z - other.Z));
		}

		// A random point within distance of this one, in X and Y.
		public Vector3 Around(float distance)
		{
			Vector3 direction = RandomXY();
			float length = distance * (float)random.NextDouble();
			return new Vector3(X + direction.X * length, Y + direction.Y * length, Z);
		}

		/// <summary>
		/// This only sets Z to 0, whereas ScriptHookDotNet sets Z to the ground height the game
		/// finds at X, Y.
		/// </summary>
		public Vector3 ToGround()
		{
			return new Vector3(X, Y, 0f);
		}

		public static Vector3 RandomXY()
		{
			double angle = random.NextDouble() * 2 * Math.PI;
			return new Vector3((float)Math.Cos(angle), (float)Math.Sin(angle), 0f);
		}

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", X, Y, Z);
		}
	}

	public struct Model
	{
		internal readonly uint hash;

		public Model(int hash)
		{
			this.hash = (uint)hash;
		}

		public Model(uint hash)
		{
			this.hash = hash;
		}

		public override string ToString()
		{
			return "0x" + hash.ToString("X8");
		}
	}

	public enum Weapon
	{
		Handgun_DesertEagle = 1, Handgun_Glock, Heavy_RocketLauncher, Heavy_FlameThrower, Rifle_AK47, Rifle_M4, Shotgun_Baretta, Shotgun_Basic,
		SMG_MP5, SMG_Uzi, SniperRifle_Basic, SniperRifle_M40A1, Thrown_Grenade, Thrown_Molotov, Melee_BaseballBat, Melee_Knife
	}

	public enum ExplosionType { Default, Molotov, Rocket }
	public enum VehicleSeat { Driver, RightFront, LeftRear, RightRear }
	public enum RelationshipGroup { Cop = 1 }
	public enum PedType { Civilian, Cop }
	public enum ShootMode { Continuous }
	public enum BlipColor { Red, Blue, White }
	public enum BlipDisplay { MarkerOnly }
	public enum BlipIcon { Building_MpMansion }
}
