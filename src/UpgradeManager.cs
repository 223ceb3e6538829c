using System;
using System.Collections.Generic;
using UnityEngine;
using 귤;
using GameCore;

public class UpgradeManager : MonoBehaviour
{   
    #region
    public enum EnUpgradeType
    {
        Speed,
        Acceleration,
        Handling,
        Braking,
        Nitro,
    }

    Dictionary<string, CarUpgradePack> upgradePacks;

    private static UpgradeManager instance = null;
    #endregion

    /// <summary>
    /// Pack names come from child GameObject names; two children with the same name make Add throw.
    /// </summary>
    void Awake()
    {
        SetInstance(this);
        upgradePacks = new Dictionary<string, CarUpgradePack>();

        List<CarUpgradePack> packs = new List<CarUpgradePack>();
        GetComponentsInChildren(packs);
        foreach (CarUpgradePack pack in packs)
        {
            upgradePacks.Add(pack.gameObject.name, pack);
        }
    }

	void Start () {
	
	}

    static void SetInstance(UpgradeManager value)
    {
        instance = value; 
    }

    public static UpgradeManager GetInstance()
    {
        return instance; 
    }

    #region COMMON FUNC
    bool ApplyPack(string packName, RoarCar car)
    {
        if (upgradePacks.ContainsKey(packName))
        {
            upgradePacks[packName].귤(car);
            return true;
        }
        return false;
    }

    public bool BuyPack(string packName, RoarCar car)
    {
        if (upgradePacks.ContainsKey(packName))
        {
            CarUpgradePack pack = upgradePacks[packName];
            // Buying needs money at least equal to the price; equal money leaves exactly zero.
            if (GameSettings.GetMoney() >= pack.acj)
            {
                pack.귤(car);
                GameSettings.SetMoney(GameSettings.GetMoney() - pack.acj);                

                // The owned list stays free of duplicates, so buying the same pack again charges
                // again without adding a second entry.
                if (!GameSettings.GetOwnedItems().Contains(packName))
                {
                    GameSettings.GetOwnedItems().Add(packName);
                }
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Prefix match on the name, so car "A" also matches packs of car "AB". A car name longer than
    /// a key never matches that key.
    /// </summary>
    List<string> GetOwnedPacks(string carName)
    {        
        List<string> result = new List<string>();
        foreach (string Key in GameSettings.GetOwnedItems())
        {
            if (String.Compare(carName, 0, Key, 0, carName.Length) == 0)
            {
                result.Add(Key);
            }
        }
        // Sorted ordinally so packs apply and are offered in name order, for example Speed1 before
        // Speed2.
        result.Sort();
        return result;
    }

    List<string> GetAvailablePacks(string carName)
    {
        List<string> result = new List<string>();
        foreach (string Key in upgradePacks.Keys)
        {
            if (String.Compare(carName, 0, Key, 0, carName.Length) == 0)
            {
                result.Add(Key);
            }
        }
        result.Sort();

        return result;
    }
    #endregion

    #region car click func
    public void ApplyOwnedPacks(RoarCar car)
    {
        List<string> owned = GetOwnedPacks(car.name);        

        foreach (string Key in owned)
        {
            ApplyPack(Key, car);
        }
    }

    public bool GetNextPack(string carName, EnUpgradeType type, ref string nextPack)
    {        
        List<string> owned = GetOwnedPacks(carName);
        List<string> available = GetAvailablePacks(carName);
                
        string typeName = type.ToString();
        // Returns the first unowned pack by name whose name contains the type name; nextPack is
        // left unchanged when none is found.
        for (int i = 0; i < available.Count; i++)
        {
            string packName = available[i];
            if (packName.Contains(typeName) && !owned.Contains(packName))
            {
                nextPack = packName;
                return true;
            }            
        }
        return false;
    }
    #endregion

    public int GetPackPrice(string packName)
    {
        if (upgradePacks.ContainsKey(packName))
        {
            CarUpgradePack pack = upgradePacks[packName];
            return pack.acj;
        }
        // Unknown packs cost 0, the same as a free pack.
        return 0;
    }
}
