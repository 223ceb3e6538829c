/*
 * Builds a garage of three CarUpgradePack children, each adding 5 to one upgrade type, with an
 * UpgradeManager on the garage. Each test starts from no owned items and 1000 money, and checks
 * buying, applying owned packs, finding the next unowned pack and reading prices.
 */
using System.Collections.Generic;
using GameCore;
using UnityEngine;
using Xunit;

public class UpgradeManagerTests : SceneTest
{
    UpgradeManager manager;

    public UpgradeManagerTests()
    {
        GameObject garage = Make("garage");
        Pack(garage, "moto4Speed1", UpgradeManager.EnUpgradeType.Speed, 100);
        Pack(garage, "moto4Speed2", UpgradeManager.EnUpgradeType.Speed, 200);
        Pack(garage, "moto4Nitro1", UpgradeManager.EnUpgradeType.Nitro, 50);
        manager = garage.AddComponent<UpgradeManager>();
        GameSettings.SetOwnedItems(new List<string>());
        GameSettings.SetMoney(1000);
    }

    void Pack(GameObject garage, string name, UpgradeManager.EnUpgradeType type, int price)
    {
        CarUpgradePack pack = Make(name, garage).AddComponent<CarUpgradePack>();
        pack.type = type;
        // GetPackPrice is expected to return this acj value.
        pack.acj = price;
        pack.amount = 5f;
    }

    RoarCar Car() => Make("moto4").AddComponent<RoarCar>();

    [Fact]
    public void BuyPackChargesRecordsOnceAndApplies()
    {
        RoarCar car = Car();
        Assert.True(manager.BuyPack("moto4Speed1", car));
        Assert.True(manager.BuyPack("moto4Speed1", car));
        // Both buys of moto4Speed1 charge 100, leaving 800, and each applies 5, for a speed
        // upgrade of 10. The item is recorded only once.
        Assert.Equal(800, GameSettings.GetMoney());
        Assert.Equal(new List<string> { "moto4Speed1" }, GameSettings.GetOwnedItems());
        Assert.Equal(10f, car.upgrades[(int)UpgradeManager.EnUpgradeType.Speed]);

        GameSettings.SetMoney(199);
        // 199 falls short of the 200 price, and neither failed buy changes money or owned items.
        Assert.False(manager.BuyPack("moto4Speed2", car));
        Assert.False(manager.BuyPack("unknown", car));
        Assert.Equal(199, GameSettings.GetMoney());
        Assert.Single(GameSettings.GetOwnedItems());
    }

    [Fact]
    public void OwnedPacksApplyAndNextPackSkipsThem()
    {
        GameSettings.SetOwnedItems(new List<string> { "moto4Speed1", "bikeSpeed1" });
        RoarCar car = Car();
        manager.ApplyOwnedPacks(car);
        // bikeSpeed1 matches no pack in the garage, so only moto4Speed1's 5 reaches speed.
        Assert.Equal(5f, car.upgrades[(int)UpgradeManager.EnUpgradeType.Speed]);
        Assert.Equal(0f, car.upgrades[(int)UpgradeManager.EnUpgradeType.Nitro]);

        string next = null;
        Assert.True(manager.GetNextPack("moto4", UpgradeManager.EnUpgradeType.Speed, ref next));
        Assert.Equal("moto4Speed2", next);
        // GetOwnedItems hands back the live list, so adding to it marks moto4Speed2 owned.
        // GetNextPack then returns false and leaves next unchanged.
        GameSettings.GetOwnedItems().Add("moto4Speed2");
        Assert.False(manager.GetNextPack("moto4", UpgradeManager.EnUpgradeType.Speed, ref next));
        Assert.Equal("moto4Speed2", next);

        Assert.Equal(50, manager.GetPackPrice("moto4Nitro1"));
        Assert.Equal(0, manager.GetPackPrice("unknown"));
    }
}
