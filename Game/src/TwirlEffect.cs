/*
 * Camera image effect that renders each frame through the shared distortion helper with this
 * component's angle, center and radius. The defaults are a center of 0.5, 0.5 and a radius of 0.3.
 */
using UnityEngine;

[AddComponentMenu ("Image Effects/Displacement/Twirl")]
[ExecuteInEditMode]
public class TwirlEffect : ImageEffectBase {
	public Vector2 radius = new Vector2(0.3F, 0.3F);
	public float angle = 50;
	public Vector2 center = new Vector2(0.5F, 0.5F);

	// Called by camera to apply image effect
	void OnRenderImage (RenderTexture source, RenderTexture destination) {
		ImageEffects.RenderDistortion (material, source, destination, angle, center, radius);
	}
}
