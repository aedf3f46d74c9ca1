/*
 * A plain pair of float bounds named min and max.
 */
using UnityEngine;

namespace Game.Code.Utilities
{
	public struct MinMaxVector
	{
		public float min;
		public float max;

		public MinMaxVector(float min, float max)
		{
			this.min = min;
			this.max = max;
		}

	}
}
