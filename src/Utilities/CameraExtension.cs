/*
 * Gives camera extensions for the orthographic view box and for the road's z extent on screen. The
 * z extent comes from rays cast through two screen corners.
 */
using UnityEngine;

namespace Game.Code.Utilities
{
	public static class CameraExtension
	{
		public static Bounds OrthographicBounds(this Camera camera)
		{
			float screenAspect = camera.aspect;
			// With orthographicSize 5 and a 16:9 aspect, the box is 10 high and about 17.78 wide,
			// with zero depth.
			float cameraHeight = camera.orthographicSize * 2;
			return new Bounds(
				camera.transform.position,
				new Vector3(cameraHeight * screenAspect, cameraHeight, 0));
		}

		public static float BottomWorldPosition(this Camera camera)
		{
			// The ray goes through the bottom-left screen corner, and the top version goes through
			// the top-right corner.
			return GetWorldPosition(Vector2.zero).z;
		}

		public static float TopWorldPosition(this Camera camera)
		{
			return GetWorldPosition(new Vector2(Screen.width, Screen.height)).z;
		}

		private static Vector3 GetWorldPosition(Vector2 position)
		{
			Ray ray = Camera.main.ScreenPointToRay(position);
			// Rays are cast from Camera.main and reach 100 units against the Road layer only. A
			// miss returns the zero vector, so the z is 0.
			if (Physics.Raycast(ray, out var hit, 100f, LayerConverter.GetLayerMask(LayerType.Road)))
			{
				return hit.point;
			}
			return Vector3.zero;
		}
	}
}
