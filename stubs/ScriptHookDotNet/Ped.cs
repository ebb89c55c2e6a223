// Stand-in for GTA IV's peds as ScriptHookDotNet shows them: plain records in the world, with no AI;
// a task or a killing spree is only noted. The host adds peds and lets them die.
using System;
using System.Collections.Generic;

namespace GTA
{
	public class Ped
	{
		static readonly uint[] copModels = { 0xC46CBC16, 0xF5148AB2, 0xA576D885, 0xC41C88BE };
		Player damagedBy;
		string spree;
		internal Vehicle vehicle;

		// The host's part, and the game's: a ped comes into the world.
		public Ped(Model model, Vector3 position)
		{
			Model = model;
			Position = position;
			World.Peds.Add(this);
			Console.WriteLine("ped {0} created at {1}", model, position);
		}

		public Model Model { get; private set; }
		public Vector3 Position { get; set; }
		public WeaponCollection Weapons { get; } = new WeaponCollection();
		public PedTasks Task { get; } = new PedTasks();
		public bool isDead { get; private set; }
		public bool isRequiredForMission { get; set; }
		public int Accuracy { get; set; }
		public int Armor { get; set; }
		public bool AlwaysDiesOnLowHealth { get; set; }
		public bool CowerInsteadOfFleeing { get; set; }
		public bool WillDoDrivebys { get; set; }
		public bool WillUseCarsInCombat { get; set; }
		public bool CanSwitchWeapons { get; set; }
		public bool BlockWeaponSwitching { get; set; }
		public RelationshipGroup RelationshipGroup { get; set; }

		public PedType PedType
		{
			// Here PedType depends only on whether the model hash is listed in copModels, whereas
			// ScriptHookDotNet asks the game for the ped's type.
			get { return Array.IndexOf(copModels, Model.hash) >= 0 ? PedType.Cop : PedType.Civilian; }
		}

		public bool isAliveAndWell
		{
			get { return Exists() && !isDead; }
		}

		public bool Exists()
		{
			return World.Peds.Contains(this);
		}

		public bool HasBeenDamagedBy(Player player)
		{
			return damagedBy != null && damagedBy == player;
		}

		public bool isInVehicle()
		{
			return vehicle != null && vehicle.Exists();
		}

		/// <summary>
		/// This is empty here, so the flags are ignored; ScriptHookDotNet passes them on to the
		/// game's pathfinding.
		/// </summary>
		public void SetPathfinding(bool allowClimbing, bool allowLadders, bool allowDropping)
		{
		}

		public void StartKillingSpree(bool alsoAttackPlayer)
		{
			spree = alsoAttackPlayer ? "on a killing spree, the player too" : "on a killing spree";
		}

		/// <summary>
		/// This is empty here, so the ped stays in World.Peds; in the game it lets the engine clean
		/// the ped up.
		/// </summary>
		public void NoLongerNeeded()
		{
		}

		public void Delete()
		{
			if (World.Peds.Remove(this))
			{
				Console.WriteLine("ped {0} deleted at {1}", Model, Position);
			}
		}

		// The host's part: the ped dies, damaged by the killer where one is given.
		public void Die(Player killer = null)
		{
			isDead = true;
			damagedBy = killer;
		}

		// Is this ped the player's character?
		public static bool operator ==(Ped ped, Player player)
		{
			return player != null && ReferenceEquals(ped, player.Character);
		}

		public static bool operator !=(Ped ped, Player player)
		{
			return !(ped == player);
		}

		public override string ToString()
		{
			return string.Format("ped {0} at {1}, {2}, {3}, {4}{5}", Model, Position, isDead ? "dead" : "alive", Weapons, spree ?? Task.ToString(), isRequiredForMission ? ", required for the mission" : "");
		}
	}

	public class WeaponCollection
	{
		readonly Dictionary<Weapon, WeaponInfo> weapons = new Dictionary<Weapon, WeaponInfo>();
		Weapon current;

		public WeaponInfo Current
		{
			get { return FromType(current); }
		}

		public WeaponInfo FromType(Weapon weapon)
		{
			WeaponInfo info;
			if (!weapons.TryGetValue(weapon, out info))
			{
				weapons[weapon] = info = new WeaponInfo();
			}
			return info;
		}

		public void Select(Weapon weapon)
		{
			FromType(weapon).isPresent = true;
			current = weapon;
		}

		public override string ToString()
		{
			return Current.isPresent ? current.ToString() : "unarmed";
		}
	}

	public class WeaponInfo
	{
		public bool isPresent { get; internal set; }
		public int Ammo { get; set; }
		public int AmmoInClip { get; set; }
	}

	public class PedTasks
	{
		string current = "no task";

		public bool AlwaysKeepTask { get; set; }

		public void FightAgainstHatedTargets(float radius)
		{
			current = "fighting hated targets within " + radius + " m";
		}

		public void DriveTo(Vector3 position, float speed, bool obeyTrafficLaws)
		{
			current = "driving to " + position;
		}

		public void ShootAt(Ped target, ShootMode mode)
		{
			current = "shooting at the ped at " + target.Position;
		}

		public override string ToString()
		{
			return current;
		}
	}
}
