using UnityEngine;

/// <summary>
/// Holds only inspector data for other scripts to read; it has no behavior of its own.
/// </summary>
public class TimeCheck : MonoBehaviour
{
    public int checkCount = 0;

    public float limitTime = 20f;
	
	void Start ()
    {	
	}		
}
