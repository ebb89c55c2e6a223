// Stand-in for GTA IV's vehicles, blips and checkpoints as ScriptHookDotNet shows them: plain records in the
// world. A vehicle is alive, driveable and on all wheels, and on screen while within the draw distance.
using System;
using System.Drawing;

namespace GTA
{
	public class Vehicle
	{
		const float DrawDistance = 100f;

		internal Vehicle(Model model, Vector3 position)
		{
			Model = model;
			Position = position;
		}

		public Model Model { get; private set; }
		public Vector3 Position { get; private set; }
		public bool SirenActive { get; set; }
		public bool FreezePosition { get; set; }
		/// <summary>
		/// This is fixed at true here, as are isDriveable and isOnAllWheels; in the game they
		/// report the vehicle's real state.
		/// </summary>
		public bool isAlive { get { return true; } }
		public bool isDriveable { get { return true; } }
		public bool isOnAllWheels { get { return true; } }

		public bool isOnScreen
		{
			get { return Position.DistanceTo(Game.LocalPlayer.Character.Position) <= DrawDistance; }
		}

		public bool Exists()
		{
			return World.Vehicles.Contains(this);
		}

		public void Delete()
		{
			if (World.Vehicles.Remove(this))
			{
				Console.WriteLine("vehicle {0} deleted at {1}", Model, Position);
			}
		}

		public void NoLongerNeeded()
		{
		}

		/// <summary>
		/// This only drops Z to 0 and does not move the vehicle, unlike the game, which places it
		/// on the nearest street.
		/// </summary>
		public void PlaceOnNextStreetProperly()
		{
			Position = Position.ToGround();
		}

		public void Repair()
		{
		}

		public Ped CreatePedOnSeat(VehicleSeat seat, Model model)
		{
			return new Ped(model, Position) { vehicle = this };
		}

		public override string ToString()
		{
			return string.Format("vehicle {0} at {1}{2}", Model, Position, SirenActive ? ", siren on" : "");
		}
	}

	public class Blip
	{
		Blip(Vector3 position)
		{
			Position = position;
		}

		public Vector3 Position { get; private set; }
		public BlipColor Color { get; set; }
		public BlipDisplay Display { get; set; }
		public BlipIcon Icon { get; set; }
		public bool ShowOnlyWhenNear { get; set; }
		public string Name { get; set; }

		public static Blip AddBlip(Vector3 position)
		{
			Blip blip = new Blip(position);
			World.Blips.Add(blip);
			Console.WriteLine("blip added at {0}", position);
			return blip;
		}

		public bool Exists()
		{
			return World.Blips.Contains(this);
		}

		public void Delete()
		{
			if (World.Blips.Remove(this))
			{
				Console.WriteLine("blip deleted at {0}", Position);
			}
		}

		public override string ToString()
		{
			return string.Format("blip {0} \"{1}\" at {2}", Color, Name, Position);
		}
	}

	public class Checkpoint
	{
		public Checkpoint(Vector3 position, Color color, float radius)
		{
			Position = position;
			Color = color;
		}

		public Vector3 Position { get; private set; }
		public Color Color { get; private set; }

		public void Disable()
		{
		}
	}
}
