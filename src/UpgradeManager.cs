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
        foreach (CarUpgradePack Temp in packs)
        {
            upgradePacks.Add(Temp.gameObject.name, Temp);
        }
    }

	void Start () {
	
	}

    static void SetInstance(UpgradeManager a)
    {
        instance = a; 
    }

    public static UpgradeManager GetInstance()
    {
        return instance; 
    }

    #region COMMON FUNC
    bool ApplyPack(string a, RoarCar b)
    {
        if (upgradePacks.ContainsKey(a))
        {
            upgradePacks[a].귤(b);
            return true;
        }
        return false;
    }

    public bool BuyPack(string a, RoarCar b)
    {
        if (upgradePacks.ContainsKey(a))
        {
            CarUpgradePack pack = upgradePacks[a];
            // Buying needs money at least equal to the price; equal money leaves exactly zero.
            if (GameSettings.GetMoney() >= pack.acj)
            {
                pack.귤(b);
                GameSettings.SetMoney(GameSettings.GetMoney() - pack.acj);                

                // The owned list stays free of duplicates, so buying the same pack again charges
                // again without adding a second entry.
                if (!GameSettings.GetOwnedItems().Contains(a))
                {
                    GameSettings.GetOwnedItems().Add(a);
                }
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Prefix match on the name, so car "A" also matches packs of car "AB". An a longer than a key
    /// never matches that key.
    /// </summary>
    List<string> GetOwnedPacks(string a)
    {        
        List<string> result = new List<string>();
        foreach (string Key in GameSettings.GetOwnedItems())
        {
            if (String.Compare(a, 0, Key, 0, a.Length) == 0)
            {
                result.Add(Key);
            }
        }
        // Sorted ordinally so packs apply and are offered in name order, for example Speed1 before
        // Speed2.
        result.Sort();
        return result;
    }

    List<string> GetAvailablePacks(string a)
    {
        List<string> result = new List<string>();
        foreach (string Key in upgradePacks.Keys)
        {
            if (String.Compare(a, 0, Key, 0, a.Length) == 0)
            {
                result.Add(Key);
            }
        }
        result.Sort();

        return result;
    }
    #endregion

    #region car click func
    public void ApplyOwnedPacks(RoarCar a)
    {
        List<string> owned = GetOwnedPacks(a.name);        

        foreach (string Key in owned)
        {
            ApplyPack(Key, a);
        }
    }

    public bool GetNextPack(string a, EnUpgradeType b, ref string c)
    {        
        List<string> owned = GetOwnedPacks(a);
        List<string> available = GetAvailablePacks(a);
                
        string typeName = b.ToString();
        // Returns the first unowned pack by name whose name contains the type name; c is left
        // unchanged when none is found.
        for (int i = 0; i < available.Count; i++)
        {
            string packName = available[i];
            if (packName.Contains(typeName) && !owned.Contains(packName))
            {
                c = packName;
                return true;
            }            
        }
        return false;
    }
    #endregion

    public int GetPackPrice(string a)
    {
        if (upgradePacks.ContainsKey(a))
        {
            CarUpgradePack pack = upgradePacks[a];
            return pack.acj;
        }
        // Unknown packs cost 0, the same as a free pack.
        return 0;
    }
}
