/*
 * Runs the real ChaosModIV.Main the way the host would and checks what it prints and what it does
 * to the world. Start rewrites the settings file and sends console output to a writer, then builds
 * a Main, so every test must call it before driving anything. Tests then press keys, move the
 * player, kill peds and advance the clock, and read the output through Said or Frame. Dispose
 * writes the shipped settings back after each test.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using GTA;
using Xunit;

// Each test creates the real Main in a fresh stand-in world and drives it as the host does. The world is one
// per process and Main's DataFolder is static, so all tests stay in this one class and run one after another.
public class MainTests : IDisposable
{
	/// <summary>
	/// This is the path Script's constructor reads, so whatever a test writes here is what the next
	/// Main loads.
	/// </summary>
	static readonly string IniFile = Path.Combine(Game.InstallFolder, "scripts", "ChaosModIV.ini");
	/// <summary>
	/// Read once, before any test rewrites the file. Start appends to it and Dispose restores it,
	/// so each test begins from the shipped settings.
	/// </summary>
	static readonly string ShippedIni = File.ReadAllText(IniFile);
	static readonly Model Civilian = new Model(0x0A1B2C3D);
	static readonly Model Cop = new Model(0xC41C88BE);
	/// <summary>
	/// With these settings the tests below expect a police car within the first second of chaos.
	/// Random explosions are switched off.
	/// </summary>
	static readonly string[] AlwaysPoliceCars = { "[General]", "EnableExtraPoliceCars=true", "EnableRandomExplosions=false", "[PoliceCarsRandom]", "Minimum=7", "Maximum=8", "SpawnAt=7" };
	/// <summary>
	/// xUnit builds a new instance for each test, so each test captures its own output.
	/// </summary>
	readonly StringWriter output = new StringWriter();

	// A fresh world running a new Main, with these lines added to the end of the shipped ChaosModIV.ini.
	ChaosModIV.Main Start(params string[] settings)
	{
		// Clears timers, peds, vehicles, blips, the clock and MadDrivers. Without this, an earlier
		// Main's timers would keep firing during the next test.
		Game.Restart();
		// SettingsFile lets a later key overwrite an earlier one. For example, "[General]"
		// followed by "EnableKillFrenzys=false" replaces the shipped General.EnableKillFrenzys.
		// The leading newline keeps the first added line off the shipped file's last line.
		File.WriteAllText(IniFile, ShippedIni + "\n" + string.Join("\n", settings));
		Console.SetOut(output);
		ChaosModIV.Main main = new ChaosModIV.Main();
		// Drops whatever Main printed while starting, so assertions see only what comes after.
		Said();
		return main;
	}

	// Main started, with this many peds killed by the player and the player walked into the kill frenzy marker at x, y and out again.
	ChaosModIV.Main StartKillFrenzy(float x, float y, int killed = 0)
	{
		ChaosModIV.Main main = Start();
		AddKilledPeds(Civilian, killed);
		Game.LocalPlayer.Character.Position = new Vector3(x, y, 0);
		// One second of game time lets the started timers tick while the player stands on the
		// marker.
		Game.Advance(1000);
		Game.LocalPlayer.Character.Position = new Vector3();
		return main;
	}

	Ped[] AddPeds(Model model, int count)
	{
		// Ped i stands at (i, 5, 0), a few units from the player at the origin.
		return Enumerable.Range(0, count).Select(i => new Ped(model, new Vector3(i, 5, 0))).ToArray();
	}

	void AddKilledPeds(Model model, int count)
	{
		foreach (Ped ped in AddPeds(model, count))
		{
			// The player is given as the killer, so the frenzy tests can count these kills as the
			// player's.
			ped.Die(Game.LocalPlayer);
		}
	}

	// What was printed since the last call.
	string Said()
	{
		string said = output.ToString();
		// Emptying the builder means the next call returns only newer output.
		output.GetStringBuilder().Clear();
		return said;
	}

	string Frame(ChaosModIV.Main main)
	{
		// Drains any pending output so the result holds only this frame's drawing.
		Said();
		main.DrawFrame();
		return Said();
	}

	public void Dispose()
	{
		File.WriteAllText(IniFile, ShippedIni);
	}

	[Fact]
	public void LoadsItsSettingsAndPlacesTheKillFrenzyMarkers()
	{
		Start();
		// Ten markers in all: 4 red, 3 blue and 3 white. The frenzy test expects this same total
		// back after each frenzy ends.
		Assert.Equal(new[] { 4, 3, 3 }, new[] { BlipColor.Red, BlipColor.Blue, BlipColor.White }.Select(color => World.Blips.Count(blip => blip.Color == color)));
		Start("[General]", "EnableKillFrenzys=false");
		Assert.Empty(World.Blips);
	}

	[Fact]
	public void CtrlBStartsTheChaos()
	{
		ChaosModIV.Main main = Start();
		main.PressKey(Keys.B, false);
		// B without Control does nothing.
		Assert.Equal("", Said());
		main.PressKey(Keys.B, true);
		Assert.Contains("message \"Started ChaosIV!!!\"", Said());
		Assert.True(Game.MadDrivers);
	}

	[Fact]
	public void ChaosArmsEveryLivingCivilianAndSetsItOnAKillingSpree()
	{
		ChaosModIV.Main main = Start("[FightingPedOptions]", "CowerInsteadOfFleeing=false");
		Ped cop = AddPeds(Cop, 1)[0];
		Ped[] civilians = AddPeds(Civilian, 2);
		main.PressKey(Keys.B, true);
		Game.Advance(1000);
		foreach (Ped civilian in civilians)
		{
			Assert.True(civilian.Weapons.Current.isPresent);
			Assert.InRange(civilian.Accuracy, 35, 100);
			Assert.False(civilian.CowerInsteadOfFleeing);
			Assert.True(civilian.isRequiredForMission);
			Assert.Contains("on a killing spree", civilian.ToString());
		}
		// Only civilians are taken: the cop and the player's own character get no weapon and no
		// mission flag.
		Assert.DoesNotContain(new[] { cop, Game.LocalPlayer.Character }, ped => ped.Weapons.Current.isPresent || ped.isRequiredForMission);
	}

	[Fact]
	public void FightingPedsGetNoWeaponWhenNoneIsAllowedAndStopAtTheirLimit()
	{
		string[] weapons = { "DesertEagle", "Glock", "RocketLauncher", "AK47", "M4", "ShotgunBaretta", "BasicShotgun", "MP5", "UZI", "BasicSniperRifle", "M40A1SniperRifle", "Grenade", "Molotov", "BaseballBat", "Knife" };
		ChaosModIV.Main main = Start(new[] { "[General]", "MaxFightingPeds=1", "[PedWeapons]" }.Concat(weapons.Select(weapon => "CanHave" + weapon + "=false")).ToArray());
		Ped first = AddPeds(Civilian, 1)[0];
		main.PressKey(Keys.B, true);
		Game.Advance(1000);
		Assert.True(first.isRequiredForMission);
		Assert.False(first.Weapons.Current.isPresent);
		// This ped appears after the one-ped limit is already filled.
		Ped second = AddPeds(Civilian, 1)[0];
		Game.Advance(1000);
		Assert.Contains("display text \"Max fighting peds limit reached...\"", Said());
		Assert.False(second.isRequiredForMission);
	}

	[Fact]
	public void FightingPedsFarAwayAreDeletedAndDeadOnesLetGo()
	{
		foreach (bool disappear in new[] { false, true })
		{
			ChaosModIV.Main main = Start("[General]", "DeadPedsWillDisappear=" + disappear);
			Ped[] peds = AddPeds(Civilian, 2);
			main.PressKey(Keys.B, true);
			Game.Advance(1000);
			// 121 units from the player, who stays at the origin.
			peds[0].Position = new Vector3(121, 0, 0);
			peds[1].Die(Game.LocalPlayer);
			Game.Advance(1000);
			Assert.False(peds[0].Exists());
			Assert.False(peds[1].isRequiredForMission);
			// A dead ped is let go either way. Whether it also disappears depends on
			// DeadPedsWillDisappear.
			Assert.Equal(!disappear, peds[1].Exists());
		}
	}

	[Fact]
	public void RandomExplosionsGoOffAroundThePlayerWhenTheRollHits()
	{
		foreach (bool enabled in new[] { true, false })
		{
			ChaosModIV.Main main = Start("[General]", "EnableRandomExplosions=" + enabled, "[RExplosionsRandom]", "Minimum=3", "Maximum=4", "TriggerAt=3");
			main.PressKey(Keys.B, true);
			Game.Advance(3000);
			// With these roll settings, three seconds should give three explosions when enabled
			// and none when disabled.
			Assert.Equal(enabled ? 3 : 0, Regex.Matches(Said(), "explosion").Count);
		}
	}

	[Fact]
	public void ExtraPoliceCarsComeUpToTheirLimitAndAreDeletedFarAway()
	{
		ChaosModIV.Main main = Start(AlwaysPoliceCars.Concat(new[] { "[General]", "MaxPoliceCars=3" }).ToArray());
		main.PressKey(Keys.B, true);
		Game.Advance(1000);
		Vehicle car = Assert.Single(World.Vehicles);
		Assert.True(World.Peds.Count(ped => ped.PedType == PedType.Cop && ped.isInVehicle()) >= 2);
		Game.LocalPlayer.WantedLevel = 1;
		// While the player is wanted, no further car is expected.
		Game.Advance(1000);
		Assert.Single(World.Vehicles);
		Game.LocalPlayer.Character.Position = new Vector3(250, 0, 0);
		// At 250 units away, the first car is expected to be deleted.
		Game.Advance(1000);
		Assert.False(car.Exists());
		Game.LocalPlayer.WantedLevel = 0;
		// Ten seconds unwanted refills the cars up to MaxPoliceCars, which is 3.
		Game.Advance(10000);
		Vehicle[] cars = World.Vehicles.ToArray();
		Assert.Equal(3, cars.Length);
		Game.LocalPlayer.Character.Position = new Vector3(500, 0, 0);
		Game.Advance(1000);
		Assert.DoesNotContain(cars, off => off.Exists());
	}

	[Fact]
	public void PoliceHelicopterShootsAtAFightingPedAndIsDeletedFarAway()
	{
		ChaosModIV.Main main = Start("[General]", "EnablePoliceHelicopter=true", "EnableRandomExplosions=false");
		Ped target = AddPeds(Civilian, 1)[0];
		main.PressKey(Keys.B, true);
		Game.Advance(1000);
		Vehicle helicopter = Assert.Single(World.Vehicles);
		// Two peds are expected to be ordered to shoot at the civilian.
		Assert.Equal(2, World.Peds.Count(ped => ped.Task.ToString() == "shooting at the ped at " + target.Position));
		Game.LocalPlayer.Character.Position = new Vector3(0, 400, 0);
		// Puts a civilian near the moved player, so there is still someone to fight there.
		new Ped(Civilian, new Vector3(0, 405, 0));
		Game.Advance(1000);
		Assert.False(helicopter.Exists());
	}

	[Fact]
	public void CtrlBAgainStopsTheChaosAndDeletesWhatItMade()
	{
		foreach (int count in new[] { 1, 3 })
		{
			ChaosModIV.Main main = Start(AlwaysPoliceCars.Concat(new[] { "[General]", "EnablePoliceHelicopter=true" }).ToArray());
			Ped[] fighters = AddPeds(Civilian, count);
			main.PressKey(Keys.B, true);
			Game.Advance(1000);
			// One police car plus the helicopter.
			Assert.Equal(2, World.Vehicles.Count);
			main.PressKey(Keys.B, true);
			Assert.Contains("message \"Stopped ChaosIV and cleaning up...\"", Said());
			Assert.False(Game.MadDrivers);
			Assert.DoesNotContain(fighters, ped => ped.Exists());
			Assert.Empty(World.Vehicles);
		}
	}

	[Fact]
	public void WalkingIntoAMarkerStartsItsKillFrenzy()
	{
		foreach (var (x, y, goal) in new[] { (10.19f, 1048.75f, "Kill \\d+ Peds in \\d+ Seconds!"), (-267.09f, -17.06f, "Kill \\d+ Cops in \\d+ Seconds!"), (-1012.37f, 1866.77f, "To get points kill the most peds in \\d+ Seconds!") })
		{
			// The 80 kills happen before the player enters, yet the frenzy is still expected to
			// start.
			ChaosModIV.Main main = StartKillFrenzy(x, y, 80);
			// The markers are hidden while a frenzy runs.
			Assert.Empty(World.Blips);
			Assert.Contains("sound KillFrenzy.wav played at volume 0.3", Said());
			string frame = Frame(main);
			Assert.Contains("\"KILL FRENZY!\"", frame);
			Assert.Matches(goal, frame);
		}
	}

	[Fact]
	public void KillFrenzyPassesOnEnoughKillsAndFailsOnTimeOrDeath()
	{
		ChaosModIV.Main main = StartKillFrenzy(10.19f, 1048.75f);
		Match goal = Regex.Match(Frame(main), "Kill (\\d+) Peds in (\\d+) Seconds!");
		// Reads the kill goal from the drawn text, then kills exactly that many.
		AddKilledPeds(Civilian, int.Parse(goal.Groups[1].Value));
		Game.LocalPlayer.WantedLevel = 2;
		Game.Advance(1000);
		Assert.Contains("sound FrenzyPassed.wav", Said());
		Assert.Contains("\"FRENZY PASSED!\"", Frame(main));
		Assert.Equal(1000, Game.LocalPlayer.Money);
		// Passing pays 1000 and clears the wanted level set just before.
		Assert.Equal(0, Game.LocalPlayer.WantedLevel);
		Assert.Equal(10, World.Blips.Count);

		main = StartKillFrenzy(10.19f, 1048.75f);
		// Advances two seconds past the stated time limit.
		Game.Advance((int.Parse(Regex.Match(Frame(main), "Peds in (\\d+) Seconds!").Groups[1].Value) + 2) * 1000);
		Assert.Contains("sound FrenzyFail.wav", Said());
		Assert.Contains("\"FRENZY FAILED!\"", Frame(main));
		Assert.Equal(10, World.Blips.Count);

		StartKillFrenzy(10.19f, 1048.75f);
		Game.LocalPlayer.Character.Die();
		Game.Advance(1000);
		Assert.Contains("sound FrenzyFail.wav", Said());
		Assert.Equal(10, World.Blips.Count);
	}

	[Fact]
	public void KillFrenzyCallsTheTwentiethCopAndTheThirtiethPed()
	{
		foreach (var (x, y, model, count, sound, text) in new[] { (10.19f, 1048.75f, Cop, 20, "CopKilla.wav", "COP KILLA!"), (-1012.37f, 1866.77f, Civilian, 30, "30PeopleDown.wav", "MULTIPLIER TIMES 2!") })
		{
			ChaosModIV.Main main = StartKillFrenzy(x, y);
			// One kill short of the call, so its sound must not play yet.
			AddKilledPeds(model, count - 1);
			Game.Advance(1000);
			Assert.DoesNotContain(sound, Said());
			AddKilledPeds(model, 1);
			Game.Advance(1000);
			Assert.Contains("sound " + sound, Said());
			Assert.Contains(text, Frame(main));
		}

		// Dying in the frenzy with the multiplier at 2: the next frenzy counts each ped as one again.
		Game.LocalPlayer.Character.Die();
		Game.Advance(1000);
		// The dead character stays dead, so a new one is needed. The same Main goes on to handle
		// the next frenzy.
		Game.LocalPlayer.Respawn();
		Game.LocalPlayer.Character.Position = new Vector3(-1012.37f, 1866.77f, 0);
		Game.Advance(1000);
		// Each kill counting as one gives 29, short of 30.
		AddKilledPeds(Civilian, 29);
		Game.Advance(1000);
		Assert.DoesNotContain("30PeopleDown.wav", Said());
	}
}
