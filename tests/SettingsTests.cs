/*
 * Checks GameSettings loading, saving and resetting, and SyncShareData's text format, through
 * PlayerPrefs and its PlayerPrefs.json file. The tests share GameSettings' static state, and the
 * assembly-wide attribute in SceneTest.cs keeps them from running in parallel. Loading is tested
 * in a separate collectible AssemblyLoadContext, because the static constructor in the default
 * context has already run.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Loader;
using System.Text.Json;
using GameCore;
using UnityEngine;
using Xunit;
using 귤;

public class SettingsTests
{
    [Fact]
    public void GameSettingsLoadStoredValuesWithFallbacks()
    {
        // Each stored string is valid, malformed or empty, so the getters below show which keys
        // fall back to a default.
        PlayerPrefs.SetString(GameSettings.KeyMoney, "1234");
        PlayerPrefs.SetString(GameSettings.KeyOwnedVehicles, "car1,car2");
        PlayerPrefs.SetString(GameSettings.KeyOwnedItems, "");
        PlayerPrefs.SetString(GameSettings.KeySoundVolume, "0.5");
        PlayerPrefs.SetString(GameSettings.KeyMusicVolume, "loud");
        PlayerPrefs.SetString(GameSettings.KeyPlayerName, "Bob");
        PlayerPrefs.SetString(GameSettings.KeySelectedVehicle, "");
        PlayerPrefs.SetString(GameSettings.KeyRating, "bad");
        PlayerPrefs.SetString(GameSettings.KeyRaceCount, "");
        PlayerPrefs.SetString(GameSettings.KeySelectedTrack, "3");
        PlayerPrefs.SetString(GameSettings.KeyFirstLaunch, "0");
        PlayerPrefs.SetString(GameSettings.KeyAlternateControls, "1");
        PlayerPrefs.SetString(GameSettings.KeyEffectsEnabled, "2");
        // First use, as when the game starts: a fresh load of the game's assembly runs GameSettings'
        // static constructor, which loads the stored values.
        Type fresh = new AssemblyLoadContext("start", true).LoadFromAssemblyPath(typeof(GameSettings).Assembly.Location).GetType("GameCore.GameSettings");
        // Calls a parameterless static getter on the fresh type through reflection. The results
        // come back boxed.
        object Get(string name) => fresh.GetMethod(name).Invoke(null, null);

        Assert.Equal(1234, Get("GetMoney"));
        // car1,car2 gains moto4 at the end. The loud, empty, bad and empty strings fall back to 1,
        // moto4, 0 and 0, and 2 reads as false for effects.
        Assert.Equal(new List<string> { "car1", "car2", "moto4" }, Get("GetOwnedVehicles"));
        Assert.Empty((List<string>)Get("GetOwnedItems"));
        Assert.Equal(0.5f, Get("GetSoundVolume"));
        Assert.Equal(1f, Get("GetMusicVolume"));
        Assert.Equal("Bob", Get("GetPlayerName"));
        Assert.Equal("moto4", Get("GetSelectedVehicle"));
        Assert.Equal(0, Get("GetRating"));
        Assert.Equal(0, Get("GetRaceCount"));
        Assert.Equal(3, Get("GetSelectedTrack"));
        Assert.Equal(false, Get("IsFirstLaunch"));
        Assert.Equal(true, Get("GetAlternateControls"));
        Assert.Equal(false, Get("GetEffectsEnabled"));
    }

    [Fact]
    public void GameSettingsSaveWritesEveryKeyToTheFile()
    {
        GameSettings.SetFirstLaunch(true);
        GameSettings.SetMoney(777);
        GameSettings.SetMusicVolume(0.25f);
        GameSettings.SetOwnedItems(new List<string> { "a", "b" });
        GameSettings.SetPlayerName("Ann");
        GameSettings.SetEffectsEnabled(true);
        GameSettings.Save();

        Dictionary<string, string> file = JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText("PlayerPrefs.json"));
        // The file is expected to hold 14 keys, with numbers and flags stored as text and lists
        // comma-joined.
        Assert.Equal(14, file.Count);
        Assert.Equal("777", file[GameSettings.KeyMoney]);
        Assert.Equal("0.25", file[GameSettings.KeyMusicVolume]);
        Assert.Equal("a,b", file[GameSettings.KeyOwnedItems]);
        Assert.Equal("Ann", file[GameSettings.KeyPlayerName]);
        Assert.Equal("0", file[GameSettings.KeyFirstLaunch]);
        Assert.Equal("1", file[GameSettings.KeyEffectsEnabled]);
        Assert.Equal("25", file[GameSettings.KeyVersion]);
    }

    [Fact]
    public void ResetToDefaultsKeepsControlsAndEffects()
    {
        GameSettings.SetMoney(5);
        GameSettings.SetOwnedVehicles(new List<string> { "car1" });
        GameSettings.SetAlternateControls(true);
        GameSettings.SetEffectsEnabled(false);
        // Reset restores money and owned vehicles, while the alternate-controls and effects flags
        // keep the values set just before.
        GameSettings.ResetToDefaults();
        Assert.Equal(36363636, GameSettings.GetMoney());
        Assert.Equal(new List<string> { "moto4" }, GameSettings.GetOwnedVehicles());
        Assert.True(GameSettings.GetAlternateControls());
        Assert.False(GameSettings.GetEffectsEnabled());
    }

    [Fact]
    public void SyncShareDataSerializesProgress()
    {
        GameSettings.SetMoney(100);
        GameSettings.SetOwnedVehicles(new List<string> { "moto4", "car2" });
        GameSettings.SetOwnedItems(new List<string> { "a", "b" });
        GameSettings.SetRating(7);
        GameSettings.SetRaceCount(3);
        // Entries are key:value pairs joined by !, with lists comma-joined. Money goes under 5,
        // vehicles under 6, items under 7, rating under 11 and race count under 13.
        Assert.Equal("5:100!6:moto4,car2!7:a,b!11:7!13:3", System.Text.Encoding.UTF8.GetString(SyncShareData.Serialize()));
    }

    [Fact]
    public void SyncShareDataParsesAndAppliesProgress()
    {
        // The malformed entries bad and 1:2:3 are skipped without failing the parse.
        Assert.True(SyncShareData.Parse(System.Text.Encoding.UTF8.GetBytes("5:250!6:x,y,z!bad!1:2:3!7:p!11:4!13:9")));
        Assert.Equal(250, SyncShareData.money);
        // itemCount is expected to match the three-name key-6 list, not the single-name key-7
        // list.
        Assert.Equal(3, SyncShareData.itemCount);

        SyncShareData.Apply();
        Assert.Equal(250, GameSettings.GetMoney());
        Assert.Equal(new List<string> { "x", "y", "z" }, GameSettings.GetOwnedVehicles());
        Assert.Equal(new List<string> { "p" }, GameSettings.GetOwnedItems());
        Assert.Equal(4, GameSettings.GetRating());
        Assert.Equal(9, GameSettings.GetRaceCount());
        // Apply is expected to write money through to PlayerPrefs as well as to GameSettings.
        Assert.Equal("250", PlayerPrefs.GetString(GameSettings.KeyMoney));
    }
}
