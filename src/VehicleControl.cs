using UnityEngine;

/// <summary>
/// The vehicle's handlebar, whose rotation RtmPlayerSync sends and SkyCamera follows.
/// </summary>
public class VehicleControl : MonoBehaviour
{
	public Transform bar;
}
