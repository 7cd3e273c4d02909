/*
 * Binds the shared settlement panel, then rebinds the kong and concealed-kong templates to this
 * variant's "gang_mc" and "angang_mc" children and adds the "za" template.
 */
using UnityEngine;
using RenvoVio.BaseCom;
using CalneLor;

public class PBSettlement_mc:PBSettlement
{
	public PBSettlement_mc(GameObject settlement,string gameid):base(settlement,gameid){}

	public override void InitUi ()
	{
		base.InitUi ();
		gangItem = _settlement.transform.Find ("gang_mc").gameObject;
		angang_mcItem = _settlement.transform.Find ("angang_mc").gameObject;
		zaItem = _settlement.transform.Find ("za").gameObject;


	}
	
}
