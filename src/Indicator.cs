/*
 * Turns a needle about Z in proportion to value within the min–max range.
 */
using UnityEngine;

public class Indicator : MonoBehaviour
{
	public float minValue;
	public float value;
	public bool inverted;
	public Transform needle;
	public float maxValue = 250f;
	public float minAngle = -120f;
	public float maxAngle = 120f;
	private float valueRange;
	private float angleRange;
	
	private void Start ()
	{
		// The ranges are computed once in Start, so later changes to the limits are not picked up.
		if(inverted)
		{
			valueRange = Mathf.Abs(maxValue - minValue);
			angleRange = Mathf.Abs(maxAngle - minAngle);
		}
		else
		{
			valueRange = maxValue - minValue;
            angleRange = maxAngle - minAngle;
		}
	}
	
	private void Update ()
	{
		if(inverted)
		{
			float ratio = (maxValue - value) / valueRange;
			float angle = maxAngle + ratio * angleRange;
			needle.localEulerAngles = new Vector3(0f, 0f, angle);
		}
		else
		{
			// Uses |value|. With the defaults, 125 maps to 0° and 250 maps to −120°.
			float fraction = (Mathf.Abs(value) - minValue) / valueRange;
			float rotation = fraction * angleRange + minAngle;
			needle.localEulerAngles = new Vector3(0f, 0f, -rotation);
		}
	}
}
