/*
 * Numbers award kinds 0 to 4, so Bean is the default value.
 */
using UnityEngine;

namespace PelleVex
{
	public enum GAAwardType
	{
		Bean,
		Crab,
		Score,
		PhoneFees,
		RealThing
	}
}
