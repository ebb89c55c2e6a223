/*
 * Runs a game script with two features: kill frenzies, which start when the player walks into one
 * of ten map checkpoints, and a chaos mode, toggled with Ctrl+B, that arms nearby peds, sets them
 * on killing sprees, and adds random explosions, extra police cars and a police helicopter. The
 * constructor reads every setting, loads sprites and BASS sound streams, places the checkpoints
 * and wires up the handlers. Main_Tick runs every vInterval milliseconds and drives all frenzy and
 * chaos logic through fields it shares with three GTA timers and the per-frame draw handler.
 * CountdownTimer lowers timeInSeconds once per second, TextHidingTimer clears on-screen banners
 * after 7.5 seconds, and Main_PerFrameDrawing only reads these fields to draw text and sprites.
 */
using GTA;
using GTA.Native;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Un4seen.Bass;
using Font = GTA.Font;
using TextAlignment = GTA.TextAlignment;
using Timer = GTA.Timer;
using KeyEventArgs = GTA.KeyEventArgs;
using Color = System.Drawing.Color;

namespace ChaosModIV
{
    /// <summary>
    /// One instance owns all frenzy and chaos state, and the fields declared further down are read
    /// and written by the tick, key, timer and draw handlers wired up in the constructor.
    /// </summary>
    public class Main : Script
    {
		/// <summary>
		/// Root folder for the sprite and audio files loaded in the constructor and in SetupSounds;
		/// paths are built by plain string concatenation under the game's install folder.
		/// </summary>
		private static string DataFolder = GTA.Game.InstallFolder + "\\scripts\\ChaosModIV";
		public Main()
		{
			// BASS needs an initialised output device before SetupSounds can create streams on it,
			// so this call must stay ahead of SetupSounds; device -1 selects the default output at
			// 44100 Hz.
			Bass.BASS_Init(-1, 44100, BASSInit.BASS_DEVICE_DEFAULT, IntPtr.Zero);

			// Three sizes of one font: 0.4 for the small HUD counters, 0.7 for the frenzy
			// instruction line and 2.5 for the large centred banners.
			TextFont = new Font("Consolas", 0.4f, FontScaling.Normal, false, false);
			TextFontBigger = new Font("Consolas", 0.7f, FontScaling.Normal, false, false);
			TextFontEvenBigger = new Font("Consolas", 2.5f, FontScaling.Normal, false, false);
			rnd = new Random();

			ListOfKillFrenzyLocations = new List<BlipWithMarker>();
			ListOfAllFightingPeds = new List<Ped>();
			ListOfPoliceCars = new List<Vehicle>();

			// Each read passes a default as its third argument, which is used when the key is
			// absent from the script's settings; vInterval becomes the tick period in milliseconds
			// further down.
			vInterval = Settings.GetValueInteger("Interval", "General", 1000);
			vMaxFightingPeds = Settings.GetValueInteger("MaxFightingPeds", "General", 60);
			vMaxPoliceCars = Settings.GetValueInteger("MaxPoliceCars", "General", 5);
			// Compared against DistanceTo in game units; recruited peds that are alive and at
			// least this far from the player are deleted in Main_Tick.
			vMaxRangeBeforePedsWillDespawn = Settings.GetValueFloat("MaxRangeBeforePedsWillDespawn", "General", 120f);
			vDeadPedsWillDisappear = Settings.GetValueBool("DeadPedsWillDisappear", "General", false);
			vEnableRandomExplosions = Settings.GetValueBool("EnableRandomExplosions", "General", true);
			vExplosionRange = Settings.GetValueFloat("ExplosionRange", "General", 40f);
			vEnablePoliceHelicopter = Settings.GetValueBool("EnablePoliceHelicopter", "General", false);
			vEnableExtraPoliceCars = Settings.GetValueBool("EnableExtraPoliceCars", "General", false);
			vEnableKillFrenzys = Settings.GetValueBool("EnableKillFrenzys", "General", true);
			vGeneralVolume = Settings.GetValueInteger("GeneralVolume", "Sound", 30);

			// These flags are copied onto every ped that chaos mode recruits, apart from
			// vCanSwitchWeapons, which only applies when vAllPedsHaveWeapons is off.
			vAllPedsHaveWeapons = Settings.GetValueBool("AllPedsHaveWeapons", "FightingPedOptions", true);
			vAlwaysDiesOnLowHealth = Settings.GetValueBool("AlwaysDiesOnLowHealth", "FightingPedOptions", false);
			vCanSwitchWeapons = Settings.GetValueBool("CanSwitchWeapons", "FightingPedOptions", true);
			vCowerInsteadOfFleeing = Settings.GetValueBool("CowerInsteadOfFleeing", "FightingPedOptions", true);
			vWillDoDrivebys = Settings.GetValueBool("WillDoDrivebys", "FightingPedOptions", true);
			vWillUseCarsInCombat = Settings.GetValueBool("WillUseCarsInCombat", "FightingPedOptions", true);
			vWillAlsoAttackPlayer = Settings.GetValueBool("WillAlsoAttackPlayer", "FightingPedOptions", true);

			// Each flag gates one of the fifteen cases in the random weapon switch in Main_Tick;
			// when the rolled case is disabled, the ped keeps whatever weapon it already had.
			vCanHaveDesertEagle = Settings.GetValueBool("CanHaveDesertEagle", "PedWeapons", true);
			vCanHaveGlock = Settings.GetValueBool("CanHaveGlock", "PedWeapons", true);
			vCanHaveRocketLauncher = Settings.GetValueBool("CanHaveRocketLauncher", "PedWeapons", true);
			vCanHaveAK47 = Settings.GetValueBool("CanHaveAK47", "PedWeapons", true);
			vCanHaveM4 = Settings.GetValueBool("CanHaveM4", "PedWeapons", true);
			vCanHaveShotgunBaretta = Settings.GetValueBool("CanHaveShotgunBaretta", "PedWeapons", true);
			vCanHaveBasicShotgun = Settings.GetValueBool("CanHaveBasicShotgun", "PedWeapons", true);
			vCanHaveMP5 = Settings.GetValueBool("CanHaveMP5", "PedWeapons", true);
			vCanHaveUZI = Settings.GetValueBool("CanHaveUZI", "PedWeapons", true);
			vCanHaveBasicSniperRifle = Settings.GetValueBool("CanHaveBasicSniperRifle", "PedWeapons", true);
			vCanHaveM40A1SniperRifle = Settings.GetValueBool("CanHaveM40A1SniperRifle", "PedWeapons", true);
			vCanHaveGrenade = Settings.GetValueBool("CanHaveGrenade", "PedWeapons", true);
			vCanHaveMolotov = Settings.GetValueBool("CanHaveMolotov", "PedWeapons", true);
			vCanHaveBaseballBat = Settings.GetValueBool("CanHaveBaseballBat", "PedWeapons", true);
			vCanHaveKnife = Settings.GetValueBool("CanHaveKnife", "PedWeapons", true);

			// These pairs feed Random.Next, whose upper bound is exclusive, so the defaults give
			// accuracy 35..99 and armour 1..99. The explosion roll with defaults is Next(1, 5) =
			// 1..4, so hitting TriggerAt 3 is a 1 in 4 chance per tick, and the police roll
			// Next(1, 35) hitting 7 is a 1 in 34 chance. Equal bounds always return the minimum,
			// and a maximum below the minimum makes Random.Next throw.
			vAccuracyRandomMinimum = Settings.GetValueInteger("Minimum", "AccuracyRandom", 35);
			vAccuracyRandomMaximum = Settings.GetValueInteger("Maximum", "AccuracyRandom", 100);
			vArmorRandomMinimum = Settings.GetValueInteger("Minimum", "ArmorRandom", 1);
			vArmorRandomMaximum = Settings.GetValueInteger("Maximum", "ArmorRandom", 100);
			vRExplosionsRandomMinimum = Settings.GetValueInteger("Minimum", "RExplosionsRandom", 1);
			vRExplosionsRandomMaximum = Settings.GetValueInteger("Maximum", "RExplosionsRandom", 5);
			vRExplosionsRandomTriggerAt = Settings.GetValueInteger("TriggerAt", "RExplosionsRandom", 3);
			vPoliceCarsRandomMinimum = Settings.GetValueInteger("Minimum", "PoliceCarsRandom", 1);
			vPoliceCarsRandomMaximum = Settings.GetValueInteger("Maximum", "PoliceCarsRandom", 35);
			vPoliceCarsRandomSpawnAt = Settings.GetValueInteger("SpawnAt", "PoliceCarsRandom", 7);

			// File.ReadAllBytes throws if a sprite file is missing, and that aborts the
			// constructor before any handler is wired up.
			killFrenzySprite = new Texture(File.ReadAllBytes(DataFolder + "\\Sprites\\KillFrenzySym.png"));
			timerSprite = new Texture(File.ReadAllBytes(DataFolder + "\\Sprites\\Timer.png"));
			timerWarningSprite = new Texture(File.ReadAllBytes(DataFolder + "\\Sprites\\TimerWarning.png"));


			// Streams must exist before SetVolume runs, because the volume is set per stream
			// handle; the default 30 becomes a BASS volume of 0.3.
			SetupSounds();
			SetVolume(vGeneralVolume);

			// With frenzies disabled no checkpoints are created, and the frenzy section of
			// Main_Tick is skipped as well, so the list stays empty.
			if (vEnableKillFrenzys)
            {
				SetupKillFrenzyLocations();
			}

			// The timers are created here and started only from Main_Tick. CountdownTimer ticks
			// once per second to count down a frenzy, TextHidingTimer fires once after 7.5 seconds
			// to hide a banner, and WarningTimer counts warningTime down.
			CountdownTimer = new Timer(1000, false);
			CountdownTimer.Tick += CountdownTimer_Tick;
			TextHidingTimer = new Timer(7500, false);
			TextHidingTimer.Tick += TextHidingTimer_Tick;
			WarningTimer = new Timer(1000, false);
			WarningTimer.Tick += WarningTimer_Tick;

			// Sets how often Main_Tick runs; the default 1000 ms also means the random explosion
			// and police rolls happen about once per second.
			Interval = vInterval;
			Tick += Main_Tick;
			KeyDown += Main_KeyDown;
			PerFrameDrawing += Main_PerFrameDrawing;
		}

		/// <summary>
		/// Draws three independent layers on every frame: banners while AllowDrawing is set,
		/// warnings while ChallengeActive is set, and the timer and counter HUD while a frenzy
		/// runs. All positions are fixed pixel offsets from the screen centre or the right edge, so
		/// their placement shifts with resolution.
		/// </summary>
		private void Main_PerFrameDrawing(object sender, GraphicsEventArgs e)
        {
			if (AllowDrawing)
            {
				// currentState None together with AllowDrawing means a frenzy has just started, so
				// the intro for currentEvent is shown; the other states are one-off banners that
				// TextHidingTimer later resets to None.
				switch (currentState)
				{
					case FrenzyState.None:
					switch (currentEvent)
					{
						case FrenzyType.KillPeds:
							// At 1920x1080 the sprite sits at 960 - 500 = 460 across and 540 + 350
							// = 890 down, with the instruction text starting 50 pixels to its
							// right.
							e.Graphics.DrawSprite(killFrenzySprite, (Game.Resolution.Width / 2) - 500, (Game.Resolution.Height / 2) + 350, 100, 65, 0);
							// The text reads the live pedsToKill and timeInSeconds, so the numbers
							// keep changing during the 7.5 seconds the intro stays on screen.
							e.Graphics.DrawText("Kill " + pedsToKill.ToString() + " Peds in " + timeInSeconds.ToString() + " Seconds!", new RectangleF((Game.Resolution.Width / 2) - 450, (Game.Resolution.Height / 2) + 333, 500, 45), TextAlignment.Left, Color.White, TextFontBigger);
							e.Graphics.DrawText("KILL FRENZY!", new RectangleF((Game.Resolution.Width / 2) - 340, (Game.Resolution.Height / 2) - 200, 780, 150), TextAlignment.Center, Color.White, TextFontEvenBigger);
							break;
						case FrenzyType.KillCops:
							e.Graphics.DrawSprite(killFrenzySprite, (Game.Resolution.Width / 2) - 500, (Game.Resolution.Height / 2) + 350, 100, 65, 0);
							e.Graphics.DrawText("Kill " + copsToKill.ToString() + " Cops in " + timeInSeconds.ToString() + " Seconds!", new RectangleF((Game.Resolution.Width / 2) - 450, (Game.Resolution.Height / 2) + 333, 500, 45), TextAlignment.Left, Color.White, TextFontBigger);
							e.Graphics.DrawText("KILL FRENZY!", new RectangleF((Game.Resolution.Width / 2) - 340, (Game.Resolution.Height / 2) - 200, 780, 150), TextAlignment.Center, Color.White, TextFontEvenBigger);
							break;
						case FrenzyType.KillMostPeds:
							e.Graphics.DrawSprite(killFrenzySprite, (Game.Resolution.Width / 2) - 500, (Game.Resolution.Height / 2) + 350, 100, 65, 0);
							// The message runs over two lines, so this rectangle is wider (900)
							// and taller (75) than those of the other two frenzy types.
							e.Graphics.DrawText("To get points kill the most peds in " + timeInSeconds.ToString() + " Seconds!\n\rPost your highest score on gtainside.com!", new RectangleF((Game.Resolution.Width / 2) - 450, (Game.Resolution.Height / 2) + 325, 900, 75), TextAlignment.Left, Color.White, TextFontBigger);
							e.Graphics.DrawText("KILL FRENZY!", new RectangleF((Game.Resolution.Width / 2) - 340, (Game.Resolution.Height / 2) - 200, 780, 150), TextAlignment.Center, Color.White, TextFontEvenBigger);
							break;
					}
						break;
					case FrenzyState.Passed:
						e.Graphics.DrawText("FRENZY PASSED!", new RectangleF((Game.Resolution.Width / 2) - 340, (Game.Resolution.Height / 2) - 200, 870, 150), TextAlignment.Center, Color.White, TextFontEvenBigger);
						break;
					case FrenzyState.Failed:
						e.Graphics.DrawText("FRENZY FAILED!", new RectangleF((Game.Resolution.Width / 2) - 340, (Game.Resolution.Height / 2) - 200, 870, 150), TextAlignment.Center, Color.White, TextFontEvenBigger);
						break;
					case FrenzyState.CopKilla:
						e.Graphics.DrawText("COP KILLA!", new RectangleF((Game.Resolution.Width / 2) - 340, (Game.Resolution.Height / 2) - 200, 870, 150), TextAlignment.Center, Color.White, TextFontEvenBigger);
						break;
					case FrenzyState.Multiplier:
						// Shows the multiplier value that Main_Tick has just raised, for example
						// "MULTIPLIER TIMES 2!" once killedPeds reaches exactly 30.
						e.Graphics.DrawText("MULTIPLIER TIMES " + multiplier.ToString() + "!", new RectangleF((Game.Resolution.Width / 2) - 450, (Game.Resolution.Height / 2) - 200, 1250, 150), TextAlignment.Center, Color.White, TextFontEvenBigger);
						break;

				}
				
            }
            // warningType selects the message and warningTime, which WarningTimer counts down from
            // 3, is drawn below it; WarningType.None draws nothing.
            if (ChallengeActive)
            {
				switch (warningType)
				{
					case WarningType.Water:
						e.Graphics.DrawText("GET OUT OF THE WATER!", new RectangleF((Game.Resolution.Width / 2) - 450, (Game.Resolution.Height / 2) - 200, 1250, 150), TextAlignment.Center, Color.White, TextFontEvenBigger);
						e.Graphics.DrawText(warningTime.ToString(), new RectangleF((Game.Resolution.Width / 2) - 450, (Game.Resolution.Height / 2) - 100, 1250, 150), TextAlignment.Center, Color.White, TextFontEvenBigger);
						break;
					case WarningType.Vehicle:
						e.Graphics.DrawText("GET OUT OF THE VEHICLE!", new RectangleF((Game.Resolution.Width / 2) - 450, (Game.Resolution.Height / 2) - 200, 1250, 150), TextAlignment.Center, Color.White, TextFontEvenBigger);
						e.Graphics.DrawText(warningTime.ToString(), new RectangleF((Game.Resolution.Width / 2) - 450, (Game.Resolution.Height / 2) - 100, 1250, 150), TextAlignment.Center, Color.White, TextFontEvenBigger);
						break;

				}
            }
			// The HUD timer sprite sits 150 pixels in from the right edge and shows the remaining
			// time as mm:ss, for example 95 seconds drawn as 01:35.
			if (KillFrenzyActive)
			{
				e.Graphics.DrawSprite(timerSprite, Game.Resolution.Width - 150, (Game.Resolution.Height / 2) - 315, 100, 65, 0);
				e.Graphics.DrawText(ConvertToTimeFormat(timeInSeconds), new RectangleF(Game.Resolution.Width - 173.5f, (Game.Resolution.Height / 2) - 316, 55, 25), TextAlignment.Center, Color.LightGray, TextFont);

				// The counter above the timer shows how many kills remain for the two target
				// frenzies, while KillMostPeds shows the points scored so far.
				switch(currentEvent)
                {
					case FrenzyType.KillPeds:
						e.Graphics.DrawText(pedsToKill.ToString(), new RectangleF(Game.Resolution.Width - 172, (Game.Resolution.Height / 2) - 332, 50, 25), TextAlignment.Center, Color.LightGray, TextFont);
						break;
					case FrenzyType.KillCops:
						e.Graphics.DrawText(copsToKill.ToString(), new RectangleF(Game.Resolution.Width - 172, (Game.Resolution.Height / 2) - 332, 50, 25), TextAlignment.Center, Color.LightGray, TextFont);
						break;
					case FrenzyType.KillMostPeds:
						// killedPeds counts points rather than bodies, because each kill adds the
						// current multiplier.
						e.Graphics.DrawText("P:" + killedPeds.ToString(), new RectangleF(Game.Resolution.Width - 172, (Game.Resolution.Height / 2) - 332, 50, 25), TextAlignment.Center, Color.LightGray, TextFont);
						break;
				}
			}	
		}

		/// <summary>
		/// Each tick runs in a fixed order: mark corpses that died outside a frenzy, check whether
		/// the player stands on a checkpoint, count new kills and decide pass or fail, and then run
		/// the chaos spawning and cleanup. The frenzy part depends on the corpse marking done here,
		/// which lets a frenzy count only kills made during it.
		/// </summary>
		private void Main_Tick(object sender, EventArgs e)
		{
			if (vEnableKillFrenzys)
			{
				if (!KillFrenzyActive)
				{
					// Peds that died before a kill frenzy are marked as counted, so that it counts only its own kills.
					Ped[] ped = World.GetAllPeds();

					for (int i = 0; i < ped.Length; i++)
					{
						if (ped[i].isDead)
						{
							ped[i].Weapons.Select(Weapon.Heavy_FlameThrower);
						}
					}
				}

				for (int i = 0; i < ListOfKillFrenzyLocations.Count; i++)
				{
					// The distance is rounded to one decimal before it is compared, so 1.14 rounds
					// to 1.1 and starts a frenzy while 1.16 rounds to 1.2 and does not. The
					// checkpoint colour selects the frenzy type.
					if (Math.Round(ListOfKillFrenzyLocations[i].marker.Position.DistanceTo(Game.LocalPlayer.Character.Position), 1) <= 1.1)
					{
						// DarkRed checkpoints, placed at the first four locations in
						// SetupKillFrenzyLocations, start a KillPeds frenzy.
						if (ListOfKillFrenzyLocations[i].marker.Color == Color.DarkRed)
						{
							// This empties ListOfKillFrenzyLocations, so the loop's Count check
							// ends the scan after this pass, and all checkpoints are removed while
							// the frenzy runs.
							DeleteKillFrenzyLocations();
							currentMarkerIndex = i;
							// Random.Next excludes its upper bound, giving 25..79 peds to kill
							// within 40..119 seconds.
							pedsToKill = rnd.Next(25, 80);
							timeInSeconds = rnd.Next(40, 120);
							Bass.BASS_ChannelPlay(_KillFrenzy, false);
							currentEvent = FrenzyType.KillPeds;
							CountdownTimer.Start();
							TextHidingTimer.Start();
							KillFrenzyActive = true;
							AllowDrawing = true;
							// Both counters start from zero for each frenzy, and the kill loop
							// below begins counting on this same tick.
							killedPeds = 0;
							killedCops = 0;
						}
						else if (ListOfKillFrenzyLocations[i].marker.Color == Color.DarkTurquoise)
						{
							DeleteKillFrenzyLocations();
							currentMarkerIndex = i;
							// The target is 10..34 cops within 40..159 seconds, because the upper
							// bounds are exclusive.
							copsToKill = rnd.Next(10, 35);
							timeInSeconds = rnd.Next(40, 160);
							Bass.BASS_ChannelPlay(_KillFrenzy, false);
							currentEvent = FrenzyType.KillCops;
							CountdownTimer.Start();
							TextHidingTimer.Start();
							KillFrenzyActive = true;
							AllowDrawing = true;
							killedPeds = 0;
							killedCops = 0;
						}
						else if (ListOfKillFrenzyLocations[i].marker.Color == Color.White)
						{
							DeleteKillFrenzyLocations();
							currentMarkerIndex = i;
							// The duration is 240..319 seconds, which the HUD shows as 04:00 up to
							// 05:19.
							timeInSeconds = rnd.Next(240, 320);
							Bass.BASS_ChannelPlay(_KillFrenzy, false);
							currentEvent = FrenzyType.KillMostPeds;
							CountdownTimer.Start();
							TextHidingTimer.Start();
							KillFrenzyActive = true;
							AllowDrawing = true;
							killedPeds = 0;
							killedCops = 0;
						}
					}
				}

				// Kill counting runs only while a frenzy is active, which is what keeps the
				// player's everyday kills out of the score.
				if (KillFrenzyActive)
                {
					Ped[] ped = World.GetAllPeds();

					for (int i = 0; i < ped.Length; i++)
					{
						// A corpse counts only if the player damaged it and it does not yet hold a
						// flamethrower. Selecting the flamethrower on a counted corpse is the
						// "already counted" flag, so the same body is not counted again on later
						// ticks.
						if (ped[i].isDead && ped[i].HasBeenDamagedBy(Game.LocalPlayer) && !ped[i].Weapons.FromType(Weapon.Heavy_FlameThrower).isPresent)
						{
							// Peds whose model string matches one of these four values are counted
							// in killedCops, and every other model goes to killedPeds.
							if (ped[i].Model.ToString() == "0xC46CBC16" || ped[i].Model.ToString() == "0xF5148AB2" ||
									ped[i].Model.ToString() == "0xA576D885" || ped[i].Model.ToString() == "0xC41C88BE")
							{
								killedCops = killedCops + 1;

								// The banner fires when killedCops reaches exactly 20. SoundTemp
								// latches so that another pass at 20 does not replay it, and any
								// other cop count clears the latch. Because killedCops only rises
								// within a frenzy and is reset at the next start, the banner
								// appears at most once per frenzy.
								if (killedCops == 20)
								{
									if (!SoundTemp)
									{
										Bass.BASS_ChannelPlay(_CopKilla, false);
										currentState = FrenzyState.CopKilla;
										AllowDrawing = true;
										TextHidingTimer.Start();
										SoundTemp = true;
									}
								}
								else
								{
									SoundTemp = false;
								}

								if (KillFrenzyActive && currentEvent == FrenzyType.KillCops)
								{
									// This guard stops the remaining count at zero, and zero is
									// the value the pass check below tests for.
									if (copsToKill != 0)
									{
										copsToKill -= 1;
									}
								}

								ped[i].Weapons.Select(Weapon.Heavy_FlameThrower);
							}
							else
							{
								// Adding the multiplier instead of 1 makes later kills in a points
								// frenzy worth more; in the other frenzy types this value goes
								// only to the HUD and to nothing else.
								killedPeds = killedPeds + multiplier;

								if (KillFrenzyActive && currentEvent == FrenzyType.KillPeds)
								{
									if (pedsToKill != 0)
									{
										pedsToKill -= 1;
									}
								}
								else if (KillFrenzyActive && currentEvent == FrenzyType.KillMostPeds)
								{
									// Points reached exactly 30 or 60, or landing within the
									// inclusive bands 80..100, 110..130 or 140..160, raise the
									// multiplier, and SoundTemp2 plays each sound only once per
									// band. For example, at ×3 the points run 63 up to 78, where
									// the latch is cleared, then 81 gives ×4 and a sound; 85 to 97
									// stay silent, 101 to 109 clear the latch, and 113 gives ×5.
									if (killedPeds == 30)
									{
										multiplier = 2;

										if (!SoundTemp2)
										{
											Bass.BASS_ChannelPlay(_30PeopleDown, false);
											currentState = FrenzyState.Multiplier;
											AllowDrawing = true;
											TextHidingTimer.Start();
											SoundTemp2 = true;
										}
									}
									else if (killedPeds == 60)
									{
										multiplier = 3;

										if (!SoundTemp2)
										{
											Bass.BASS_ChannelPlay(_60PeopleDown, false);
											currentState = FrenzyState.Multiplier;
											AllowDrawing = true;
											TextHidingTimer.Start();
											SoundTemp2 = true;
										}
									}
									else if (IsBetween(killedPeds, 80, 100))
									{
										multiplier = 4;

										if (!SoundTemp2)
										{
											Bass.BASS_ChannelPlay(_90PeopleDown, false);
											currentState = FrenzyState.Multiplier;
											AllowDrawing = true;
											TextHidingTimer.Start();
											SoundTemp2 = true;
										}
									}
									else if (IsBetween(killedPeds, 110, 130))
									{
										multiplier = 5;

										if (!SoundTemp2)
										{
											Bass.BASS_ChannelPlay(_120PeopleDown, false);
											currentState = FrenzyState.Multiplier;
											AllowDrawing = true;
											TextHidingTimer.Start();
											SoundTemp2 = true;
										}
									}
									else if (IsBetween(killedPeds, 140, 160))
									{
										multiplier = 6;

										if (!SoundTemp2)
										{
											Bass.BASS_ChannelPlay(_150PeopleDown, false);
											currentState = FrenzyState.Multiplier;
											AllowDrawing = true;
											TextHidingTimer.Start();
											SoundTemp2 = true;
										}
									}
									else
									{
										SoundTemp2 = false;
									}
								}

								ped[i].Weapons.Select(Weapon.Heavy_FlameThrower);
							}
						}
					}

					// Player death ends any frenzy as a failure. Without a currentState banner and
					// with AllowDrawing cleared, no text appears, only the fail sound.
					// currentEvent None makes the switch below do nothing, and the checkpoints
					// come back.
					if (Game.LocalPlayer.Character.isDead)
                    {
						currentMarkerIndex = -1;
						multiplier = 1;
						timeInSeconds = 0;
						pedsToKill = 0;
						copsToKill = 0;
						killedPeds = 0;
						killedCops = 0;
						Bass.BASS_ChannelPlay(_FrenzyFail, false);
						currentEvent = FrenzyType.None;
						AllowDrawing = false;
						KillFrenzyActive = false;
						SetupKillFrenzyLocations();
					}

					// The outcome is decided every tick. Reaching the target passes at once, and
					// otherwise the frenzy resolves when CountdownTimer has brought timeInSeconds
					// down to zero.
					switch(currentEvent)
                    {
						case FrenzyType.KillPeds:
							// For the durations used here (under an hour), "00:00" is the same as
							// timeInSeconds being zero, because ConvertToTimeFormat shows only
							// minutes and seconds.
							if (ConvertToTimeFormat(timeInSeconds) == "00:00")
							{
								if (pedsToKill == 0)
								{
									timeInSeconds = 0;
									pedsToKill = 0;
									killedPeds = 0;
									killedCops = 0;
									Bass.BASS_ChannelPlay(_FrenzyPassed, false);
									currentEvent = FrenzyType.None;
									currentState = FrenzyState.Passed;
									AllowDrawing = true;
									TextHidingTimer.Start();
									KillFrenzyActive = false;
									// A pass pays 1000 and clears the wanted level; the
									// checkpoints return through SetupKillFrenzyLocations, which
									// works because the list was emptied when the frenzy started.
									Game.LocalPlayer.Money += 1000;
									Game.LocalPlayer.WantedLevel = 0;
									SetupKillFrenzyLocations();
								}
								else
								{
									currentMarkerIndex = -1;
									timeInSeconds = 0;
									pedsToKill = 0;
									killedPeds = 0;
									killedCops = 0;
									Bass.BASS_ChannelPlay(_FrenzyFail, false);
									currentEvent = FrenzyType.None;
									currentState = FrenzyState.Failed;
									AllowDrawing = true;
									TextHidingTimer.Start();
									KillFrenzyActive = false;
									SetupKillFrenzyLocations();
								}
							}
							else
							{
								// The target reached before the time runs out gives an early pass
								// with the same reward as passing at zero.
								if (pedsToKill == 0)
								{
									timeInSeconds = 0;
									pedsToKill = 0;
									killedPeds = 0;
									killedCops = 0;
									Bass.BASS_ChannelPlay(_FrenzyPassed, false);
									currentEvent = FrenzyType.None;
									currentState = FrenzyState.Passed;
									AllowDrawing = true;
									TextHidingTimer.Start();
									KillFrenzyActive = false;
									Game.LocalPlayer.Money += 1000;
									Game.LocalPlayer.WantedLevel = 0;
									SetupKillFrenzyLocations();
								}
							}
							break;
						case FrenzyType.KillCops:
							if (ConvertToTimeFormat(timeInSeconds) == "00:00")
							{
								if (copsToKill == 0)
								{
									timeInSeconds = 0;
									copsToKill = 0;
									killedPeds = 0;
									killedCops = 0;
									Bass.BASS_ChannelPlay(_FrenzyPassed, false);
									currentEvent = FrenzyType.None;
									currentState = FrenzyState.Passed;
									AllowDrawing = true;
									TextHidingTimer.Start();
									KillFrenzyActive = false;
									Game.LocalPlayer.Money += 1000;
									Game.LocalPlayer.WantedLevel = 0;
									SetupKillFrenzyLocations();
								}
								else
								{
									currentMarkerIndex = -1;
									timeInSeconds = 0;
									copsToKill = 0;
									killedPeds = 0;
									killedCops = 0;
									Bass.BASS_ChannelPlay(_FrenzyFail, false);
									currentEvent = FrenzyType.None;
									currentState = FrenzyState.Failed;
									AllowDrawing = true;
									TextHidingTimer.Start();
									KillFrenzyActive = false;
									SetupKillFrenzyLocations();
								}
							}
							else
							{
								if (copsToKill == 0)
								{
									timeInSeconds = 0;
									copsToKill = 0;
									killedPeds = 0;
									killedCops = 0;
									Bass.BASS_ChannelPlay(_FrenzyPassed, false);
									currentEvent = FrenzyType.None;
									currentState = FrenzyState.Passed;
									AllowDrawing = true;
									TextHidingTimer.Start();
									KillFrenzyActive = false;
									Game.LocalPlayer.Money += 1000;
									Game.LocalPlayer.WantedLevel = 0;
									SetupKillFrenzyLocations();
								}
							}
							break;
						case FrenzyType.KillMostPeds:
							if (ConvertToTimeFormat(timeInSeconds) == "00:00")
							{
								// A points frenzy fails only with a score of zero; any positive
								// score passes when the time is up, and multiplier goes back to 1
								// in both cases.
								if (killedPeds == 0)
								{
									currentMarkerIndex = -1;
									multiplier = 1;
									timeInSeconds = 0;
									killedPeds = 0;
									killedCops = 0;
									Bass.BASS_ChannelPlay(_FrenzyFail, false);
									currentEvent = FrenzyType.None;
									currentState = FrenzyState.Failed;
									AllowDrawing = true;
									TextHidingTimer.Start();
									KillFrenzyActive = false;
									SetupKillFrenzyLocations();
								}
								else
								{
									multiplier = 1;
									timeInSeconds = 0;
									killedPeds = 0;
									killedCops = 0;
									Bass.BASS_ChannelPlay(_FrenzyPassed, false);
									currentEvent = FrenzyType.None;
									currentState = FrenzyState.Passed;
									AllowDrawing = true;
									TextHidingTimer.Start();
									KillFrenzyActive = false;
									Game.LocalPlayer.Money += 1000;
									Game.LocalPlayer.WantedLevel = 0;
									SetupKillFrenzyLocations();
								}
							}
							break;
					}
				}
			}

			// All chaos behaviour below runs only while AllowChaos is set, and Main_KeyDown sets
			// it with Ctrl+B.
			if(AllowChaos)
            {
				// The cap is checked once, before the scan, and the scan then recruits every
				// eligible ped it finds, so in a single tick the list can grow past
				// vMaxFightingPeds.
				if (ListOfAllFightingPeds.Count < vMaxFightingPeds)
				{
					Ped[] ped = World.GetAllPeds();

					for (int i = 0; i < ped.Length; i++)
					{
						if (ped[i].Exists() && ped[i] != Game.LocalPlayer)
						{
							if (ped[i].isAliveAndWell)
							{
								// Recruited peds get isRequiredForMission set at the end of this
								// block, so this test also keeps a ped from being recruited twice
								// on later ticks. Cops are never recruited.
								if (!ped[i].isRequiredForMission && ped[i].PedType != PedType.Cop)
								{
									ped[i].Accuracy = rnd.Next(vAccuracyRandomMinimum, vAccuracyRandomMaximum);
									ped[i].Armor = rnd.Next(vArmorRandomMinimum, vArmorRandomMaximum);
									ped[i].AlwaysDiesOnLowHealth = vAlwaysDiesOnLowHealth;
									ped[i].CowerInsteadOfFleeing = vCowerInsteadOfFleeing;
									ped[i].WillDoDrivebys = vWillDoDrivebys;
									ped[i].WillUseCarsInCombat = vWillUseCarsInCombat;
									ped[i].SetPathfinding(true, true, true);

									if (vAllPedsHaveWeapons)
									{
										// Next(0, 15) returns 0..14, one value for each case
										// below, so every weapon has a 1 in 15 chance before its
										// enable flag is checked.
										int randomweapon = rnd.Next(0, 15);

										switch (randomweapon)
										{
											case 0:
												if (vCanHaveDesertEagle) ped[i].Weapons.Select(Weapon.Handgun_DesertEagle);
												break;
											case 1:
												if (vCanHaveGlock) ped[i].Weapons.Select(Weapon.Handgun_Glock);
												break;
											case 2:
												if (vCanHaveRocketLauncher) ped[i].Weapons.Select(Weapon.Heavy_RocketLauncher);
												break;
											case 3:
												if (vCanHaveAK47) ped[i].Weapons.Select(Weapon.Rifle_AK47);
												break;
											case 4:
												if (vCanHaveM4) ped[i].Weapons.Select(Weapon.Rifle_M4);
												break;
											case 5:
												if (vCanHaveShotgunBaretta) ped[i].Weapons.Select(Weapon.Shotgun_Baretta);
												break;
											case 6:
												if (vCanHaveBasicShotgun) ped[i].Weapons.Select(Weapon.Shotgun_Basic);
												break;
											case 7:
												if (vCanHaveMP5) ped[i].Weapons.Select(Weapon.SMG_MP5);
												break;
											case 8:
												if (vCanHaveUZI) ped[i].Weapons.Select(Weapon.SMG_Uzi);
												break;
											case 9:
												if (vCanHaveBasicSniperRifle) ped[i].Weapons.Select(Weapon.SniperRifle_Basic);
												break;
											case 10:
												if (vCanHaveM40A1SniperRifle) ped[i].Weapons.Select(Weapon.SniperRifle_M40A1);
												break;
											case 11:
												if (vCanHaveGrenade) ped[i].Weapons.Select(Weapon.Thrown_Grenade);
												break;
											case 12:
												if (vCanHaveMolotov) ped[i].Weapons.Select(Weapon.Thrown_Molotov);
												break;
											case 13:
												if (vCanHaveBaseballBat) ped[i].Weapons.Select(Weapon.Melee_BaseballBat);
												break;
											case 14:
												if (vCanHaveKnife) ped[i].Weapons.Select(Weapon.Melee_Knife);
												break;
										}

										// Ammo and clip are each set to 1000..99999 on whatever
										// weapon is current, whether or not the rolled weapon was
										// enabled.
										ped[i].Weapons.Current.Ammo = rnd.Next(1000, 100000);
										ped[i].Weapons.Current.AmmoInClip = rnd.Next(1000, 100000);
										// When weapons are handed out, switching is always blocked
										// so each ped keeps its rolled weapon; the
										// CanSwitchWeapons setting only takes effect in the else
										// branch.
										ped[i].CanSwitchWeapons = false;
										ped[i].BlockWeaponSwitching = true;
									}
									else
									{
										ped[i].CanSwitchWeapons = vCanSwitchWeapons;
									}

									// The argument decides whether the spree also targets the
									// player. Setting isRequiredForMission keeps the game from
									// removing the ped and also marks it as recruited.
									ped[i].StartKillingSpree(vWillAlsoAttackPlayer);
									ped[i].isRequiredForMission = true;
									ListOfAllFightingPeds.Add(ped[i]);
								}
							}
						}
					}
				}
				else
				{
					Game.DisplayText("Max fighting peds limit reached...");
				}

				if (ListOfAllFightingPeds.Count != 0)
				{
					// The loop runs backwards so that RemoveAt does not shift entries that have
					// not been visited yet.
					for (int i = ListOfAllFightingPeds.Count - 1; i >= 0; i--)
					{
						if (ListOfAllFightingPeds[i].Exists())
						{
							if (ListOfAllFightingPeds[i].isAliveAndWell)
							{
								// Live peds that have drifted beyond the despawn range are
								// released and deleted, which frees room under the fighting-ped
								// cap.
								if (Game.LocalPlayer.Character.Position.DistanceTo(ListOfAllFightingPeds[i].Position) >= vMaxRangeBeforePedsWillDespawn)
								{
									ListOfAllFightingPeds[i].CowerInsteadOfFleeing = false;
									ListOfAllFightingPeds[i].isRequiredForMission = false;
									ListOfAllFightingPeds[i].NoLongerNeeded();
									ListOfAllFightingPeds[i].Delete();
									ListOfAllFightingPeds.RemoveAt(i);
								}
								else if (polmav != null)
								{
									if (polmav.Exists())
                                    {
										if (Game.LocalPlayer.Character.Position.DistanceTo(polmav.Position) >= 250f)
										{
											polmav.Delete();
											polmav = null;
										}
									}
								}
							}
							else
							{
								// Dead recruits always leave the list and lose their mission flag;
								// the setting decides only whether the body is deleted at once or
								// left to the game.
								if (vDeadPedsWillDisappear)
								{
									ListOfAllFightingPeds[i].CowerInsteadOfFleeing = false;
									ListOfAllFightingPeds[i].isRequiredForMission = false;
									ListOfAllFightingPeds[i].NoLongerNeeded();
									ListOfAllFightingPeds[i].Delete();
									ListOfAllFightingPeds.RemoveAt(i);
								}
								else
								{
									ListOfAllFightingPeds[i].CowerInsteadOfFleeing = false;
									ListOfAllFightingPeds[i].isRequiredForMission = false;
									ListOfAllFightingPeds[i].NoLongerNeeded();
									ListOfAllFightingPeds.RemoveAt(i);
								}
							}
						}
					}
				}

				if (vEnableRandomExplosions)
				{
					// With the defaults this rolls 1..4 and fires on 3, which is roughly one
					// explosion every four ticks.
					int isgonnaexplode = rnd.Next(vRExplosionsRandomMinimum, vRExplosionsRandomMaximum);

					if (isgonnaexplode == vRExplosionsRandomTriggerAt)
					{
						// Picks one of three explosion kinds, each placed at a random point within
						// vExplosionRange of the player with its own strength value.
						int randomexplosiontype = rnd.Next(0, 3);

						switch(randomexplosiontype)
						{
							case 0:
								World.AddExplosion(Game.LocalPlayer.Character.Position.Around(vExplosionRange), ExplosionType.Default, 6f);
								break;
							case 1:
								World.AddExplosion(Game.LocalPlayer.Character.Position.Around(vExplosionRange), ExplosionType.Molotov, 4f);
								break;
							case 2:
								World.AddExplosion(Game.LocalPlayer.Character.Position.Around(vExplosionRange), ExplosionType.Rocket, 8f);
								break;
						}
					}
				}

				// New police cars spawn only while under the cap and while the player is on foot
				// with no wanted level; otherwise the existing cars are pruned.
				if (vEnableExtraPoliceCars)
				{
					if (ListOfPoliceCars.Count < vMaxPoliceCars)
					{
						if (!Game.LocalPlayer.Character.isInVehicle() && Game.LocalPlayer.WantedLevel == 0)
						{
							int isgoingtospawn = rnd.Next(vPoliceCarsRandomMinimum, vPoliceCarsRandomMaximum);
							if (isgoingtospawn == vPoliceCarsRandomSpawnAt)
							{
								// Five vehicle setups: cases 0, 1 and 4 carry four crew with M4s,
								// and cases 2 and 3 carry two crew with Glocks. In every car the
								// passengers fight hated targets and keep that task, while the
								// driver heads for a point within 0.5 of the player at speed 25
								// with the siren on.
								int randompolicecar = rnd.Next(0, 5);

								switch (randompolicecar)
								{
									case 0:
										// The car is created within 100 units of the player, then
										// moved onto the nearest street and repaired before its
										// crew is seated.
										Vehicle police = World.CreateVehicle(new Model(148777611), Game.LocalPlayer.Character.Position.Around(100f));
										police.PlaceOnNextStreetProperly();
										police.Repair();
										Ped polDriver = police.CreatePedOnSeat(VehicleSeat.Driver, new Model(3290204350u));
										Ped polShotgunner = police.CreatePedOnSeat(VehicleSeat.RightFront, new Model(3290204350u));
										Ped polLeftRear = police.CreatePedOnSeat(VehicleSeat.LeftRear, new Model(3290204350u));
										Ped polRightRear = police.CreatePedOnSeat(VehicleSeat.RightRear, new Model(3290204350u));

										polDriver.Weapons.Select(Weapon.Rifle_M4);
										polDriver.BlockWeaponSwitching = true;
										polShotgunner.Weapons.Select(Weapon.Rifle_M4);
										polShotgunner.BlockWeaponSwitching = true;
										polLeftRear.Weapons.Select(Weapon.Rifle_M4);
										polLeftRear.BlockWeaponSwitching = true;
										polRightRear.Weapons.Select(Weapon.Rifle_M4);
										polRightRear.BlockWeaponSwitching = true;

										polDriver.RelationshipGroup = RelationshipGroup.Cop;
										polShotgunner.RelationshipGroup = RelationshipGroup.Cop;
										polLeftRear.RelationshipGroup = RelationshipGroup.Cop;
										polRightRear.RelationshipGroup = RelationshipGroup.Cop;

										polDriver.Accuracy = rnd.Next(vAccuracyRandomMinimum, vAccuracyRandomMaximum);
										polShotgunner.Accuracy = rnd.Next(vAccuracyRandomMinimum, vAccuracyRandomMaximum);
										polLeftRear.Accuracy = rnd.Next(vAccuracyRandomMinimum, vAccuracyRandomMaximum);
										polRightRear.Accuracy = rnd.Next(vAccuracyRandomMinimum, vAccuracyRandomMaximum);

										polShotgunner.WillDoDrivebys = true;
										polLeftRear.WillDoDrivebys = true;
										polRightRear.WillDoDrivebys = true;

										polDriver.SetPathfinding(true, true, true);
										polShotgunner.SetPathfinding(true, true, true);
										polLeftRear.SetPathfinding(true, true, true);
										polRightRear.SetPathfinding(true, true, true);

										polShotgunner.Task.FightAgainstHatedTargets(100f);
										polShotgunner.Task.AlwaysKeepTask = true;
										polLeftRear.Task.FightAgainstHatedTargets(100f);
										polLeftRear.Task.AlwaysKeepTask = true;
										polRightRear.Task.FightAgainstHatedTargets(100f);
										polRightRear.Task.AlwaysKeepTask = true;

										police.SirenActive = true;
										ListOfPoliceCars.Add(police);
										polDriver.Task.DriveTo(Game.LocalPlayer.Character.Position.Around(0.5f), 25f, false);

										break;
									case 1:
										Vehicle police1 = World.CreateVehicle(new Model(1911513875), Game.LocalPlayer.Character.Position.Around(100f));
										police1.PlaceOnNextStreetProperly();
										police1.Repair();
										Ped police1Driver = police1.CreatePedOnSeat(VehicleSeat.Driver, new Model(3290204350u));
										Ped police1Shotgunner = police1.CreatePedOnSeat(VehicleSeat.RightFront, new Model(3290204350u));
										Ped police1LeftRear = police1.CreatePedOnSeat(VehicleSeat.LeftRear, new Model(3290204350u));
										Ped police1RightRear = police1.CreatePedOnSeat(VehicleSeat.RightRear, new Model(3290204350u));

										police1Driver.Weapons.Select(Weapon.Rifle_M4);
										police1Driver.BlockWeaponSwitching = true;
										police1Shotgunner.Weapons.Select(Weapon.Rifle_M4);
										police1Shotgunner.BlockWeaponSwitching = true;
										police1LeftRear.Weapons.Select(Weapon.Rifle_M4);
										police1LeftRear.BlockWeaponSwitching = true;
										police1RightRear.Weapons.Select(Weapon.Rifle_M4);
										police1RightRear.BlockWeaponSwitching = true;

										police1Driver.RelationshipGroup = RelationshipGroup.Cop;
										police1Shotgunner.RelationshipGroup = RelationshipGroup.Cop;
										police1LeftRear.RelationshipGroup = RelationshipGroup.Cop;
										police1RightRear.RelationshipGroup = RelationshipGroup.Cop;

										police1Driver.Accuracy = rnd.Next(vAccuracyRandomMinimum, vAccuracyRandomMaximum);
										police1Shotgunner.Accuracy = rnd.Next(vAccuracyRandomMinimum, vAccuracyRandomMaximum);
										police1LeftRear.Accuracy = rnd.Next(vAccuracyRandomMinimum, vAccuracyRandomMaximum);
										police1RightRear.Accuracy = rnd.Next(vAccuracyRandomMinimum, vAccuracyRandomMaximum);

										police1Shotgunner.WillDoDrivebys = true;
										police1LeftRear.WillDoDrivebys = true;
										police1RightRear.WillDoDrivebys = true;

										police1Driver.SetPathfinding(true, true, true);
										police1Shotgunner.SetPathfinding(true, true, true);
										police1LeftRear.SetPathfinding(true, true, true);
										police1RightRear.SetPathfinding(true, true, true);

										police1Shotgunner.Task.FightAgainstHatedTargets(100f);
										police1Shotgunner.Task.AlwaysKeepTask = true;
										police1LeftRear.Task.FightAgainstHatedTargets(100f);
										police1LeftRear.Task.AlwaysKeepTask = true;
										police1RightRear.Task.FightAgainstHatedTargets(100f);
										police1RightRear.Task.AlwaysKeepTask = true;

										police1.SirenActive = true;
										ListOfPoliceCars.Add(police1);
										police1Driver.Task.DriveTo(Game.LocalPlayer.Character.Position.Around(0.5f), 25f, false);

										break;
									case 2:
										Vehicle police2 = World.CreateVehicle(new Model(2046537925), Game.LocalPlayer.Character.Position.Around(100f));
										police2.PlaceOnNextStreetProperly();
										police2.Repair();
										Ped police2Driver = police2.CreatePedOnSeat(VehicleSeat.Driver, new Model(2776029317u));
										Ped police2Shotgunner = police2.CreatePedOnSeat(VehicleSeat.RightFront, new Model(2776029317u));

										police2Driver.Weapons.Select(Weapon.Handgun_Glock);
										police2Driver.BlockWeaponSwitching = true;
										police2Shotgunner.Weapons.Select(Weapon.Handgun_Glock);
										police2Shotgunner.BlockWeaponSwitching = true;

										police2Driver.RelationshipGroup = RelationshipGroup.Cop;
										police2Shotgunner.RelationshipGroup = RelationshipGroup.Cop;

										police2Driver.Accuracy = rnd.Next(vAccuracyRandomMinimum, vAccuracyRandomMaximum);
										police2Shotgunner.Accuracy = rnd.Next(vAccuracyRandomMinimum, vAccuracyRandomMaximum);

										police2Shotgunner.WillDoDrivebys = true;

										police2Driver.SetPathfinding(true, true, true);
										police2Shotgunner.SetPathfinding(true, true, true);

										police2Shotgunner.Task.FightAgainstHatedTargets(100f);
										police2Shotgunner.Task.AlwaysKeepTask = true;

										police2.SirenActive = true;
										ListOfPoliceCars.Add(police2);
										police2Driver.Task.DriveTo(Game.LocalPlayer.Character.Position.Around(0.5f), 25f, false);

										break;
									case 3:
										Vehicle police3 = World.CreateVehicle(new Model(2667966721u), Game.LocalPlayer.Character.Position.Around(100f));
										police3.PlaceOnNextStreetProperly();
										police3.Repair();
										Ped police3Driver = police3.CreatePedOnSeat(VehicleSeat.Driver, new Model(2776029317u));
										Ped police3Shotgunner = police3.CreatePedOnSeat(VehicleSeat.RightFront, new Model(2776029317u));

										police3Driver.Weapons.Select(Weapon.Handgun_Glock);
										police3Driver.BlockWeaponSwitching = true;
										police3Shotgunner.Weapons.Select(Weapon.Handgun_Glock);
										police3Shotgunner.BlockWeaponSwitching = true;

										police3Driver.RelationshipGroup = RelationshipGroup.Cop;
										police3Shotgunner.RelationshipGroup = RelationshipGroup.Cop;

										police3Driver.Accuracy = rnd.Next(vAccuracyRandomMinimum, vAccuracyRandomMaximum);
										police3Shotgunner.Accuracy = rnd.Next(vAccuracyRandomMinimum, vAccuracyRandomMaximum);

										police3Shotgunner.WillDoDrivebys = true;

										police3Driver.SetPathfinding(true, true, true);
										police3Shotgunner.SetPathfinding(true, true, true);

										police3Shotgunner.Task.FightAgainstHatedTargets(100f);
										police3Shotgunner.Task.AlwaysKeepTask = true;

										police3.SirenActive = true;
										ListOfPoliceCars.Add(police3);
										police3Driver.Task.DriveTo(Game.LocalPlayer.Character.Position.Around(0.5f), 25f, false);
										break;
									case 4:
										Vehicle police4 = World.CreateVehicle(new Model(3944882114u), Game.LocalPlayer.Character.Position.Around(100f));
										police4.PlaceOnNextStreetProperly();
										police4.Repair();
										Ped police4Driver = police4.CreatePedOnSeat(VehicleSeat.Driver, new Model(2776029317u));
										Ped police4Shotgunner = police4.CreatePedOnSeat(VehicleSeat.RightFront, new Model(2776029317u));
										Ped police4LeftRear = police4.CreatePedOnSeat(VehicleSeat.LeftRear, new Model(2776029317u));
										Ped police4RightRear = police4.CreatePedOnSeat(VehicleSeat.RightRear, new Model(2776029317u));


										police4Driver.Weapons.Select(Weapon.Rifle_M4);
										police4Driver.BlockWeaponSwitching = true;
										police4Shotgunner.Weapons.Select(Weapon.Rifle_M4);
										police4Shotgunner.BlockWeaponSwitching = true;
										police4LeftRear.Weapons.Select(Weapon.Rifle_M4);
										police4LeftRear.BlockWeaponSwitching = true;
										police4RightRear.Weapons.Select(Weapon.Rifle_M4);
										police4RightRear.BlockWeaponSwitching = true;

										police4Driver.RelationshipGroup = RelationshipGroup.Cop;
										police4Shotgunner.RelationshipGroup = RelationshipGroup.Cop;
										police4LeftRear.RelationshipGroup = RelationshipGroup.Cop;
										police4RightRear.RelationshipGroup = RelationshipGroup.Cop;

										police4Driver.Accuracy = rnd.Next(vAccuracyRandomMinimum, vAccuracyRandomMaximum);
										police4Shotgunner.Accuracy = rnd.Next(vAccuracyRandomMinimum, vAccuracyRandomMaximum);
										police4LeftRear.Accuracy = rnd.Next(vAccuracyRandomMinimum, vAccuracyRandomMaximum);
										police4RightRear.Accuracy = rnd.Next(vAccuracyRandomMinimum, vAccuracyRandomMaximum);

										police4Shotgunner.WillDoDrivebys = true;
										police4LeftRear.WillDoDrivebys = true;
										police4RightRear.WillDoDrivebys = true;

										police4Driver.SetPathfinding(true, true, true);
										police4Shotgunner.SetPathfinding(true, true, true);
										police4LeftRear.SetPathfinding(true, true, true);
										police4RightRear.SetPathfinding(true, true, true);

										police4Shotgunner.Task.FightAgainstHatedTargets(100f);
										police4Shotgunner.Task.AlwaysKeepTask = true;
										police4LeftRear.Task.FightAgainstHatedTargets(100f);
										police4LeftRear.Task.AlwaysKeepTask = true;
										police4RightRear.Task.FightAgainstHatedTargets(100f);
										police4RightRear.Task.AlwaysKeepTask = true;

										police4.SirenActive = true;
										ListOfPoliceCars.Add(police4);
										police4Driver.Task.DriveTo(Game.LocalPlayer.Character.Position.Around(0.5f), 25f, false);
										break;
								}
							}
						}
						else
						{
							// While the player is in a vehicle or wanted, cars 150 units or more
							// away are deleted, and entries whose vehicle no longer exists are
							// dropped.
							for (int i = ListOfPoliceCars.Count - 1; i >= 0; i--)
							{
								if (ListOfPoliceCars[i].Exists())
								{
									if (Game.LocalPlayer.Character.Position.DistanceTo(ListOfPoliceCars[i].Position) >= 150f)
									{
										ListOfPoliceCars[i].NoLongerNeeded();
										ListOfPoliceCars[i].Delete();
										ListOfPoliceCars.RemoveAt(i);
									}
								}
								else
								{
									ListOfPoliceCars.RemoveAt(i);
								}
							}
						}
					}
					else
					{
						// At the cap, wrecked or overturned cars and cars that are off screen are
						// removed, which frees slots for new spawns on later ticks.
						for (int i = ListOfPoliceCars.Count - 1; i >= 0; i--)
						{
							if (ListOfPoliceCars[i].Exists())
							{
								if (!(ListOfPoliceCars[i].isAlive && ListOfPoliceCars[i].isOnAllWheels) || !ListOfPoliceCars[i].isOnScreen)
								{
									ListOfPoliceCars[i].Delete();
									ListOfPoliceCars.RemoveAt(i);
								}
							}
							else
							{
								ListOfPoliceCars.RemoveAt(i);
							}
						}
					}
				}

				if (vEnablePoliceHelicopter)
				{
					// Only one helicopter exists at a time; a null polmav means a new one may
					// spawn, but only while the player is on foot.
					if (polmav == null)
					{
						if (!Game.LocalPlayer.Character.isInVehicle())
						{
							Vector3 target = Game.LocalPlayer.Character.Position.Around(100f);
							// The helicopter is placed within 100 units of the player horizontally
							// but at a fixed height of 70.1, whatever the ground height.
							polmav = World.CreateVehicle(new Model(353883353), new Vector3(target.X, target.Y, 70.1f));
							Ped pilot = polmav.CreatePedOnSeat(VehicleSeat.Driver, new Model(4111764146u));
							Ped pilot1 = polmav.CreatePedOnSeat(VehicleSeat.RightFront, new Model(4111764146u));
							Ped pilot2 = polmav.CreatePedOnSeat(VehicleSeat.LeftRear, new Model(4111764146u));
							Ped pilot3 = polmav.CreatePedOnSeat(VehicleSeat.RightRear, new Model(4111764146u));
							pilot.RelationshipGroup = RelationshipGroup.Cop;
							pilot1.RelationshipGroup = RelationshipGroup.Cop;
							pilot2.RelationshipGroup = RelationshipGroup.Cop;
							pilot3.RelationshipGroup = RelationshipGroup.Cop;
							// All four crew get a fixed accuracy of 80 instead of the configured
							// range, and only the two rear crew are given rifles and drive-bys.
							pilot.Accuracy = 80;
							pilot1.Accuracy = 80;
							pilot2.Accuracy = 80;
							pilot3.Accuracy = 80;
							pilot2.Weapons.Select(Weapon.Rifle_M4);
							pilot2.BlockWeaponSwitching = true;
							pilot3.Weapons.Select(Weapon.Rifle_M4);
							pilot3.BlockWeaponSwitching = true;
							pilot2.WillDoDrivebys = true;
							pilot3.WillDoDrivebys = true;

							if (ListOfAllFightingPeds.Count != 0)
							{

								// Random.Next(0, Count) always returns a valid index, and the
								// Count check above keeps it from being called on an empty list.
								Ped pedtrack = ListOfAllFightingPeds[rnd.Next(0, ListOfAllFightingPeds.Count)];
								pilot2.Task.ShootAt(pedtrack, ShootMode.Continuous);
								pilot2.Task.AlwaysKeepTask = true;
								pilot3.Task.ShootAt(pedtrack, ShootMode.Continuous);
								pilot3.Task.AlwaysKeepTask = true;
								// Wait pauses this script for 2.5 seconds while the helicopter is
								// held frozen in place, so the rest of this tick, and the next
								// tick, are delayed by that much.
								polmav.FreezePosition = true;
								Wait(2500);
								polmav.FreezePosition = false;
								pilot.Task.DriveTo(new Vector3(pedtrack.Position.X, pedtrack.Position.Y, 60.1f), 5f, true);
								pilot.Task.AlwaysKeepTask = true;
							}
							else
							{
								polmav.FreezePosition = true;
								Wait(2500);
								polmav.FreezePosition = false;
								pilot.Task.DriveTo(new Vector3(Vector3.RandomXY().X, Vector3.RandomXY().Y, 60.1f), 20f, true);
							}
						}
					}
					else
					{

						// Removes the helicopter only when it still exists, is dead and can no
						// longer be flown, which lets a new one spawn on a later tick.
						if (polmav.Exists() && !polmav.isAlive && !polmav.isDriveable)
						{
							polmav.Delete();
							polmav = null;
						}
					}
				}
			}
		}

		/// <summary>
		/// Ctrl+B toggles chaos mode. Turning it off deletes the helicopter, every recruited ped
		/// and every police car the script spawned, and turns off mad drivers. Turning it on only
		/// sets the flags, so recruiting starts on the next tick.
		/// </summary>
		private void Main_KeyDown(object sender, KeyEventArgs e)
		{
			if(e.Key == Keys.B && e.Control)
			{
				if(AllowChaos)
                {
					ShowMessage("Stopped ChaosIV and cleaning up...", 2000);
					AllowChaos = false;
					Game.MadDrivers = false;

					if (polmav != null)
					{
						if (polmav.Exists())
						{
							polmav.Delete();
							polmav = null;
						}
					}

					// Each recruit loses its mission flag before deletion; entries whose ped no
					// longer exists are simply dropped, so both lists end up empty.
					if (ListOfAllFightingPeds.Count != 0)
					{
						for (int i = ListOfAllFightingPeds.Count - 1; i >= 0; i--)
						{
							if (ListOfAllFightingPeds[i].Exists())
							{
								ListOfAllFightingPeds[i].CowerInsteadOfFleeing = false;
								ListOfAllFightingPeds[i].isRequiredForMission = false;
								ListOfAllFightingPeds[i].NoLongerNeeded();
								ListOfAllFightingPeds[i].Delete();
								ListOfAllFightingPeds.RemoveAt(i);
							}
							else
							{
								ListOfAllFightingPeds.RemoveAt(i);
							}
						}
					}

					if (ListOfPoliceCars.Count != 0)
					{
						for (int i = ListOfPoliceCars.Count - 1; i >= 0; i--)
						{
							if (ListOfPoliceCars[i].Exists())
							{
								ListOfPoliceCars[i].NoLongerNeeded();
								ListOfPoliceCars[i].Delete();
								ListOfPoliceCars.RemoveAt(i);
							}
							else
							{
								ListOfPoliceCars.RemoveAt(i);
							}
						}
					}
				}
				else
                {
					ShowMessage("Started ChaosIV!!!", 2000);
					AllowChaos = true;
					Game.MadDrivers = true;
				}
			}
		}

        #region ChaosIV Functions
        /// <summary>
        /// Pairs a map blip with a ground checkpoint; Main_Tick reads the checkpoint's colour to
        /// decide which frenzy type the location starts.
        /// </summary>
        private struct BlipWithMarker
        {
            public Blip blip { get; set; }
            public Checkpoint marker { get; set; }
            public bool completed { get; set; }
        }

        /// <summary>
        /// None means no frenzy is running; the other values choose the intro text, HUD counter and
        /// pass rule.
        /// </summary>
        private enum FrenzyType
        {
            None,
            KillPeds,
            KillCops,
            KillMostPeds
        };

        /// <summary>
        /// Chooses which banner the draw handler shows; TextHidingTimer sets it back to None after
        /// 7.5 seconds.
        /// </summary>
        private enum FrenzyState
        {
            None,
            Passed,
            Failed,
            CopKilla,
            Multiplier
        };

        /// <summary>
        /// Selects the warning message drawn while ChallengeActive is set; None draws nothing.
        /// </summary>
        private enum WarningType
        {
            None,
            Water,
            Vehicle
        };

        private WarningType warningType = WarningType.None;
        private FrenzyType currentEvent = FrenzyType.None;
        private FrenzyState currentState = FrenzyState.None;
        /// <summary>
        /// Set and cleared only by Ctrl+B in Main_KeyDown; it gates the whole chaos section of
        /// Main_Tick.
        /// </summary>
        private bool AllowChaos;
        /// <summary>
        /// Gates the banner layer of the draw handler; set when a banner starts and cleared by
        /// TextHidingTimer or by player death.
        /// </summary>
        private bool AllowDrawing;

        private static int rawPlayerID = GTA.Native.Function.Call<int>("GET_PLAYER_ID");
        private static int PlayerID = GTA.Native.Function.Call<int>("CONVERT_INT_TO_PLAYERINDEX", rawPlayerID);
        private bool ChallengeActive;
        /// <summary>
        /// Latches that make the cop banner and each multiplier sound play once, even when the same
        /// count is seen again.
        /// </summary>
        private bool SoundTemp;
        private bool SoundTemp2;
        private Random rnd;
        /// <summary>
        /// Points added per ordinary kill; starts at 1, is raised by the points-frenzy thresholds
        /// and is reset to 1 when such a frenzy ends or the player dies.
        /// </summary>
        private int multiplier = 1;
        private int warningTime = 3;

        private Font TextFont;
        private Font TextFontBigger;
        private Font TextFontEvenBigger;

        /// <summary>
        /// Gates kill counting, the countdown and the HUD; set on reaching a checkpoint and cleared
        /// on pass, fail or player death.
        /// </summary>
        private bool KillFrenzyActive;
        private int currentMarkerIndex;
        /// <summary>
        /// Remaining frenzy time, lowered by one each second in CountdownTimer_Tick and read by
        /// Main_Tick to end the frenzy.
        /// </summary>
        private int timeInSeconds;
        private int pedsToKill;
        private int copsToKill;
        private int killedPeds;
        private int killedCops;

        /// <summary>
        /// Entity lists owned by this script. The checkpoints are rebuilt after each frenzy, and
        /// peds and cars are added when spawned or recruited and removed on despawn or Ctrl+B.
        /// </summary>
        private List<BlipWithMarker> ListOfKillFrenzyLocations;
        private List<Ped> ListOfAllFightingPeds;
        private List<Vehicle> ListOfPoliceCars;

        /// <summary>
        /// The single police helicopter; null means none exists and a new one may spawn.
        /// </summary>
        private Vehicle polmav;

        private Texture killFrenzySprite;
        private Texture timerSprite;
        private Texture timerWarningSprite;

        // Settings start

        private int vInterval;
        /// <summary>
        /// Copies of the settings read once in the constructor; changing the settings file takes
        /// effect only when the script is loaded again.
        /// </summary>
        private int vMaxFightingPeds;
        private int vMaxPoliceCars;
        private float vMaxRangeBeforePedsWillDespawn;
        private bool vDeadPedsWillDisappear;
        private bool vEnableRandomExplosions;
        private float vExplosionRange;
        private bool vEnablePoliceHelicopter;
        private bool vEnableExtraPoliceCars;
        private bool vEnableKillFrenzys;
        private int vGeneralVolume;

        private bool vAllPedsHaveWeapons;
        private bool vAlwaysDiesOnLowHealth;
        private bool vCanSwitchWeapons;
        private bool vCowerInsteadOfFleeing;
        private bool vWillDoDrivebys;
        private bool vWillUseCarsInCombat;
        private bool vWillAlsoAttackPlayer;

        private bool vCanHaveDesertEagle;
        private bool vCanHaveGlock;
        private bool vCanHaveRocketLauncher;
        private bool vCanHaveAK47;
        private bool vCanHaveM4;
        private bool vCanHaveShotgunBaretta;
        private bool vCanHaveBasicShotgun;
        private bool vCanHaveMP5;
        private bool vCanHaveUZI;
        private bool vCanHaveBasicSniperRifle;
        private bool vCanHaveM40A1SniperRifle;
        private bool vCanHaveGrenade;
        private bool vCanHaveMolotov;
        private bool vCanHaveBaseballBat;
        private bool vCanHaveKnife;

        private int vAccuracyRandomMinimum;
        private int vAccuracyRandomMaximum;
        private int vArmorRandomMinimum;
        private int vArmorRandomMaximum;
        private int vRExplosionsRandomMinimum;
        private int vRExplosionsRandomMaximum;
        private int vRExplosionsRandomTriggerAt;
        private int vPoliceCarsRandomMinimum;
        private int vPoliceCarsRandomMaximum;
        private int vPoliceCarsRandomSpawnAt;

        // Settings end

        // Sound Variables start

        private int _30PeopleDown;
        /// <summary>
        /// BASS stream handles filled by SetupSounds and played with BASS_ChannelPlay when the
        /// matching event happens.
        /// </summary>
        private int _60PeopleDown;
        private int _90PeopleDown;
        private int _120PeopleDown;
        private int _150PeopleDown;
        private int _CopKilla;
        private int _FrenzyFail;
        private int _FrenzyPassed;
        private int _KillFrenzy;

        // Sound Variables end

        private Timer CountdownTimer;
        /// <summary>
        /// One-shot banner timer: it stops itself in its tick, and each new banner calls Start
        /// again.
        /// </summary>
        private Timer TextHidingTimer;
        private Timer WarningTimer;
        #endregion

        #region Methods

        /// <summary>
        /// Creates a map blip at the target and applies every display option before returning it;
        /// SetupKillFrenzyLocations uses it for each location.
        /// </summary>
        private Blip BlipObj(Vector3 target, BlipColor blipColor, BlipDisplay blipDisplay, BlipIcon blipIcon, bool showOnlyWhenNear, string name)
        {
            Blip newBlip = Blip.AddBlip(target);
            newBlip.Color = blipColor;
            newBlip.Display = blipDisplay;
            newBlip.Icon = blipIcon;
            newBlip.ShowOnlyWhenNear = showOnlyWhenNear;
            newBlip.Name = name;

            return newBlip;
        }

        /// <summary>
        /// Prints text on screen at once through a game native, for time milliseconds; the default
        /// is one second.
        /// </summary>
        private void ShowMessage(string text, int time = 1000)
        {
            Function.Call("PRINT_STRING_WITH_LITERAL_STRING_NOW", "STRING", text, time, 1);
        }

        private string DoFormat(string myString)
        {
            return string.Format("{0:00:00}", myString);
        }

        /// <summary>
        /// Formats seconds as minutes and seconds, for example 75 gives "01:15". The mm field wraps
        /// every hour, so 3600 also gives "00:00".
        /// </summary>
        private string ConvertToTimeFormat(int seconds)
        {
            return TimeSpan.FromSeconds(seconds).ToString(@"mm\:ss");
        }

        private decimal FindDifference(decimal nr1, decimal nr2)
        {
            return Math.Abs(nr1 - nr2);
        }

        /// <summary>
        /// Inclusive at both ends and accepts the bounds in either order, so IsBetween(80, 100, 80)
        /// and IsBetween(100, 80, 100) are both true.
        /// </summary>
        private bool IsBetween(double Value, double bound1, double bound2)
        {
            return Value >= Math.Min(bound1, bound2) && Value <= Math.Max(bound1, bound2);
        }

        #endregion


        #region Event Handling

        private void TextHidingTimer_Tick(object sender, EventArgs e)
        {
            // Stopping first makes this a single firing, and clearing both fields hides the banner
            // and the frenzy intro together.
            TextHidingTimer.Stop();
            currentState = FrenzyState.None;
            AllowDrawing = false;
        }

        private void CountdownTimer_Tick(object sender, EventArgs e)
        {
            // Counts down only during a frenzy and stops the timer at zero, which Main_Tick then
            // treats as the end of the frenzy; the next frenzy start restarts it.
            if (KillFrenzyActive)
            {
                if (timeInSeconds != 0)
                {
                    timeInSeconds -= 1;
                }
                else
                {
                    CountdownTimer.Stop();
                }
            }
        }

        /// <summary>
        /// While chaos mode is on, lowers warningTime by one per tick (3, 2, 1, 0); on the tick
        /// after zero it resets to 3 and stops.
        /// </summary>
        private void WarningTimer_Tick(object sender, EventArgs e)
		{
			if (AllowChaos)
			{
				if (warningTime != 0)
                {
					warningTime -= 1;
                }
                else
                {
					warningTime = 3;
					WarningTimer.Stop();
				}
			}
		}

		#endregion

		#region Setup Stuff
		/// <summary>
		/// Builds ten locations: four DarkRed (peds), three DarkTurquoise (cops) and three White
		/// (points), each with a blip of matching colour and a 1.5-size checkpoint dropped to
		/// ground level. It appends without clearing, so it relies on the list being empty first,
		/// as DeleteKillFrenzyLocations leaves it when each frenzy starts.
		/// </summary>
		private void SetupKillFrenzyLocations()
        {
			BlipWithMarker city1 = default(BlipWithMarker);
			city1.blip = BlipObj(new Vector3(10.19f, 1048.75f, 14.73f), BlipColor.Red, BlipDisplay.MarkerOnly, BlipIcon.Building_MpMansion, true, "Kill Frenzy");
			city1.marker = new Checkpoint(new Vector3(10.19f, 1048.75f, 14.73f).ToGround(), Color.DarkRed, 1.5f);
			ListOfKillFrenzyLocations.Add(city1);

			BlipWithMarker city2 = default(BlipWithMarker);
			city2.blip = BlipObj(new Vector3(-1530.86f, 170.1f, 10.49f), BlipColor.Red, BlipDisplay.MarkerOnly, BlipIcon.Building_MpMansion, true, "Kill Frenzy");
			city2.marker = new Checkpoint(new Vector3(-1530.86f, 170.1f, 10.49f).ToGround(), Color.DarkRed, 1.5f);
			ListOfKillFrenzyLocations.Add(city2);

			BlipWithMarker city3 = default(BlipWithMarker);
			city3.blip = BlipObj(new Vector3(824.88f, 1834.09f, 36.64f), BlipColor.Red, BlipDisplay.MarkerOnly, BlipIcon.Building_MpMansion, true, "Kill Frenzy");
			city3.marker = new Checkpoint(new Vector3(824.88f, 1834.09f, 36.64f).ToGround(), Color.DarkRed, 1.5f);
			ListOfKillFrenzyLocations.Add(city3);

			BlipWithMarker city4 = default(BlipWithMarker);
			city4.blip = BlipObj(new Vector3(1452.03f, 209.62f, 26.3f), BlipColor.Red, BlipDisplay.MarkerOnly, BlipIcon.Building_MpMansion, true, "Kill Frenzy");
			city4.marker = new Checkpoint(new Vector3(1452.03f, 209.62f, 26.3f).ToGround(), Color.DarkRed, 1.5f);
			ListOfKillFrenzyLocations.Add(city4);

			BlipWithMarker city5 = default(BlipWithMarker);
			city5.blip = BlipObj(new Vector3(-267.09f, -17.06f, 14.66f), BlipColor.Blue, BlipDisplay.MarkerOnly, BlipIcon.Building_MpMansion, true, "Kill Frenzy");
			city5.marker = new Checkpoint(new Vector3(-267.09f, -17.06f, 14.66f).ToGround(), Color.DarkTurquoise, 1.5f);
			ListOfKillFrenzyLocations.Add(city5);

			BlipWithMarker city6 = default(BlipWithMarker);
			city6.blip = BlipObj(new Vector3(924.42f, 585.36f, 22.28f), BlipColor.Blue, BlipDisplay.MarkerOnly, BlipIcon.Building_MpMansion, true, "Kill Frenzy");
			city6.marker = new Checkpoint(new Vector3(924.42f, 585.36f, 22.28f).ToGround(), Color.DarkTurquoise, 1.5f);
			ListOfKillFrenzyLocations.Add(city6);

			BlipWithMarker city7 = default(BlipWithMarker);
			city7.blip = BlipObj(new Vector3(-1819.03f, -696.8f, 2.86f), BlipColor.Blue, BlipDisplay.MarkerOnly, BlipIcon.Building_MpMansion, true, "Kill Frenzy");
			city7.marker = new Checkpoint(new Vector3(-1819.03f, -696.8f, 2.86f).ToGround(), Color.DarkTurquoise, 1.5f);
			ListOfKillFrenzyLocations.Add(city7);

			BlipWithMarker city8 = default(BlipWithMarker);
			city8.blip = BlipObj(new Vector3(-1012.37f, 1866.77f, 22.41f), BlipColor.White, BlipDisplay.MarkerOnly, BlipIcon.Building_MpMansion, true, "Kill Frenzy");
			city8.marker = new Checkpoint(new Vector3(-1012.37f, 1866.77f, 22.41f).ToGround(), Color.White, 1.5f);
			ListOfKillFrenzyLocations.Add(city8);

			BlipWithMarker city9 = default(BlipWithMarker);
			city9.blip = BlipObj(new Vector3(961.32f, -421.3f, 15.54f), BlipColor.White, BlipDisplay.MarkerOnly, BlipIcon.Building_MpMansion, true, "Kill Frenzy");
			city9.marker = new Checkpoint(new Vector3(961.32f, -421.3f, 15.54f).ToGround(), Color.White, 1.5f);
			ListOfKillFrenzyLocations.Add(city9);

			BlipWithMarker city10 = default(BlipWithMarker);
			city10.blip = BlipObj(new Vector3(-425.13f, 1242.44f, 18.93f), BlipColor.White, BlipDisplay.MarkerOnly, BlipIcon.Building_MpMansion, true, "Kill Frenzy");
			city10.marker = new Checkpoint(new Vector3(-425.13f, 1242.44f, 18.93f).ToGround(), Color.White, 1.5f);
			ListOfKillFrenzyLocations.Add(city10);
		}

		/// <summary>
		/// Walks the list backwards, deleting each blip that still exists and disabling each
		/// checkpoint, and ends with the list empty.
		/// </summary>
		private void DeleteKillFrenzyLocations()
        {
			for (int i = ListOfKillFrenzyLocations.Count - 1; i >= 0; i--)
			{
				if (ListOfKillFrenzyLocations[i].blip.Exists())
				{
					ListOfKillFrenzyLocations[i].blip.Delete();
				}

				ListOfKillFrenzyLocations[i].marker.Disable();
				ListOfKillFrenzyLocations.RemoveAt(i);
			}
		}

		/// <summary>
		/// Each sound is opened as a BASS stream from the audio folder; BASS_STREAM_PRESCAN scans
		/// the whole file on open so that its length is known exactly.
		/// </summary>
		private void SetupSounds()
        {
			_30PeopleDown = Bass.BASS_StreamCreateFile(DataFolder + "\\Audio\\30PeopleDown.wav", 0, 0, BASSFlag.BASS_STREAM_PRESCAN);
			_60PeopleDown = Bass.BASS_StreamCreateFile(DataFolder + "\\Audio\\60PeopleDown.wav", 0, 0, BASSFlag.BASS_STREAM_PRESCAN);
			_90PeopleDown = Bass.BASS_StreamCreateFile(DataFolder + "\\Audio\\90PeopleDown.wav", 0, 0, BASSFlag.BASS_STREAM_PRESCAN);
			_120PeopleDown = Bass.BASS_StreamCreateFile(DataFolder + "\\Audio\\120PeopleDown.wav", 0, 0, BASSFlag.BASS_STREAM_PRESCAN);
			_150PeopleDown = Bass.BASS_StreamCreateFile(DataFolder + "\\Audio\\150PeopleDown.wav", 0, 0, BASSFlag.BASS_STREAM_PRESCAN);
			_CopKilla = Bass.BASS_StreamCreateFile(DataFolder + "\\Audio\\CopKilla.wav", 0, 0, BASSFlag.BASS_STREAM_PRESCAN);
			_FrenzyFail = Bass.BASS_StreamCreateFile(DataFolder + "\\Audio\\FrenzyFail.wav", 0, 0, BASSFlag.BASS_STREAM_PRESCAN);
			_FrenzyPassed = Bass.BASS_StreamCreateFile(DataFolder + "\\Audio\\FrenzyPassed.wav", 0, 0, BASSFlag.BASS_STREAM_PRESCAN);
			_KillFrenzy = Bass.BASS_StreamCreateFile(DataFolder + "\\Audio\\KillFrenzy.wav", 0, 0, BASSFlag.BASS_STREAM_PRESCAN);
		}

		/// <summary>
		/// Maps a 0..100 volume onto BASS's 0.0..1.0 range, for example 30 gives 0.3, and applies
		/// it to every stream handle created in SetupSounds.
		/// </summary>
		private void SetVolume(int Volume)
        {
			Bass.BASS_ChannelSetAttribute(_30PeopleDown, BASSAttribute.BASS_ATTRIB_VOL, (float)Volume / 100);
			Bass.BASS_ChannelSetAttribute(_60PeopleDown, BASSAttribute.BASS_ATTRIB_VOL, (float)Volume / 100);
			Bass.BASS_ChannelSetAttribute(_90PeopleDown, BASSAttribute.BASS_ATTRIB_VOL, (float)Volume / 100);
			Bass.BASS_ChannelSetAttribute(_120PeopleDown, BASSAttribute.BASS_ATTRIB_VOL, (float)Volume / 100);
			Bass.BASS_ChannelSetAttribute(_150PeopleDown, BASSAttribute.BASS_ATTRIB_VOL, (float)Volume / 100);
			Bass.BASS_ChannelSetAttribute(_CopKilla, BASSAttribute.BASS_ATTRIB_VOL, (float)Volume / 100);
			Bass.BASS_ChannelSetAttribute(_FrenzyFail, BASSAttribute.BASS_ATTRIB_VOL, (float)Volume / 100);
			Bass.BASS_ChannelSetAttribute(_FrenzyPassed, BASSAttribute.BASS_ATTRIB_VOL, (float)Volume / 100);
			Bass.BASS_ChannelSetAttribute(_KillFrenzy, BASSAttribute.BASS_ATTRIB_VOL, (float)Volume / 100);
		}
		#endregion
	}
}
