/*
 * Names two kinds of movement: static and moving.
 */
namespace Game.Code.Gameplay.Road
{
	public enum MovementType
	{
		Static,
		Moving
	}
}
