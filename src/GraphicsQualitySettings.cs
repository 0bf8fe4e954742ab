/*
 * Pairs one quality tier's post-processing settings with its render-texture anti-aliasing level.
 */
using UnityEngine;

[System.Serializable]
public class GraphicsQualitySettings
{
	public PostProcessingSettings postProcessing;
	public int renderTextureAntiAliasing;
}
