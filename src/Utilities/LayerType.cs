namespace Game.Code.Utilities
{
	/// <summary>
	/// Each name is a layer of ProjectSettings/Layers.txt.
	/// </summary>
	public enum LayerType
	{
		Road
	}
}
