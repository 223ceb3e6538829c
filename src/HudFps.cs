/*
 * Averages the instantaneous frame rate over each updateInterval and writes it to a UILabel. For
 * example, 30 frames at 60 FPS within 0.5 s shows "60.00 FPS".
 */
using UnityEngine;

public class HudFps : MonoBehaviour
{
	public float updateInterval = 0.5f;
	private float accumulatedFps;
	private int frameCount;
	private float timeLeft;
	private UILabel label;
	
	private void Start ()
	{
		label = GetComponent<UILabel>();
		if(null == label)
		{
			Debug.Log("FPS counter needs GUI component!");
			enabled = false;
			return;
		}
		timeLeft = updateInterval;
	}
	
	private void Update ()
	{
		timeLeft -= Time.deltaTime;
		// Scaling by Time.timeScale makes the reading drop to 0 while the game is paused with a
		// time scale of 0.
		accumulatedFps += Time.timeScale / Time.deltaTime;
		frameCount ++;
		if(timeLeft <= 0f)
		{
			float fps = accumulatedFps / frameCount;
			string text = string.Format("{0:F2} FPS", fps);
			label.text = text;
			timeLeft = updateInterval;
			accumulatedFps = 0f;
			frameCount = 0;
		}
	}
}
