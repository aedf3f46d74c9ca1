/*
 * Maps each LayerType to the Unity layer of the same name and builds single-layer masks.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Game.Code.Utilities
{
	public static class LayerConverter
	{
		/// <summary>
		/// Stays null until the first GetLayerId call fills it with every enum value.
		/// </summary>
		private static Dictionary<LayerType, int> layerIds;

		private static void InitializeLayerIds()
		{
			layerIds = new Dictionary<LayerType, int>();
			foreach (LayerType value in Enum.GetValues(typeof(LayerType)))
			{
				// LayerMask.NameToLayer returns -1 for a name that has no layer.
				layerIds.Add(value, LayerMask.NameToLayer(value.ToString()));
			}
		}

		public static int GetLayerId(LayerType type)
		{
			if (layerIds == null)
			{
				InitializeLayerIds();
			}

			return layerIds[type];
		}

		public static int GetLayerMask(LayerType type)
		{
			// Layer 8 gives mask 1 << 8 = 256.
			return 1 << GetLayerId(type);
		}
	}
}
