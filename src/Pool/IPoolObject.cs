namespace Game.Code.Pool
{
	/// <summary>
	/// Refreshed by ObjectPool on every spawn.
	/// </summary>
	public interface IPoolObject
	{
		void Refresh();
	}
}
