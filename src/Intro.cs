/*
 * Initializes the network session, loads the garage scene asynchronously and stretches a progress
 * bar and marker to match.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Intro : MonoBehaviour
{
	public UIWidget progressBar;
	public GameObject progressMarker;
	private float progress;
	private AsyncOperation loadOperation;
	
	private void Start ()
	{
		GameCore.NetworkSession.Initialize();
		loadOperation = SceneManager.LoadSceneAsync("garage");
		progressMarker.transform.localPosition = new Vector3(-NGUITools.screenSize.x * 0.5f, progressMarker.transform.localPosition.y, progressMarker.transform.localPosition.z);
	}

	private void Update ()
	{
		if(null != loadOperation)
		{
			float barWidth = 1280f;
			// The extra 0.05 keeps the bar from ever being empty. A progress of 0.9 gives 0.95,
			// which is a width of 1216.
			progress = loadOperation.progress + 0.05f;
			progressMarker.transform.localPosition = new Vector3(-barWidth * 0.5f + barWidth * progress, progressBar.transform.localPosition.y, progressBar.transform.localPosition.z);
			progressBar.width = (int)(barWidth * progress);
		}
	}
}
