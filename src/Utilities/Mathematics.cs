/*
 * Rolls a percent chance, with 0 never passing and 100 always passing.
 */
using UnityEngine;

namespace Game.Code.Utilities
{
	public static class Mathematics
	{
		public static bool IsInPercentRange(float chanceValue)
		{
			if (Mathf.Approximately(0, chanceValue))
			{
				return false;
			}

			if (Mathf.Approximately(100, chanceValue))
			{
				return true;
			}
			// A roll from 0 to 100 passes when it is below the chance, so 30 passes about 30% of
			// the time.
			return Random.Range(0f, 100f) < chanceValue;
		}

	}
}
