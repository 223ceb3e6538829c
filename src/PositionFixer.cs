/*
 * Copies the chosen axes of the target's position onto this object each frame. The copy runs in
 * Update, or in LateUpdate when useLateUpdate is set.
 */
using UnityEngine;

public class PositionFixer : MonoBehaviour
{
	public Transform target;
	public bool useLateUpdate;
	public bool followX;
	public bool followY;
	public bool followZ;
	public bool useLocal = true;
	
	private void Update ()
	{
		if(false == useLateUpdate)
		{
			Apply();
		}
	}
	
	private void LateUpdate ()
	{
		if(useLateUpdate)
		{
			Apply();
		}
	}
	
	private void Apply ()
	{
		Vector3 current = transform.position;
		// useLocal switches both the source and the destination to local coordinates.
		if(useLocal)
		{
			current = transform.localPosition;
		}
		float x = current.x;
		float y = current.y;
		float z = current.z;
		Vector3 source = target.position;
		if(useLocal)
		{
			source = target.localPosition;
		}
		if(followX)
		{
			x = source.x;
		}
		if(followY)
		{
			y = source.y;
		}
		if(followZ)
		{
			z = source.z;
		}
		if(useLocal)
		{
			transform.localPosition = new Vector3(x, y, z);
		}
		else
		{
			transform.position = new Vector3(x, y, z);
		}
	}
}
