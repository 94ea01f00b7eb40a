/*
 * Keeps shared rendering resources in static state and blurs a render texture in place. A hidden,
 * disabled camera and one material per shader are created on first request and reused, and
 * temporary render textures are kept under string ids until they are released together. Blurring
 * shrinks the image into a quarter-size buffer, then bounces between two such buffers with a
 * widening four-tap filter. The result is copied back through TextureProcessing.CopyTexture, and
 * all drawing uses immediate-mode quads in orthographic space.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class PostProcessingHelper {
	static private GameObject ppCamera;
	static private Material blurMaterial;
	
	static private Hashtable compositeMaterials = new Hashtable();
	/// <summary>
	/// Maps caller-chosen string ids to temporary render textures, and asking for an id again
	/// replaces the stored texture.
	/// </summary>
	static private Hashtable temporaryRenderTextures = new Hashtable();
	
	static public Camera GetPPCamera() {
		if(!ppCamera) {
			// setup it
			ppCamera = new GameObject("PPCamera", typeof(Camera));
			ppCamera.camera.enabled = false;
			ppCamera.hideFlags = HideFlags.HideAndDontSave;
		}

		return ppCamera.camera;
	}
	
	static public Material GetMaterial( Shader shader ) {
		if (!(compositeMaterials[shader] as Material)) {
			Material material = new Material(shader);
			material.hideFlags = HideFlags.HideAndDontSave;
			compositeMaterials.Add(shader, material);
		}
		return (Material)compositeMaterials[shader];
	}
	
	static public RenderTexture NewTemporaryRenderTexture( string id, int width, int height, int depthBuffer) {
		return NewTemporaryRenderTexture(id, width, height, depthBuffer, RenderTextureFormat.Default);
	}
	
	static public RenderTexture NewTemporaryRenderTexture( string id, int width, int height, int depthBuffer , RenderTextureFormat format) {
		if (temporaryRenderTextures[id] as RenderTexture) {
			RenderTexture.ReleaseTemporary((RenderTexture)temporaryRenderTextures[id]);
		}
		
		temporaryRenderTextures[id] = RenderTexture.GetTemporary(width, height, depthBuffer, format);
		return (RenderTexture)temporaryRenderTextures[id];
	}
	
	static public RenderTexture GetTemporaryRenderTexture( string id ) {
		return (RenderTexture)temporaryRenderTextures[id];
	}
	
	static public void ReleaseTemporaryRenderTextures() {
		// Look for rendertextures that are still allocated, and release them.
		foreach(DictionaryEntry pair in temporaryRenderTextures) {
			RenderTexture tmp = (RenderTexture)pair.Value;
			RenderTexture.ReleaseTemporary(tmp);
		}
		
		// Clear Table
		temporaryRenderTextures.Clear();
	}
	
	/// <summary>
	/// The two buffers are a quarter of each side, so a 512x256 image is blurred at 128x64. With 0
	/// iterations the image is still shrunk and copied back.
	/// </summary>
	static public void BlurRenderTexture(RenderTexture image, int iterations, float spread) {
		// Create Temporary Render Textures
		var buffer1 = RenderTexture.GetTemporary(image.width/4, image.height/4, 0);
		var buffer2 = RenderTexture.GetTemporary(image.width/4, image.height/4, 0);
		
		if (blurMaterial == null) {
			blurMaterial = new Material(Shader.Find("Hidden/BlurConeTap"));
			blurMaterial.hideFlags = HideFlags.HideAndDontSave;
		}
		
		// Down sample #1
		DownSample4x (image, buffer1);
		
		// Blur it
		var iterDest = true; // True:=buffer2 False:=buffer1
		// Each pass reads one buffer and writes the other, and iterDest names the next buffer to
		// be written, so the result sits in the opposite one. With 1 iteration, buffer1 feeds
		// buffer2, iterDest ends false, and buffer2 is copied back.
		for(var i = 0; i < iterations; ++i) {
			if (iterDest) FourTapCone(buffer1, buffer2, i, spread);
			else FourTapCone(buffer2, buffer1, i, spread);
			
			iterDest = !iterDest;
		}
		
		// Copy result back
		if (iterDest) TextureProcessing.CopyTexture(buffer1, image);
		else TextureProcessing.CopyTexture(buffer2, image);
		
		// Release Temporary Buffers
		RenderTexture.ReleaseTemporary(buffer1);
		RenderTexture.ReleaseTemporary(buffer2);
	}
	
	static private void DownSample4x (RenderTexture source, RenderTexture dest) {
		// Sets the render target to "dest"
		RenderTexture.active = dest;
		// The blur shader reads its input through this global name, so it must be bound before the
		// passes draw.
		source.SetGlobalShaderProperty("__RenderTex");
	
		float off0 = 1.0f / source.width;
		float off1 = 1.0f / source.height;
	
		GL.PushMatrix ();
		GL.LoadOrtho ();
		for(var i = 0; i < blurMaterial.passCount; ++i) {
			blurMaterial.SetPass(i);
			Render4TapQuad (off0, off1, i, dest.GetTexelOffset() * 0.75f);
		}
		GL.PopMatrix ();	
	}
	
	static private void FourTapCone( RenderTexture source, RenderTexture dest, int iteration, float blurSpread) {	
		// Sets the render target to "dest"
		RenderTexture.active = dest;
		source.SetGlobalShaderProperty("__RenderTex");
	
		// The tap distance grows with each iteration. With spread 0.6 at iteration 2 on a 128-wide
		// buffer, off0 = (0.5 + 1.2) / 128 ≈ 0.0133.
		float off0 = (0.5f + iteration * blurSpread) / source.width;
		float off1 = (0.5f + iteration * blurSpread) / source.height;
	
		GL.PushMatrix ();
		GL.LoadOrtho ();
		for(var i = 0; i < blurMaterial.passCount; ++i) {
			blurMaterial.SetPass(i);
			Render4TapQuad (off0, off1, i, dest.GetTexelOffset() * 0.75f);
		}
		GL.PopMatrix ();
	}
	
	/// <summary>
	/// Draws a unit quad over the whole target, with each corner's UV shifted by 0.75 of the
	/// target's texel offset.
	/// </summary>
	static private void Render4TapQuad(float offsetX, float offsetY, int pass, Vector2 texelOffset) {
		// Draws the quad
		GL.Begin (GL.QUADS);
		
		Set4TexCoords(texelOffset.x, texelOffset.y, offsetX, offsetY, pass);
		GL.Vertex3 (0.0f, 0.0f, 0.1f);
		
		Set4TexCoords(1.0f + texelOffset.x, texelOffset.y, offsetX, offsetY, pass);
		GL.Vertex3 (1.0f, 0.0f, 0.1f);
		
		Set4TexCoords(1.0f + texelOffset.x, 1.0f + texelOffset.y, offsetX, offsetY, pass);
		GL.Vertex3 (1.0f, 1.0f, 0.1f);
		
		Set4TexCoords(texelOffset.x, 1.0f + texelOffset.y, offsetX, offsetY, pass);
		GL.Vertex3 (0.0f, 1.0f, 0.1f);
		
		GL.End ();
	}
	
	static private void Set4TexCoords( float x, float y, float offsetX, float offsetY, int pass ) {
		// A single-pass material gets all four diagonal taps on units 0 to 3. A two-pass material
		// gets the lower pair in pass 0 and the upper pair in pass 1, on units 0 and 1.
		if (blurMaterial.passCount == 1) {
			GL.MultiTexCoord2(0, x - offsetX, y - offsetY);
			GL.MultiTexCoord2(1, x + offsetX, y - offsetY);
			GL.MultiTexCoord2(2, x + offsetX, y + offsetY);
			GL.MultiTexCoord2(3, x - offsetX, y + offsetY);
		} else if (blurMaterial.passCount == 2) {
			if (pass == 0) {
				GL.MultiTexCoord2(0, x - offsetX, y - offsetY);
				GL.MultiTexCoord2(1, x + offsetX, y - offsetY);
			} else if (pass == 1) {
				GL.MultiTexCoord2(0, x + offsetX, y + offsetY);
				GL.MultiTexCoord2(1, x - offsetX, y + offsetY);
			}
		}
	}
}
