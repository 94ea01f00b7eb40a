/*
 * Draws full-target quads to blend, copy or filter textures into a render texture. Blend materials
 * are all created together on first use and chosen by the blend mode's integer value, while the
 * copy material is created once. Every public draw makes the destination the active render target,
 * binds its inputs and renders one quad per material pass in orthographic space. Afterwards the
 * active target is left pointing at the destination. The Texture2D blend first copies its texture
 * into a temporary render texture of the destination's size.
 */
using System.Collections;
using UnityEngine;




[System.Serializable]
public class TextureProcessing {
	
	/// <summary>
	/// Indexed by (int)BlendModes, and null until GetBlendMaterial first runs.
	/// </summary>
	static private Material[] blendMaterials = null;
	static private Material copyMaterial = null;
	
	static public void BlendTextures(RenderTexture source, RenderTexture destination, BlendModes mode, float opacity) {
		// Select shader material based on blendmode
		Material intMaterial = GetBlendMaterial( mode );
		// Set Render texture
		RenderTexture.active = destination;
		// mix photo and text one over the other
		intMaterial.SetFloat( "__Opacity", Mathf.Clamp01(opacity) );
		// The blend shader gets the destination's current contents as one input and the source as
		// the other.
		intMaterial.SetTexture( "__OriginalTexture", destination );
		intMaterial.SetTexture("__BlendTexture", source);
		
		GL.PushMatrix ();
		GL.LoadOrtho ();
		for (var i = 0; i < intMaterial.passCount; ++i) {
			intMaterial.SetPass(i);
			DrawQuad();
		}
		GL.PopMatrix();
	}
	
	static public void BlendTextures(Texture2D source, RenderTexture destination, BlendModes mode, float opacity) {
		// The temporary has the destination's size, so the copy quad stretches the source to fit
		// it. The temporary goes back to the pool after the blend.
		RenderTexture tmp = RenderTexture.GetTemporary(destination.width, destination.height, 0);
		CopyTexture(source, tmp);
		BlendTextures(tmp, destination, mode, opacity);
		RenderTexture.ReleaseTemporary(tmp);
	}
	
	static public void CopyTexture(Texture source, RenderTexture destination) {
		Material intMaterial = GetCopyMaterial();
		RenderTexture.active = destination;
		// The input is bound as a global shader texture rather than on the material, so one copy
		// material serves any source.
		Shader.SetGlobalTexture( "__CopyTexture" , source );
		
		GL.PushMatrix ();
		GL.LoadOrtho ();
		for (var i = 0; i < intMaterial.passCount; ++i) {
			intMaterial.SetPass(i);
			DrawQuad();
		}
		GL.PopMatrix();
	}
	
	static public void BlendTexturesWithMaterial(Material material, RenderTexture source, RenderTexture destination) {
		RenderTexture.active = destination;
		// Only _MainTex is set here, so any other properties the caller's material needs must be
		// set beforehand.
		material.SetTexture("_MainTex", source);
		
		GL.PushMatrix();
		GL.LoadOrtho();
		for (var i = 0; i < material.passCount; ++i) {
			material.SetPass(i);
			DrawQuad();
		}
		GL.PopMatrix();
	}
	
	static private Material GetBlendMaterial( BlendModes mode ) {
		// The enum value is used directly as an array index, so it must lie in 0..27.
		int iMode = ((int)mode);
		
		if (blendMaterials!=null) return blendMaterials[iMode];
		
		var updatedMaterials = new ArrayList();
		// Blend Modes
		updatedMaterials.Add( new Material (Shader.Find("Hidden/TextureBlend-Normal")) );
		updatedMaterials.Add( new Material (Shader.Find("Hidden/TextureBlend-Lighten")) );
		updatedMaterials.Add( new Material (Shader.Find("Hidden/TextureBlend-Darken")) );
		updatedMaterials.Add( new Material (Shader.Find("Hidden/TextureBlend-Multiply")) );
		updatedMaterials.Add( new Material (Shader.Find("Hidden/TextureBlend-MultiplyDouble")) );
		updatedMaterials.Add( new Material (Shader.Find("Hidden/TextureBlend-Average")) );
		updatedMaterials.Add( new Material (Shader.Find("Hidden/TextureBlend-Add")) );
		updatedMaterials.Add( new Material (Shader.Find("Hidden/TextureBlend-AddSmooth")) );
		updatedMaterials.Add( new Material (Shader.Find("Hidden/TextureBlend-Subtract")) );
		updatedMaterials.Add( new Material (Shader.Find("Hidden/TextureBlend-Difference")) );
		updatedMaterials.Add( new Material (Shader.Find("Hidden/TextureBlend-Negation")) );
		updatedMaterials.Add( new Material (Shader.Find("Hidden/TextureBlend-Screen")) );
		updatedMaterials.Add( new Material (Shader.Find("Hidden/TextureBlend-Exclusion")) );
		updatedMaterials.Add( new Material (Shader.Find("Hidden/TextureBlend-Overlay")) );
		updatedMaterials.Add( new Material (Shader.Find("Hidden/TextureBlend-SoftLight")) );
		updatedMaterials.Add( new Material (Shader.Find("Hidden/TextureBlend-HardLight")) );
		updatedMaterials.Add( new Material (Shader.Find("Hidden/TextureBlend-ColorDodge")) );
		updatedMaterials.Add( new Material (Shader.Find("Hidden/TextureBlend-ColorBurn")) );
		updatedMaterials.Add( new Material (Shader.Find("Hidden/TextureBlend-LinearDodge")) );
		updatedMaterials.Add( new Material (Shader.Find("Hidden/TextureBlend-LinearBurn")) );
		updatedMaterials.Add( new Material (Shader.Find("Hidden/TextureBlend-LinearLight")) );
		updatedMaterials.Add( new Material (Shader.Find("Hidden/TextureBlend-VividLight")) );
		updatedMaterials.Add( new Material (Shader.Find("Hidden/TextureBlend-PinLight")) );
		updatedMaterials.Add( new Material (Shader.Find("Hidden/TextureBlend-HardMix")) );
		updatedMaterials.Add( new Material (Shader.Find("Hidden/TextureBlend-Reflect")) );
		updatedMaterials.Add( new Material (Shader.Find("Hidden/TextureBlend-Glow")) );
		updatedMaterials.Add( new Material (Shader.Find("Hidden/TextureBlend-Phoenix")) );
		updatedMaterials.Add( new Material (Shader.Find("Hidden/TextureBlend-Opacity")) );
		while(updatedMaterials.Count!=28) updatedMaterials.Add( new Material (Shader.Find("Hidden/TextureBlend-Normal")) );
		
		blendMaterials = (Material[])updatedMaterials.ToArray(typeof(Material));
		
		for(var i = 0; i < blendMaterials.Length; ++i) {
			blendMaterials[i].hideFlags = HideFlags.HideAndDontSave;
		}
		
		return blendMaterials[iMode];
	}
	
	static private Material GetCopyMaterial() {
		if (copyMaterial!=null) return copyMaterial;
		
		copyMaterial = new Material (Shader.Find("Hidden/TextureBlend-Copy"));
		copyMaterial.hideFlags = HideFlags.HideAndDontSave;
		
		return copyMaterial;
	}

	/// <summary>
	/// Covers 0..1 on both axes with UVs matching the corners, so the bound texture maps exactly
	/// once across the target.
	/// </summary>
	static public void DrawQuad() {
		GL.Begin (GL.QUADS);
		GL.TexCoord2(0.0f, 0.0f);
		GL.Vertex3 (0.0f, 0.0f, 0.1f);
		GL.TexCoord2(1.0f, 0.0f);
		GL.Vertex3 (1.0f, 0.0f, 0.1f);
		GL.TexCoord2(1.0f, 1.0f);
		GL.Vertex3 (1.0f, 1.0f, 0.1f);
		GL.TexCoord2(0.0f, 1.0f);
		GL.Vertex3 (0.0f, 1.0f, 0.1f);
		GL.End();
	}
}
