/*
 * Passes the inverted open flag to the base, so a closed item records true.
 */
using UnityEngine;

public class ItemnameRegisrationInversePutBack : ItemnameRegisration 
{
	
	public override void RegistrateName (_ItemNames iName, bool open)
	{
		base.RegistrateName (iName, !open);
	}
}
