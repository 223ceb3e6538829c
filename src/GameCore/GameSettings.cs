/*
 * Holds the player's settings and progress in static fields, each read and written through a
 * getter/setter pair. The static constructor gives every field its default value, then Load
 * replaces each one from PlayerPrefs, and finally the default vehicle is added to the owned list
 * if the stored list lacks it. Save writes every field back as a string under its numeric key and
 * then flushes PlayerPrefs. ResetToDefaults changes memory only, so nothing persists until Save is
 * called.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using 귤;

namespace GameCore
{
public static class GameSettings
{
	public const float DefaultSoundVolume = 1f;
	public const float DefaultMusicVolume = 1f;
	public const bool DefaultFirstLaunch = true;
	public const bool DefaultEffectsEnabled = true;
	public const bool DefaultAlternateControls = false;
	public const int DefaultRange = 750;
	public const string DefaultVehicle = "moto4";
	public const string DefaultPlayerName = "Player";
	public const int DefaultSelectedTrack = -1;
	/// <summary>
	/// Every setting is stored under its own short string key. Changing a key makes existing saved
	/// data unreachable under the new key.
	/// </summary>
	public const string KeyVersion = "1";
	public const string KeyFirstLaunch = "2";
	public const string KeySoundVolume = "3";
	public const string KeyMusicVolume = "4";
	public const string KeyMoney = "5";
	public const string KeyOwnedVehicles = "6";
	public const string KeyOwnedItems = "7";
	public const string KeySelectedVehicle = "8";
	public const string KeyPlayerName = "9";
	public const string KeyEffectsEnabled = "10";
	public const string KeyRating = "11";
	public const string KeySelectedTrack = "12";
	public const string KeyRaceCount = "13";
	public const string KeyAlternateControls = "14";
	private static float soundVolume;
	private static float musicVolume;
	private static List<string> ownedVehicles;
	private static List<string> ownedItems;
	private static string selectedVehicle;
	private static string playerName;
	private static int money;
	private static int rating;
	private static int raceCount;
	private static int selectedTrack;
	private static bool firstLaunch;
	private static bool alternateControls;
	private static bool effectsEnabled;
	
	/// <summary>
	/// Runs once, on first access to any member of the class. That is why the empty Initialize can
	/// be called just to force loading early.
	/// </summary>
	static GameSettings()
	{
		SetSoundVolume(DefaultSoundVolume);
		SetMusicVolume(DefaultMusicVolume);
		SetFirstLaunch(DefaultFirstLaunch);
		SetAlternateControls(DefaultAlternateControls);
		// The same starting money value appears in ResetToDefaults and as the second argument in
		// ReadPrefs. Keep all three in step.
		SetMoney(36363636);
		SetSelectedVehicle(DefaultVehicle);
		SetPlayerName(DefaultPlayerName);
		SetEffectsEnabled(DefaultEffectsEnabled);
		SetRating(0);
		SetRaceCount(0);
		SetSelectedTrack(DefaultSelectedTrack);
		SetOwnedVehicles(new List<string>());
		SetOwnedItems(new List<string>());
		// Load sets every field again, so the values assigned above remain only where ReadPrefs
		// passes them back through its second arguments.
		Load();
		// Guarantees the default vehicle is owned whatever list was loaded, even an empty one.
		if(false == GetOwnedVehicles().Contains(DefaultVehicle))
		{
			GetOwnedVehicles().Add(DefaultVehicle);
		}
	}
	
	/// <summary>
	/// Intentionally empty. Calling it only triggers the static constructor, and with it the
	/// PlayerPrefs load, at a moment the caller chooses.
	/// </summary>
	public static void Initialize()
	{
	}
	
	public static void SetSoundVolume(float value)
	{
		soundVolume = value;
	}
	
	public static float GetSoundVolume()
	{
		return soundVolume;
	}
	
	public static void SetMusicVolume(float value)
	{
		musicVolume = value;
	}
	
	public static float GetMusicVolume()
	{
		return musicVolume;
	}
	
	public static void SetOwnedVehicles(List<string> value)
	{
		ownedVehicles = value;
	}
	
	/// <summary>
	/// Returns the live list rather than a copy. Adding to it changes the settings directly, and
	/// the change is stored on the next Save.
	/// </summary>
	public static List<string> GetOwnedVehicles()
	{
		return ownedVehicles;
	}
	
	public static void SetOwnedItems(List<string> value)
	{
		ownedItems = value;
	}
	
	public static List<string> GetOwnedItems()
	{
		return ownedItems;
	}
	
	public static void SetSelectedVehicle(string value)
	{
		selectedVehicle = value;
	}
	
	public static string GetSelectedVehicle()
	{
		return selectedVehicle;
	}
	
	public static void SetPlayerName(string value)
	{
		playerName = value;
	}
	
	public static string GetPlayerName()
	{
		return playerName;
	}
	
	public static void SetMoney(int value)
	{
		money = value;
	}
	
	public static int GetMoney()
	{
		return money;
	}
	
	public static void SetRating(int value)
	{
		rating = value;
	}
	
	public static int GetRating()
	{
		return rating;
	}
	
	public static void SetRaceCount(int value)
	{
		raceCount = value;
	}
	
	public static int GetRaceCount()
	{
		return raceCount;
	}
	
	public static void SetSelectedTrack(int value)
	{
		selectedTrack = value;
	}
	
	public static int GetSelectedTrack()
	{
		return selectedTrack;
	}
	
	public static void SetFirstLaunch(bool value)
	{
		firstLaunch = value;
	}
	
	public static bool IsFirstLaunch()
	{
		return firstLaunch;
	}
	
	public static void SetAlternateControls(bool value)
	{
		alternateControls = value;
	}
	
	public static bool GetAlternateControls()
	{
		return alternateControls;
	}
	
	public static void SetEffectsEnabled(bool value)
	{
		effectsEnabled = value;
	}
	
	public static bool GetEffectsEnabled()
	{
		return effectsEnabled;
	}
	
	public static void Save()
	{
		WritePrefs();
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// Unlike the static constructor, this leaves the alternate-controls and effects flags at their
	/// current values and does not write to PlayerPrefs.
	/// </summary>
	public static void ResetToDefaults()
	{
		SetSoundVolume(DefaultSoundVolume);
		SetMusicVolume(DefaultMusicVolume);
		SetFirstLaunch(DefaultFirstLaunch);
		SetMoney(36363636);
		SetSelectedVehicle(DefaultVehicle);
		SetPlayerName(DefaultPlayerName);
		SetRating(0);
		SetRaceCount(0);
		SetSelectedTrack(DefaultSelectedTrack);
		// Fresh empty lists replace the old references, so a list obtained earlier from the
		// getters no longer reflects the settings.
		SetOwnedVehicles(new List<string>());
		SetOwnedItems(new List<string>());
		if(false == GetOwnedVehicles().Contains(DefaultVehicle))
		{
			GetOwnedVehicles().Add(DefaultVehicle);
		}
	}
	
	private static void Load()
	{
		ReadPrefs();
	}
	
	private static void ReadPrefs()
	{
		// Each setting is fetched as text with PlayerPrefs.GetString and passed to 길.귤 or 길.금
		// together with the matching default constant as the second argument.
		string versionText = PlayerPrefs.GetString(GameSettings.KeyVersion);
		int version = 길.귤(versionText, 25);
		string soundText = PlayerPrefs.GetString(GameSettings.KeySoundVolume);
		SetSoundVolume( 길.귤(soundText, DefaultSoundVolume) );
		string musicText = PlayerPrefs.GetString(GameSettings.KeyMusicVolume);
		SetMusicVolume( 길.귤(musicText, DefaultMusicVolume) );
		string vehiclesText = PlayerPrefs.GetString(GameSettings.KeyOwnedVehicles);
		SetOwnedVehicles( 길.금(vehiclesText) );
		string itemsText = PlayerPrefs.GetString(GameSettings.KeyOwnedItems);
		SetOwnedItems( 길.금(itemsText) );
		string vehicleText = PlayerPrefs.GetString(GameSettings.KeySelectedVehicle);
		SetSelectedVehicle( 길.귤(vehicleText, GameSettings.DefaultVehicle) );
		string nameText = PlayerPrefs.GetString(GameSettings.KeyPlayerName);
		SetPlayerName( 길.귤(nameText, GameSettings.DefaultPlayerName) );
		string moneyText = PlayerPrefs.GetString(GameSettings.KeyMoney);
		SetMoney( 길.귤(moneyText, 36363636) );
		string ratingText = PlayerPrefs.GetString(GameSettings.KeyRating);
		SetRating( 길.귤(ratingText, 0) );
		string raceCountText = PlayerPrefs.GetString(GameSettings.KeyRaceCount);
		SetRaceCount( 길.귤(raceCountText, 0) );
		string trackText = PlayerPrefs.GetString(GameSettings.KeySelectedTrack);
		SetSelectedTrack( 길.귤(trackText, DefaultSelectedTrack) );
		string firstLaunchText = PlayerPrefs.GetString(GameSettings.KeyFirstLaunch);
		// Booleans are stored as integers. Only the value 1 counts as true, so any other number
		// read back becomes false.
		int firstLaunchValue = 길.귤(firstLaunchText, 1);
		SetFirstLaunch(firstLaunchValue == 1);
		string controlsText = PlayerPrefs.GetString(GameSettings.KeyAlternateControls);
		int controlsValue = 길.귤(controlsText, 0);
		SetAlternateControls(controlsValue == 1);
		string effectsText = PlayerPrefs.GetString(GameSettings.KeyEffectsEnabled);
		int effectsValue = 길.귤(effectsText, 1);
		SetEffectsEnabled(effectsValue == 1);
	}
	
	private static void WritePrefs()
	{
		string versionText = 길.귤(25);
		PlayerPrefs.SetString(GameSettings.KeyVersion, versionText);
		string soundText = 길.귤(GetSoundVolume());
		PlayerPrefs.SetString(GameSettings.KeySoundVolume, soundText);
		string musicText = 길.귤(GetMusicVolume());
		PlayerPrefs.SetString(GameSettings.KeyMusicVolume, musicText);
		string vehiclesText = 길.귤(GetOwnedVehicles());
		PlayerPrefs.SetString(GameSettings.KeyOwnedVehicles, vehiclesText);
		string itemsText = 길.귤(GetOwnedItems());
		PlayerPrefs.SetString(GameSettings.KeyOwnedItems, itemsText);
		string vehicleText = 길.귤(GetSelectedVehicle());
		PlayerPrefs.SetString(GameSettings.KeySelectedVehicle, vehicleText);
		string nameText = 길.귤(GetPlayerName());
		PlayerPrefs.SetString(GameSettings.KeyPlayerName, nameText);
		string moneyText = 길.귤(GetMoney());
		PlayerPrefs.SetString(GameSettings.KeyMoney, moneyText);
		string ratingText = 길.귤(GetRating());
		PlayerPrefs.SetString(GameSettings.KeyRating, ratingText);
		string raceCountText = 길.귤(GetRaceCount());
		PlayerPrefs.SetString(GameSettings.KeyRaceCount, raceCountText);
		string trackText = 길.귤(GetSelectedTrack());
		PlayerPrefs.SetString(GameSettings.KeySelectedTrack, trackText);
		// Always writes 0 here, so once Save has run, the next load sets the first-launch flag to
		// false.
		string firstLaunchText = 길.귤(0);
		PlayerPrefs.SetString(GameSettings.KeyFirstLaunch, firstLaunchText);
		// Booleans are written as 1 or 0, which matches the == 1 checks in ReadPrefs.
		string controlsText = 길.귤(GetAlternateControls() ? 1 : 0);
		PlayerPrefs.SetString(GameSettings.KeyAlternateControls, controlsText);
		string effectsText = 길.귤(GetEffectsEnabled() ? 1 : 0);
		PlayerPrefs.SetString(GameSettings.KeyEffectsEnabled, effectsText);
	}
}
}
