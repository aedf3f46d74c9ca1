/*
 * Pairs a value with a float weight for ListExtension.GetWeighted. It also has concrete forms for
 * movement types and spawnables.
 */
using Game.Code.Gameplay.Props;
using Game.Code.Gameplay.Road;

namespace Game.Code.Utilities
{
	[System.Serializable]
	public class WeightedData<T>
	{
		public T Type;
		public float Weight;
	}
	[System.Serializable]
	public class WeightedMovement : WeightedData<MovementType>
	{ }

	[System.Serializable]
	public class WeightedSpawnables : WeightedData<Spawnable>
	{ }
}
