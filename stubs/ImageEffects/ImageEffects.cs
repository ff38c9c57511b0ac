// Stand-in for Unity's standard image effects (ImageEffectBase, ImageEffects); no renderer calls OnRenderImage here.
using System;
using UnityEngine;

/// <summary>
/// Material builds once on first use; distortion angle goes in radians.
/// </summary>
public class ImageEffectBase : MonoBehaviour {
	public Shader shader;
	Material m;
	protected Material material {
		get {
			if (m == null) m = new Material(shader);
			return m;
		}
	}
}

public static class ImageEffects {
	public static void RenderDistortion(Material material, RenderTexture source, RenderTexture destination, float angle, Vector2 center, Vector2 radius) {
		material.SetFloat("_Angle", angle * MathF.PI / 180);
		material.SetVector("_CenterRadius", new Vector4(center.x, center.y, radius.x, radius.y));
		Graphics.Blit(source, destination, material);
	}
}
