/*
 * Names the sound kinds and the two clip pool orders, random and ordered.
 */
namespace Game.Code.Sound
{
	public enum SoundType
	{
		Crash,
		Pickup,
		Click
	}

	public enum PoolType
	{
		Random,
		Ordered
	}
}
