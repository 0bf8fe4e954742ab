/*
 * Hands out layer names from a pool of eleven, RenderCamera0 to RenderCamera10, picking one at
 * random and removing it, and takes names back on recycle without duplicates.
 */
using UnityEngine;
using System.Collections.Generic;

public static class RenderLayerManager
{
	static List<string> renderCameraLayers;
	static List<string> availableLayers;
	public static List<string> AllRenderCameraLayers()
	{
		if (renderCameraLayers == null)
		{
			int cameraCount = 11;
			renderCameraLayers = new List<string>();

			for (int i = 0 ; i < cameraCount; i ++)
			{
				renderCameraLayers.Add("RenderCamera" + i);
			}
		}

		return renderCameraLayers;
	}

	public static string GetAvailableLayer()
	{
		if (availableLayers == null)
		{
			// Both fields then refer to the same list, so handed-out layers also vanish from what
			// AllRenderCameraLayers returns.
			availableLayers = AllRenderCameraLayers();
		}

		string layer = availableLayers.PickRandom();
		availableLayers.Remove(layer);
		return layer;
	}

	public static void RecycleLayer(string layer)
	{
		if (!availableLayers.Contains(layer))
		{
			availableLayers.Add(layer);
		}
	}
}
