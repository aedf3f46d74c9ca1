using UnityEngine;

namespace Game.Code.Gameplay.Props
{
	/// <summary>
	/// The script of a prop that the road spawns.
	/// </summary>
	public class Spawnable : MonoBehaviour
	{
	}
}
