/*
 * Hand layout identical to PBHandcard but with 38-unit card spacing.
 */
using UnityEngine;

public class PBHandcard_tdh : PBHandcard
{
	public PBHandcard_tdh(GameObject root, GameObject target, int seat)
		: base(root, target, seat)
	{
		width = 38;
	}
}
