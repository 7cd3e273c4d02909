using PelleVex;
using UnityEngine;

/// <summary>The seats of a recorded TuiDaoHu hand (its own tile spacing and groups).</summary>
public class PBPlayerManager_tdh : PBPlayerManager
{
	protected override PBHandcard NewHandcard(GameObject root, int seat)
	{
		return new PBHandcard_tdh(root, MahjongPlayBackView.handCardItem, seat);
	}

	protected override PBDowncard NewDowncard(GameObject root, int seat)
	{
		return new PBDowncard_tdh(root, seat);
	}
}
