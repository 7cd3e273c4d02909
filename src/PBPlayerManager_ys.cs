using PelleVex;
using UnityEngine;

/// <summary>The seats of a recorded YanShan hand (groups with the set-aside tiles).</summary>
public class PBPlayerManager_ys : PBPlayerManager
{
	protected override PBDowncard NewDowncard(GameObject root, int seat)
	{
		return new PBDowncard_ys(root, seat);
	}
}
