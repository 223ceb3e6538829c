using UnityEngine;
using 귤;

public class SkyCamera : MonoBehaviour
{
    public float fogDensity = 0.01f; 

    VehicleControl vehicleControl = null;

    bool  savedFog;
    float savedFogDensity;
    FogMode savedFogMode;

	void Start ()
    {
        vehicleControl = GameManager.귤().adm.GetComponent<VehicleControl>();

	}

    void Update()
    {
        if (null != vehicleControl)
        {
            transform.rotation = vehicleControl.bar.rotation;
        }
    }

    /// <summary>
    /// Fog settings are global, so they are overridden only while this camera renders and restored
    /// in OnPostRender.
    /// </summary>
    void OnPreRender()
    {
        savedFog = RenderSettings.fog;
        savedFogDensity = RenderSettings.fogDensity;
        savedFogMode = RenderSettings.fogMode;

        RenderSettings.fog = true;
        RenderSettings.fogMode  = FogMode.Exponential;
        RenderSettings.fogDensity = fogDensity;
    }

    /// <summary>
    /// Must mirror OnPreRender exactly, or other cameras keep this camera's fog.
    /// </summary>
    void OnPostRender()
    {
        RenderSettings.fog = savedFog;
        RenderSettings.fogMode = savedFogMode;
        RenderSettings.fogDensity = savedFogDensity;
    }
}
