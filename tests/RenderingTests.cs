/*
 * Tests for rendering, quality selection, debug display, colour, mesh combining, popups, audio,
 * timers and environment toggles, all run against the simulated Engine that Scene provides. Each
 * test builds objects with Make, Add or Load, then advances time with Engine.Frame or Run. It then
 * checks what Engine recorded (draws, labels, log, sounds) or the state of the components. Engine
 * fields such as unsupportedShaders, levels, screenWidth or supportsImageEffects are set before
 * the components that read them are created.
 */
using System.Collections;
using UnityEngine;
using Xunit;

public class RenderingTests : Scene
{
	/// <summary>
	/// Registered with Messenger under "quality". It keeps only the most recent
	/// MessageQualityUpdated, so a test can see which setting was last broadcast.
	/// </summary>
	class Heard : MonoBehaviour
	{
		public MessageQualityUpdated last;
		public void _QualityUpdated(MessageQualityUpdated message) { last = message; }
	}

	[Fact]
	public void R1_PostProcessingDrawsEachPassIntoItsTarget()
	{
		// The 800x256 size is checked again after two frames, so the effect must draw into this
		// texture without resizing it.
		RenderTexture test = new RenderTexture(800, 256, 0) { name = "test" };
		Load<PostProcessing>(new GameObject("cam", typeof(Camera)), p => { p.glowEffect = true; p.glowOptions = new GlowOptions { iterations = 1, testRenderTexture = test }; });
		// With one glow iteration, glow replaces into a temporary, blurs through two BlurConeTap
		// passes and copies back. It then copies into the test texture, adds the result and copies
		// to the screen.
		string[] expected = {
			"Hidden/Glow Replace > Temporary 1",
			"Hidden/BlurConeTap > Temporary 3", "Hidden/BlurConeTap > Temporary 4", "Hidden/TextureBlend-Copy > Temporary 1",
			"Hidden/TextureBlend-Copy > test", "Hidden/TextureBlend-Add > Temporary 2", "Hidden/TextureBlend-Copy > screen" };
		Engine.Frame(0.02f);
		Assert.Equal(expected, Engine.draws);
		// A second frame must record the same list, so the temporaries get the same names and
		// order every frame.
		Engine.Frame(0.02f);
		Assert.Equal(expected, Engine.draws);
		Assert.Equal(800, test.width);
	}

	[Fact]
	public void R1_PostProcessingRunsEveryEffectUnlessTheDeviceLacksThem()
	{
		// The chained assignment sets all six flags to true.
		Load<PostProcessing>(new GameObject("cam", typeof(Camera)), p => p.renderDepthMap = p.edgeDetectionEffect = p.glowEffect = p.depthOfFieldEffect = p.screenBlurEffect = p.textureBlendEffect = true);
		Engine.Frame(0.02f);
		string[] passes = { "Hidden/Depth Replace", "Hidden/Edge Detection Replace", "Hidden/DOF Replace", "Hidden/Edge Detection Composite", "Hidden/DOF Composite", "Hidden/TextureBlend-Normal" };
		foreach (string pass in passes) Assert.Contains(Engine.draws, d => d.StartsWith(pass + " > "));
		// Thirteen BlurConeTap passes in total across the blur-based effects, and the frame still
		// ends with the copy to the screen.
		Assert.Equal(13, Engine.draws.FindAll(d => d.StartsWith("Hidden/BlurConeTap")).Count);
		Assert.Equal("Hidden/TextureBlend-Copy > screen", Engine.draws[Engine.draws.Count - 1]);

		// Reset clears what the first half recorded before image effects are turned off. With no
		// support, glow alone draws nothing.
		Engine.Reset();
		Engine.supportsImageEffects = false;
		Load<PostProcessing>(new GameObject("cam", typeof(Camera)), p => p.glowEffect = true);
		Engine.Frame(0.02f);
		Assert.Empty(Engine.draws);
	}

	[Fact]
	public void R2_OutputToRenderTextureCopiesTheImage()
	{
		// The texture starts at 800x256 and flagged power of two. After a frame it is 800x600 and
		// the flag is cleared, so the component resizes it to the screen.
		RenderTexture output = new RenderTexture(800, 256, 0) { name = "output", isPowerOfTwo = true };
		Load<OutputToRenderTexture>(Make("cam", Vector3.zero), o => o.output = output);
		Engine.Frame(0.02f);
		Assert.Equal(new[] { "Hidden/TextureBlend-Copy > output", "Hidden/TextureBlend-Copy > screen" }, Engine.draws);
		Assert.Equal(new[] { 800, 600 }, new[] { output.width, output.height });
		Assert.False(output.isPowerOfTwo);
	}

	/// <summary>
	/// depthRenderTextures is false, so no setting built here can fail the depth check.
	/// </summary>
	static QualitySetting Setting(string name, int index, ShaderModels model, int memory, QualityLevel level)
	{
		return new QualitySetting { name = name, qualityLevelIndex = index, unityQualityLevel = level,
			graphicsRequirements = new GraphicsRequirements { shaderModel = model, videoMemory = memory, depthRenderTextures = false } };
	}

	/// <summary>
	/// Filled in by Quality so tests can read the broadcast message.
	/// </summary>
	Heard heard;

	/// <summary>
	/// Global and Messenger are added before the manager, and the listener is registered before it,
	/// so the first quality broadcast is heard. Setting indexes 0 to 2 run from lowest to highest.
	/// </summary>
	QualityManager Quality()
	{
		Add<Global>(Make("global", Vector3.zero));
		Add<Messenger>(Make("messenger", Vector3.zero));
		heard = Add<Heard>(Make("heard", Vector3.zero));
		Messenger.instance.Listen("quality", heard);
		return Load<QualityManager>(Make("quality", Vector3.zero), q => q.qualitySettings = new[] {
			Setting("Low", 0, ShaderModels.Dinosaur, 0, QualityLevel.Fastest),
			Setting("Medium", 1, ShaderModels.ShaderModel2, 128, QualityLevel.Simple),
			Setting("High", 2, ShaderModels.ShaderModel3, 512, QualityLevel.Fantastic) });
	}

	[Fact]
	public void R3_QualityManagerPicksTheBestSupportedSetting()
	{
		// Marking the ShaderModel3 test shader unsupported makes High fail on shader model. The
		// test also expects High to fail on its 512 video-memory requirement.
		Engine.unsupportedShaders.Add("Hidden/ShaderModel3_0");
		QualityManager quality = Quality();
		Engine.Frame(0.02f);
		Engine.Frame(0.02f);
		Assert.Equal("Medium", quality.currentSetting.name);
		Assert.Equal(QualityLevel.Simple, QualitySettings.currentLevel);
		Assert.Equal(GraphicsTestResults.FailedShaderModel | GraphicsTestResults.FailedVideoMemory, quality.qualitySettings[2].testResults);
		Assert.Equal("Medium", heard.last.newSetting.name);
		// Lowering from Medium gives Low and stores its name under the "QualitySetting" pref. Two
		// raises then stop at Medium, because High failed its tests.
		quality.LowerQuality();
		Assert.Equal("Low", PlayerPrefs.GetString("QualitySetting", ""));
		quality.RaiseQuality();
		quality.RaiseQuality();
		Assert.Equal("Medium", quality.currentSetting.name);
		// High is refused with a warning and Ultra with an error, so the current setting stays
		// Medium.
		quality.SetQualitySetting("High");
		quality.SetQualitySetting("Ultra");
		Assert.Equal("Medium", quality.currentSetting.name);
		Assert.Contains("Warning: System does not support setting: High", Engine.log);
		Assert.Contains("Error: Trying to set unknown quality setting: Ultra", Engine.log);
	}

	[Fact]
	public void R3_QualityManagerKeepsAStoredLowerSetting()
	{
		// A stored "Low" is kept even though Medium would pass its tests.
		PlayerPrefs.SetString("QualitySetting", "Low");
		QualityManager quality = Quality();
		Engine.Frame(0.02f);
		Assert.Equal("Low", quality.currentSetting.name);
		Assert.Equal(QualityLevel.Fastest, QualitySettings.currentLevel);
	}

	[Fact]
	public void R4_DebugWatchShowsSortedValuesInDebug()
	{
		// Registers "Game" so the LoadLevel call further down has a level to load.
		Engine.levels.Add("Game");
		GameObject global = Make("global", Vector3.zero);
		Add<Global>(global).debug = true;
		Add<DebugWatch>(global);
		// Values added outside Begin/End go into the " Misc" group. The Car values are grouped and
		// sorted by key: a float shows three decimals, an int gets thousands separators, and flags
		// show as eight binary digits plus each set name.
		DebugWatch.Add("speed", 1.5f);
		DebugWatch.Begin("Car");
		DebugWatch.Add("wheels", 1234);
		DebugWatch.Add("on", true);
		DebugWatch.Add("at", new Vector3(1, 2, 3));
		DebugWatch.Add("tests", GraphicsTestResults.FailedShaderModel | GraphicsTestResults.FailedShadows);
		DebugWatch.End();
		DebugWatch.Add("name", "Ann");
		Engine.Frame(0.02f);
		Assert.Equal(new[] { "[box]", " Misc:\nname: Ann\nspeed: 1.500\n", "[box]", "Car:\nat: (1.0, 2.0, 3.0)\non: True\ntests: 00000011\n - FailedShaderModel\n - FailedShadows\nwheels: 1,234\n" }, Engine.labels);
		// With debug off nothing is drawn, and loading a level empties the watch data.
		Global.instance.debug = false;
		Engine.Frame(0.02f);
		Assert.Empty(Engine.labels);
		Application.LoadLevel("Game");
		Engine.Frame(0.02f);
		Assert.Empty(DebugWatch.instance.data);
	}

	[Fact]
	public void R5_R6_ScreenSizeAndHardwareInfo()
	{
		// The height stays at 600, so the label reads "1024 x 600". The 64 set here comes back as
		// graphicsMemory.
		Engine.screenWidth = 1024;
		Engine.graphicsMemorySize = 64;
		Add<DebugScreenSize>(Make("size", Vector3.zero));
		Engine.Frame(0.02f);
		Assert.Equal(new[] { "1024 x 600" }, Engine.labels);
		DataHardwareInfo info = new DataHardwareInfo();
		Assert.Equal(new object[] { "Stand-in", "Stand-in GPU", 64, "Stand-in 1.0" }, new object[] { info.graphicsVendor, info.graphicsHardware, info.graphicsMemory, info.graphicsVersion });
	}

	[Fact]
	public void R7_ColorHSVConvertsAndLerps()
	{
		// For cyan the max channel 0.5 gives v, min 0 gives s = 1, and hue is 180. Grey has s = 0
		// and reports hue -1, keeping alpha 0.2.
		ColorHSV cyan = new ColorHSV(new Color(0, 0.5f, 0.5f, 1)), grey = new ColorHSV(new Color(0.5f, 0.5f, 0.5f, 0.2f));
		Assert.Equal("h: 180.00, s: 1.00, v: 0.50, a: 1.00", cyan.ToString());
		Assert.Equal("h: -1.00, s: 0.00, v: 0.50, a: 0.20", grey.ToString());
		Assert.Equal("RGBA(0.500, 0.500, 0.500, 0.200)", grey.ToColor().ToString());
		Assert.Equal("RGBA(0.000, 0.500, 0.500, 1.000)", cyan.ToColor().ToString());
		// Red (hue 0) to blue (hue 240) at 0.5 gives hue 120, which is pure green, so the blend
		// happens in HSV, not RGB.
		Assert.Equal("RGBA(0.000, 1.000, 0.000, 1.000)", ColorHSV.Lerp(Color.red, Color.blue, 0.5f).ToString());
		Assert.Equal("RGBA(1.000, 0.000, 1.000, 1.000)", new ColorHSV(300, 1, 1).ToColor().ToString());
	}

	/// <summary>
	/// Each part is skinned to itself as its only bone, with one triangle of three vertices and an
	/// identity bind pose.
	/// </summary>
	static SkinnedMeshRenderer Skin(Transform parent)
	{
		GameObject part = Make("part", Vector3.zero);
		part.transform.parent = parent;
		SkinnedMeshRenderer skin = Add<SkinnedMeshRenderer>(part);
		skin.bones = new[] { part.transform };
		skin.sharedMesh = new Mesh { vertices = new Vector3[3], triangles = new[] { 0, 1, 2 }, boneWeights = new BoneWeight[3], bindposes = new[] { new Matrix4x4 { m00 = 1, m11 = 1, m22 = 1, m33 = 1 } } };
		return skin;
	}

	[Fact]
	public void R8_CombineSkinnedMeshesJoinsTheChildren()
	{
		// Combining gives 6 vertices, with the second triangle reindexed to 3 to 5 and its weights
		// pointing at bone 1. The second bind pose carries the body's (1,2,3) offset. The first
		// renderer takes everything and the second part's object is destroyed.
		GameObject body = Make("body", new Vector3(1, 2, 3));
		SkinnedMeshRenderer first = Skin(body.transform), second = Skin(body.transform);
		Add<CombineSkinnedMeshes>(body);
		Engine.Frame(0.02f);
		Assert.Equal(6, first.sharedMesh.vertices.Length);
		Assert.Equal(new[] { 0, 1, 2, 3, 4, 5 }, first.sharedMesh.triangles);
		Assert.Equal(1, first.sharedMesh.boneWeights[4].boneIndex0);
		Assert.Equal(2, first.bones.Length);
		Matrix4x4 added = first.sharedMesh.bindposes[1];
		Assert.Equal(new Vector3(1, 2, 3), new Vector3(added.m03, added.m13, added.m23));
		Assert.Equal(SkinQuality.Bone2, first.quality);
		Assert.True(first.updateWhenOffscreen);
		Assert.False(second.gameObject);
	}

	[Fact]
	public void R9_PopupsFadeTrackAndDraw()
	{
		// The camera sits 10 units back, and the box is fixed at 100 wide. Of the two Popup
		// components, the second ends up disabled.
		MainCamera(new Vector3(0, 0, -10));
		GUISkin skin = new GUISkin();
		skin.box.fixedWidth = 100;
		Popup popup = Load<Popup>(Make("popups", Vector3.zero), p => p.guiskin = skin);
		Popup second = Add<Popup>(Make("second", Vector3.zero));
		Transform target = Make("target", new Vector3(0, 0, 0)).transform, gone = Make("gone", Vector3.zero).transform;
		PopupData data = new PopupData(target, new GUIContent("Hello")), lost = new PopupData(gone, new GUIContent("Lost"));
		popup.RegisterPopup(data);
		// The target of the lost popup is destroyed before time runs.
		popup.RegisterPopup(lost);
		Object.Destroy(gone.gameObject);
		Run(0.5f);
		// After 0.5 s the alpha is 0.5, a fade-in of one unit per second.
		Assert.Equal(0.5f, data.alpha, 3);
		Assert.False(second.enabled);
		target.position = new Vector3(0, 1, 0);
		Engine.Frame(0.02f);
		// With the target at y 1, the popup sits at screen x 400 (the middle of the 800 width) and
		// depth 10 from the camera.
		Near(new Vector3(400, 351.96f, 10), data.position);
		Assert.Equal(new[] { "[box]", "Hello" }, Engine.labels);
		// Flagged for removal, the popup fades out within 0.6 s and no longer draws.
		data.destroy = true;
		Run(0.6f);
		Assert.Empty(Engine.labels);
	}

	[Fact]
	public void R10_TextMeshPopScalesRisesFadesThenDies()
	{
		GameObject text = Make("text", Vector3.zero);
		TextMesh mesh = Add<TextMesh>(text);
		Add<MeshRenderer>(text);
		TextMeshPop pop = Load<TextMeshPop>(text, p => p.textMesh = mesh);
		pop.SetText("+100");
		// After half a second, scale, height and alpha all stand at 0.5. By one second the object
		// is destroyed.
		Run(0.5f);
		Assert.Equal("+100", mesh.text);
		Near(new Vector3(0.5f, 0.5f, 0.5f), text.transform.localScale);
		Near(new Vector3(0, 0.5f, 0), text.transform.position);
		Assert.Equal(0.5f, mesh.renderer.material.color.a, 3);
		Run(0.5f);
		Assert.False(text);
	}

	[Fact]
	public void R11_ModulateColorCyclesAndTheRendererFollows()
	{
		GameObject lamp = Make("lamp", Vector3.zero);
		// The start colour is white. After 0.52 s the value is halfway to green, then halfway
		// green to blue, then halfway blue to red, each 1.04 s apart.
		ModulateColor modulate = Load<ModulateColor>(lamp, m => { m.colors = new[] { Color.red, Color.green, Color.blue }; m.myColor = Color.white; });
		GameObject copy = Make("copy", Vector3.zero);
		// This second ModulateColor is destroyed, so only one stays active.
		Add<ModulateColor>(copy);
		GameObject shade = Make("shade", Vector3.zero);
		Add<MeshRenderer>(shade);
		Add<SetModulatedColor>(shade);
		Run(0.52f);
		Assert.Equal("RGBA(0.500, 1.000, 0.500, 1.000)", modulate.myColor.ToString());
		Assert.Equal("RGBA(0.500, 1.000, 0.500, 1.000)", shade.renderer.material.color.ToString());
		Run(1.04f);
		Assert.Equal("RGBA(0.000, 0.500, 0.500, 1.000)", modulate.myColor.ToString());
		Run(1.04f);
		Assert.Equal("RGBA(0.500, 0.000, 0.500, 1.000)", modulate.myColor.ToString());
		Assert.False(copy);
	}

	[Fact]
	public void R12_R13_MusicAndSoundsFollowTheMutes()
	{
		Global global = Add<Global>(Make("global", Vector3.zero));
		Add<Messenger>(Make("messenger", Vector3.zero));
		GameObject band = Make("band", Vector3.zero);
		Add<AudioSource>(band).volume = 0.8f;
		GameMusic music = Add<GameMusic>(band);
		SoundPlayer player = Load<SoundPlayer>(Make("player", Vector3.zero), p => p.sounds = new[] { new AudioClip { name = "boom" } });
		GameSounds sounds = Load<GameSounds>(Make("sounds", Vector3.zero), s => s.player = player);
		Engine.Frame(0.02f);
		// GameMusic registers itself as a "gameplay" listener.
		Assert.True(((ArrayList)Messenger.instance.listeners["gameplay"]).Contains(music));
		sounds.PlaySoundGeneric("boom", new Vector3(1, 2, 3));
		// "other" is not among the player's sounds, so nothing is recorded for it.
		sounds.PlaySoundGeneric("other", Vector3.zero);
		music.StartCoroutine(music.FadeOut());
		// With timeScale at 0, the fade still moves 0.8 to 0.4 over 4 s, so it does not depend on
		// scaled time.
		Time.timeScale = 0;
		Run(4f);
		Assert.Equal(0.4f, band.audio.volume, 2);
		// After the mutes, music volume drops to 0 and the second "boom" is not recorded.
		global.muteMusic = global.muteSound = true;
		Engine.Frame(0.02f);
		sounds.PlaySoundGeneric("boom", Vector3.zero);
		Assert.Equal(0f, band.audio.volume);
		Assert.Equal(new[] { "boom (1.0, 2.0, 3.0) 1" }, Engine.sounds);
	}

	[Fact]
	public void R14_R15_TimerAndLevelSwitch()
	{
		Engine.levels.AddRange(new[] { "Title", "Game" });
		GameObject timer = Make("timer", Vector3.zero), flash = Make("flash", Vector3.zero);
		Load<SelfDestructTimer>(timer, t => t.time = 0.5f);
		Add<MeshRenderer>(flash).enabled = false;
		Load<SimpleLevelSwitch>(Make("switch", Vector3.zero), s => { s.switchToLevel = "Game"; s.flash = flash.transform; s.delay = 0.5f; });
		Engine.Press("space");
		// The 0.5 s timer still exists at 0.46 s and is gone at 0.52 s.
		Run(0.46f);
		Assert.True(timer);
		Run(0.06f);
		Assert.False(timer);
		Engine.Press("space");
		// After the second press, the flash renderer is still off at 0.3 s and on by 0.34 s. The
		// flash object is destroyed within 0.5 s more.
		Run(0.3f);
		Assert.False(flash.renderer.enabled);
		Run(0.04f);
		Assert.True(flash.renderer.enabled);
		Run(0.5f);
		Assert.False(flash);
	}

	[Fact]
	public void R16_ToggleEnvironmentSwapsObjectsAndTerrain()
	{
		GameObject tunnel = Make("tunnel", Vector3.zero);
		// The "hidethis" tag marks objects that the toggle hides.
		tunnel.tag = "hidethis";
		Renderer shown = Add<MeshRenderer>(tunnel);
		Terrain terrain = Add<Terrain>(Make("terrain", Vector3.zero));
		Load<ToggleEnvironment>(Make("toggle", Vector3.zero), t => t.terrain = terrain);
		// The first frame hides both the tagged renderer and the terrain.
		Engine.Frame(0.02f);
		Assert.False(shown.enabled || terrain.enabled);
		// "1" shows tagged objects and "2" swaps to the terrain. "[2]" hides the terrain and shows
		// tagged objects again.
		Engine.Press("1");
		Engine.Frame(0.02f);
		Assert.True(shown.enabled);
		Engine.Press("2");
		Engine.Frame(0.02f);
		Assert.True(terrain.enabled && !shown.enabled);
		Engine.Press("[2]");
		Engine.Frame(0.02f);
		Assert.False(terrain.enabled || !shown.enabled);
	}
}
