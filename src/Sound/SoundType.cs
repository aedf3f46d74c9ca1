namespace Game.Code.Sound
{
	public enum SoundType
	{
		Crash,
		Pickup,
		Click
	}

	/// <summary>
	/// How a SoundData picks its next clip.
	/// </summary>
	public enum PoolType
	{
		Random,
		Ordered
	}
}
