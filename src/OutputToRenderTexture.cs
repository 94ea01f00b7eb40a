/*
 * Copies each rendered camera frame into an optional RenderTexture and also passes it on
 * unchanged; Awake resizes that texture to the camera's pixel size when the two differ.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
public class OutputToRenderTexture : MonoBehaviour {
	
	public RenderTexture output;
	
	public void Awake() {
		if (output && (output.width != camera.pixelWidth || output.height != camera.pixelHeight)) {
			output.width = (int) camera.pixelWidth;
			output.height = (int) camera.pixelHeight;
			output.isPowerOfTwo = false;
		}
	}
	
	public void OnRenderImage(RenderTexture source, RenderTexture destination) {
		if (output) TextureProcessing.CopyTexture(source, output);
		TextureProcessing.CopyTexture(source, destination);
	}
	
}
