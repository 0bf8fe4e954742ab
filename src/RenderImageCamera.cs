using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.UI;

/** This should be attached to an object below which has a camera
 * and a RenderWorld instance and a RenderUI instance 
 * Sets up a render to texture from the given camera to the given gui image
 */
public class RenderImageCamera : MonoBehaviour
{
	//----------PROPERTIES----------
	public Camera renderCamera;
	public GameObject renderObject;
	//PRIVATE
	private string layer;
	private RenderTexture renderTexture;
	public RawImage image;
	private bool hasReleasedRenderTexture;
	public bool enableAntiAliasing;

	//----------METHODS----------
	// Use this for initialization
	void Awake ()
	{
		if (image != null)
		{
			// Sets up the texture before the layer, but only when an image is assigned in the
			// inspector.
			SetRenderImage(image);
		}

		// The layer is held until OnDestroy returns it.
		SetLayer( RenderLayerManager.GetAvailableLayer() );
		
		DebugMissingObject();
	}

	public void SetRenderImage(RawImage renderImage)
	{
		image = renderImage;
		CreateRenderTextureForImage();
	}

	public void CreateRenderTextureForImage()
	{
		if (!ImageValid(image))
		{
			return;
		}
		
		// Makes a texture only once; later calls keep the first size.
		if (renderTexture != null)
		{
			return;
		}

		// Size follows the image's rect in pixels, e.g. a 256.7 x 128.2 rect gives 256 x 128, with
		// a 24-bit depth buffer.
		renderTexture = new RenderTexture(
			(int)image.GetComponent<RectTransform>().rect.width, (int)image.GetComponent<RectTransform>().rect.height, 24);

		GraphicsQualitySettings settings = 
				QualitySettingsManager.GetGraphicsQualitySettings(QualitySettingsManager.GetQuality());

		// Anti-aliasing needs both the per-camera flag and a positive value for the current
		// quality level.
		if (settings.renderTextureAntiAliasing > 0 && enableAntiAliasing)
		{
			renderTexture.antiAliasing = settings.renderTextureAntiAliasing;
		}

		SetRenderTexture(renderTexture);
	}
	
	void SetRenderTexture(RenderTexture renderTexture)
	{
		this.renderTexture = renderTexture;
		UpdateRenderTexture(renderTexture);

		image.texture = this.renderTexture;
	}

	void UpdateRenderTexture(RenderTexture rendTexture)
	{
		List<Camera> cameras = new List<Camera> {renderCamera};
		foreach (Camera cam in cameras)
		{
			if (cam.targetTexture != rendTexture)
			{
				cam.targetTexture = rendTexture;
			}

			if (cam.gameObject.activeSelf == false)
			{
				// The camera is turned on only once it has a target, so it never renders to the
				// screen.
				cam.gameObject.SetActive(true);
			}
		}
	}

	bool ImageValid(RawImage rawImage)
	{
		Rect rect = rawImage.GetComponent<RectTransform>().rect;
		return (rect.width > 0 && rect.height > 0);
	}

	void DebugMissingObject()
	{
		if (renderObject == null)
		{
			// NOTE!!! Sometimes the child of this class is set after this gets
			// called. Causing a log to happen a delay
			DOTween.Sequence()
				.AppendInterval(1.0f)
				.AppendCallback( () => 
				{
					if (renderObject == null)
					{
						Debug.LogWarning("Camera missing render object");
					}
				});
		}
	}

	// It is important to recycle the layer so we don't have
	// collision conflicts
	void OnDestroy()
	{
		RenderLayerManager.RecycleLayer(layer);
		ReleaseRenderTexture();
		if (renderTexture != null)
		{
			Destroy(renderTexture);
		}
	}

	public void ReleaseRenderTexture()
	{
		// The flag stops double release, and RestoreRenderTexture uses it to know whether to
		// recreate.
		if (!hasReleasedRenderTexture && this.renderTexture != null)
		{
			this.renderTexture.Release();
			this.hasReleasedRenderTexture = true;
		}
	}

	public void RestoreRenderTexture()
	{
		if (this.hasReleasedRenderTexture)
		{
			this.renderTexture.Create();
			this.hasReleasedRenderTexture = false;
		}
	}

	void SetLayer(string layer)
	{
		this.layer = layer;
		UpdateLayer();
	}

	void SetRenderCamera(Camera cam)
	{
		this.renderCamera = cam;
		UpdateLayer();
	}

	void SetRenderObject(GameObject obj)
	{
		this.renderObject = obj;
		UpdateLayer();
	}

	void UpdateLayer()
	{
		int layerInt = LayerMask.NameToLayer(layer);

		if (renderCamera != null)
		{
			// The camera culls everything except this object's layer; other cameras are not
			// changed here.
			renderCamera.cullingMask = 1 << layerInt; 
		}

		if (renderObject != null)
		{
			renderObject.SetLayer(layerInt);
		}
	}
}
