using System;
using System.Collections.Generic;
using UnityEngine;

namespace Game.Code.Utilities
{
	public static class LayerConverter
	{
		/// <summary>
		/// Built on first lookup. Each enum name must match a project layer, since NameToLayer
		/// gives -1 for unknown names.
		/// </summary>
		private static Dictionary<LayerType, int> layerMasks;

		private static void InitializeLayerMasks()
		{
			layerMasks = new Dictionary<LayerType, int>();
			foreach (LayerType value in Enum.GetValues(typeof(LayerType)))
			{
				layerMasks.Add(value, LayerMask.NameToLayer(value.ToString()));
			}
		}

		public static int GetLayerId(LayerType type)
		{
			if (layerMasks == null)
			{
				InitializeLayerMasks();
			}

			return layerMasks[type];
		}

		public static int GetLayerMask(LayerType type)
		{
			// Layer 8 gives mask 256.
			return 1 << GetLayerId(type);
		}
	}
}
