/*
 * Shows the indicator's value, truncated to an integer, on odd frames only.
 */
using UnityEngine;

public class IndicatorLcd : MonoBehaviour
{
	public UILabel label;
	public Indicator indicator;
	
	private void Start ()
	{
	}

	private void Update ()
	{
		if(Time.frameCount % 2 == 1)
		{
			label.text = ( (int) indicator.value ).ToString();
		}
	}
}
