/*
 * Carries a public isOwner flag; its Start does nothing.
 */
using UnityEngine;

public class NetEntity : MonoBehaviour
{
	public bool isOwner;
	
	private void Start ()
	{
	}
}
