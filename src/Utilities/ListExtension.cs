/*
 * Gives random picks from lists: a uniform pick, and a pick weighted by each entry's Weight.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Game.Code.Utilities
{
	public static class ListExtension
	{
		public static T PickRandom<T>(this List<T> collection)
		{
			// The integer Random.Range excludes its max, so every index is possible. An empty list
			// makes the index lookup throw.
			int randomIndex = Random.Range(0, collection.Count);
			return collection[randomIndex];
		}

		public static T GetWeighted<T>(this List<WeightedData<T>> collection)
		{
			float weightSum = 0;
			for (int i = 0; i < collection.Count; i++)
			{
				weightSum += collection[i].Weight;
			}

			float target = Random.Range(0, weightSum);

			// With weights 1 and 3, the sum is 4. A target of 2.5 fails the first test (2.5 < 1),
			// drops to 1.5, and then picks the second entry.
			for (int i = 0; i < collection.Count; i++)
			{
				if (target < collection[i].Weight)
				{
					return collection[i].Type;
				}
				target -= collection[i].Weight;
			}
			// Catches a target equal to the full sum, which the float Random.Range can return.
			return collection[collection.Count - 1].Type;
		}
	}
}
