/*
 * Declares a MonoBehaviour that has no fields or methods.
 */
using UnityEngine;

namespace Game.Code.Utilities.Screenshots
{
	public class ScreenshotMaker : MonoBehaviour
	{

	}
}
