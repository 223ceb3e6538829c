using UnityEngine;

/// <summary>
/// The race scene's manager: the player's vehicle, the race time and the game event the other
/// player sent.
/// </summary>
public class GameManager : MonoBehaviour
{
	private static GameManager instance;
	public GameObject adm;
	private float raceTime;
	private int gameEvent;
	private bool gameEventReceived;
	
	public static GameManager 귤()
	{
		return instance;
	}
	
	private void Awake ()
	{
		instance = this;
	}
	
	private void Update ()
	{
		raceTime += Time.deltaTime;
	}
	
	public float 긎()
	{
		return raceTime;
	}
	
	public void 금(int value)
	{
		gameEvent = value;
		gameEventReceived = true;
	}
	
	public bool 귌()
	{
		return gameEventReceived;
	}
}
