using UnityEngine;

/// <summary>
/// A car's state that the other scripts read, and its upgrade values by UpgradeManager.EnUpgradeType.
/// </summary>
public class RoarCar : MonoBehaviour
{
	public int lights;
	public bool booster;
	public int handbrake;
	public float gauge;
	public float[] upgrades = new float[System.Enum.GetValues(typeof(UpgradeManager.EnUpgradeType)).Length];
	
	public int 귫()
	{
		return lights;
	}
	
	public bool 그()
	{
		return booster;
	}
	
	public int 기()
	{
		return handbrake;
	}
	
	public float 긇()
	{
		return gauge;
	}
}
