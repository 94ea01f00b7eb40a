/*
 * Camera image effect that renders extra passes before culling and composites them onto the frame
 * afterward. OnPreCull copies this camera onto a hidden helper camera and renders
 * replacement-shader passes for depth, edge normals, glow and depth of field into temporary render
 * textures held in fields. OnRenderImage then applies edge detection, glow, depth of field, screen
 * blur and texture blend in that order, each writing back into source, and copies source to
 * destination at the end. Both callbacks release the pass textures through CleanRenderTextures,
 * and OnDisable also destroys the helper camera.
 */
using UnityEngine;

[System.Serializable]
[ExecuteInEditMode]
public class PostProcessing : MonoBehaviour
{
  /// <summary>
  /// When set, OnPreCull renders a depth pass into a half-float texture and publishes it as
  /// _GlobalDepthTexture; Start clears this flag if ARGBHalf is unsupported.
  /// </summary>
  public bool renderDepthMap = false;

  public bool edgeDetectionEffect = false;
  public EdgeDetectionOptions edgeDetectionOptions;

  public bool glowEffect = false;
  public GlowOptions glowOptions;

  public bool depthOfFieldEffect = false;
  public DepthOfFieldOptions depthOfFieldOptions;

  public bool screenBlurEffect = false;
  public ScreenBlurOptions screenBlurOptions;
  
  public bool textureBlendEffect = false;
  public TextureBlendOptions textureBlendOptions;

  /// <summary>
  /// Pass textures filled in OnPreCull and read in OnRenderImage; each stays null unless its pass
  /// ran this frame.
  /// </summary>
  private RenderTexture depthRenderTexture = null;
  private RenderTexture dofRenderTexture = null;
  private RenderTexture normalsRenderTexture = null;
  private RenderTexture glowRenderTexture = null;
  /// <summary>
  /// Helper camera created on demand in OnPreCull, hidden and unsaved, and destroyed in OnDisable.
  /// </summary>
  private GameObject shaderCamera;

  /// <summary>
  /// Turning enabled off here makes both render callbacks return immediately for the rest of the
  /// component's life.
  /// </summary>
  public void Start()
  {
    // disable the effect if the platform does not support it
    if (!SystemInfo.supportsImageEffects || !SystemInfo.supportsRenderTextures) enabled = false;
    else
    {
      // more tests
      if (!SystemInfo.SupportsRenderTextureFormat(RenderTextureFormat.ARGBHalf)) renderDepthMap = false;
    
      // glow compositing test
      if (glowOptions.testRenderTexture)
      {
        // Gives the debug texture the screen's size before OnRenderImage copies the blurred glow
        // into it.
        glowOptions.testRenderTexture.width = Screen.width;
        glowOptions.testRenderTexture.height = Screen.height;
        glowOptions.testRenderTexture.isPowerOfTwo = false;
      }
    }
  }

  /// <summary>
  /// Runs before this camera culls, so each enabled pass texture is ready when OnRenderImage runs
  /// for the same frame.
  /// </summary>
  public void OnPreCull()
  {	  
	  if (!enabled) return;
	 
	  // Returns any textures still held from an earlier frame before new ones are taken, so each
	  // field holds at most one texture.
	  CleanRenderTextures();
	  // Screen blur and texture blend work only on the finished image, so they alone need no
	  // helper camera.
	  bool needShaderCamera = depthOfFieldEffect || edgeDetectionEffect || glowEffect || renderDepthMap;
	  if (!needShaderCamera) return;

	  if (!shaderCamera)
	  {
	    // The camera is disabled so it draws only through the explicit RenderWithShader calls;
	    // HideAndDontSave keeps it out of the hierarchy and scene files, which is why OnDisable
	    // destroys it by hand.
	    shaderCamera = new GameObject("ShaderCamera", typeof(Camera));
	    shaderCamera.camera.enabled = false;
	    shaderCamera.hideFlags = HideFlags.HideAndDontSave;
	  }

	  Camera camera = shaderCamera.camera;
	  // Copied every frame so the passes match the main view; each pass then sets its own clear
	  // color, clear flags and target.
	  camera.CopyFrom(this.camera);
	  
	  if (renderDepthMap)
	  {
	    // setup render texture for depth rendering pass
      depthRenderTexture = RenderTexture.GetTemporary((int)this.camera.pixelWidth, (int)this.camera.pixelHeight, 24, RenderTextureFormat.ARGBHalf);
  		camera.backgroundColor = new Color(1,1,1,1);
  		camera.clearFlags = CameraClearFlags.SolidColor;
		  camera.targetTexture = depthRenderTexture;
		  // The size vector carries width and height in x and y, e.g. (1920, 1080, 0, 0), with z
		  // and w left at zero.
		  Shader.SetGlobalTexture("_GlobalDepthTexture", depthRenderTexture);
		  Shader.SetGlobalVector("_GlobalDepthTextureSize", new Vector4( depthRenderTexture.width, depthRenderTexture.height, 0, 0));

      // The replacement shader is picked per object by its RenderType tag; objects whose tag has
      // no match in it are not drawn.
      camera.RenderWithShader(Shader.Find("Hidden/Depth Replace"), "RenderType");
    }

    if (edgeDetectionEffect)
    {
	    // setup render texture for edge detection pass
      normalsRenderTexture = RenderTexture.GetTemporary((int)this.camera.pixelWidth, (int)this.camera.pixelHeight, 16);
  		camera.backgroundColor = new Color(1,1,1,1);
  		camera.clearFlags = CameraClearFlags.SolidColor;
		  camera.targetTexture = normalsRenderTexture;
		  // Set before the normals pass renders so the replacement shader can read it during that
		  // pass.
		  Shader.SetGlobalFloat("_Depth_Multiplier", edgeDetectionOptions.depthMultiplier);

      camera.RenderWithShader(Shader.Find("Hidden/Edge Detection Replace"), "RenderType");
    }
    
    if (glowEffect)
    {
	    // setup render texture for glow rendering pass
      glowRenderTexture = RenderTexture.GetTemporary((int)this.camera.pixelWidth, (int)this.camera.pixelHeight, 0);
  		// Glow clears to transparent black, unlike the white clears of the other passes, because
  		// it is later added onto the frame and black adds nothing.
  		camera.backgroundColor = new Color(0,0,0,0);
  		camera.clearFlags = CameraClearFlags.SolidColor;
		  camera.targetTexture = glowRenderTexture;
		  Shader.SetGlobalColor("_Glow_Color", glowOptions.color);

      // Uses the RenderEffect tag instead of RenderType, so only objects tagged for it reach the
      // glow texture.
      camera.RenderWithShader(Shader.Find("Hidden/Glow Replace"), "RenderEffect");
    }
    
    if (depthOfFieldEffect)
    {
	    // setup render texture for depth of field rendering pass
      dofRenderTexture = RenderTexture.GetTemporary((int)this.camera.pixelWidth, (int)this.camera.pixelHeight, 16);
  		camera.backgroundColor = new Color(1,1,1,1);
  		camera.clearFlags = CameraClearFlags.SolidColor;
		  camera.targetTexture = dofRenderTexture;
		  // Packs focal distance and range with their reciprocals, e.g. distance 10 and range 5
		  // give (10, 0.1, 5, 0.2); a zero distance or range gives an infinite reciprocal.
		  Shader.SetGlobalVector("_FocalParams", new Vector4(depthOfFieldOptions.focalDistance, 1f/depthOfFieldOptions.focalDistance, depthOfFieldOptions.focalRange, 1f/depthOfFieldOptions.focalRange));

      camera.RenderWithShader(Shader.Find("Hidden/DOF Replace"), "RenderType");
    }    
  }

  public void Update()
  {
  }
  
  /// <summary>
  /// Each enabled effect writes back into source, so later effects see earlier results, and
  /// destination is written once at the end.
  /// </summary>
  public void OnRenderImage (RenderTexture source, RenderTexture destination)
  {
    if (!enabled) return;
    
    Material material;

    // edge detection effect
    if (edgeDetectionEffect)
    {
      material = PostProcessingHelper.GetMaterial(Shader.Find("Hidden/Edge Detection Composite"));
      material.SetColor("_Edge_Color", edgeDetectionOptions.color);
      // The four thresholds fill one vector as min depth, max depth, min normals and max normals
      // in x, y, z and w.
      material.SetVector("_Edge_Settings", new Vector4(
        edgeDetectionOptions.minDepthThreshold,
        edgeDetectionOptions.maxDepthThreshold,
        edgeDetectionOptions.minNormalsThreshold,
        edgeDetectionOptions.maxNormalsThreshold      
      ));
      material.SetTexture("_NormalsTexture", normalsRenderTexture);
      // Source is both input and output here, so the edge result replaces the frame for the
      // effects that follow.
      TextureProcessing.BlendTexturesWithMaterial(material, source, source);	    
    }

    // glow effect
    if (glowEffect)
    {
      // Blurs the glow pass in place, copies it to the optional test texture, then adds it onto
      // the frame at strength 1.
      PostProcessingHelper.BlurRenderTexture(glowRenderTexture, glowOptions.iterations, glowOptions.spread);
      if (glowOptions.testRenderTexture) TextureProcessing.CopyTexture(glowRenderTexture, glowOptions.testRenderTexture);
      TextureProcessing.BlendTextures(glowRenderTexture, source, BlendModes.Add, 1f);
    }
    
    // depth of field effect
    if (depthOfFieldEffect)
    {
      // retrieve two additional render textures
      RenderTexture rt1 = RenderTexture.GetTemporary(source.width, source.height, 0);
      RenderTexture rt2 = RenderTexture.GetTemporary(source.width, source.height, 0);

      // copy the original texture to rt1, then blur to desired level
      TextureProcessing.CopyTexture(source, rt1);
      // A zero count leaves this copy unblurred; the two copies get their own iteration counts but
      // share one spread.
      if (depthOfFieldOptions.iterationsNear > 0) PostProcessingHelper.BlurRenderTexture(rt1, depthOfFieldOptions.iterationsNear, depthOfFieldOptions.spread);

      // copy the original texture to rt2, then blur to desired level
      TextureProcessing.CopyTexture(source, rt2);
      if (depthOfFieldOptions.iterationsFar > 0) PostProcessingHelper.BlurRenderTexture(rt2, depthOfFieldOptions.iterationsFar, depthOfFieldOptions.spread);      
    
      // composite to destination
      material = PostProcessingHelper.GetMaterial(Shader.Find("Hidden/DOF Composite"));
      material.SetTexture("_BlurTex1", rt1);
      material.SetTexture("_BlurTex2", rt2);
      // The composite receives both blurred copies and the DOF pass texture rendered in OnPreCull.
      material.SetTexture("_DepthTex", dofRenderTexture);
      TextureProcessing.BlendTexturesWithMaterial(material, source, source);
      
      // release
      RenderTexture.ReleaseTemporary(rt1);
      RenderTexture.ReleaseTemporary(rt2);
    }

    // screen blur effect
    if (screenBlurEffect && screenBlurOptions.iterations > 0)
    {
      // retrieve an additional render texture, copy original texture to it, and process blur
      RenderTexture tempTexture = RenderTexture.GetTemporary(source.width, source.height, 0);
      TextureProcessing.CopyTexture(source, tempTexture);
      PostProcessingHelper.BlurRenderTexture(tempTexture, screenBlurOptions.iterations, screenBlurOptions.spread);
      // The blurred copy is blended onto the frame in Normal mode with amount as the last
      // argument; zero iterations skip the whole step.
      TextureProcessing.BlendTextures(tempTexture, source, BlendModes.Normal, screenBlurOptions.amount);
      
      // release
      RenderTexture.ReleaseTemporary(tempTexture);
    }

    // texture blend
    if (textureBlendEffect)
    {
      // setup temporary render texture with original image
      RenderTexture rt = RenderTexture.GetTemporary((int)camera.pixelWidth, (int)camera.pixelHeight, 0);
      // Making rt active lets GL.Clear fill its color with the tint and reset its depth.
      RenderTexture.active = rt;

      // clear texture
      GL.Clear(true, true, textureBlendOptions.textureTint);

      // optionally blend in the overlay texture
      if (textureBlendOptions.texture) TextureProcessing.BlendTextures(textureBlendOptions.texture, rt, BlendModes.Multiply, 1f);
      
      // output final result
      TextureProcessing.BlendTextures(rt, source, textureBlendOptions.blendMode, textureBlendOptions.textureTint.a);
      
      // release
      RenderTexture.ReleaseTemporary(rt);
    }

    // rendering done - copy source to destination now
    TextureProcessing.CopyTexture(source, destination);
    // Releases this frame's pass textures once every composite has read them.
    CleanRenderTextures();
  }
  
  public void OnDisable ()
  {
    // With ExecuteInEditMode this also runs while editing, so the helper camera is destroyed
    // immediately rather than deferred.
    CleanResources();
  }

	private void CleanResources()
	{
    if (shaderCamera) DestroyImmediate(shaderCamera);
    CleanRenderTextures();
	}
	
	/// <summary>
	/// Each texture is released once and its field nulled, so a second call in a row releases
	/// nothing.
	/// </summary>
	private void CleanRenderTextures()
	{
	  if (depthRenderTexture != null)
	  {
      RenderTexture.ReleaseTemporary(depthRenderTexture);
      depthRenderTexture = null;
	  }

	  if (dofRenderTexture != null)
	  {
      RenderTexture.ReleaseTemporary(dofRenderTexture);
      dofRenderTexture = null;
	  }
	  
    if (normalsRenderTexture != null)
	  {
      RenderTexture.ReleaseTemporary(normalsRenderTexture);
      normalsRenderTexture = null;
	  }
	  
	  if (glowRenderTexture != null)
	  {
      RenderTexture.ReleaseTemporary(glowRenderTexture);
      glowRenderTexture = null;
	  }
	  
	}
	
	public void Main () {}

}
