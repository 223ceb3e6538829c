using UnityEngine;

/// <summary>
/// One upgrade for sale in the garage; its GameObject's name is the pack's name.
/// </summary>
public class CarUpgradePack : MonoBehaviour
{
	public int acj;
	public UpgradeManager.EnUpgradeType type;
	public float amount;
	
	public void 귤(RoarCar car)
	{
		car.upgrades[(int)type] += amount;
	}
}
