/// <summary>
/// Picks a graphics quality level for the running hardware. On Start, QualityManager checks every
/// QualitySetting's GraphicsRequirements against SystemInfo and shader support, ORing a flag into
/// testResults for each failed check. It then applies the passing setting with the highest
/// qualityLevelIndex, unless a lower setting saved by name in PlayerPrefs should win. UpdateQuality
/// is the one path that changes the level: it records currentSetting, saves the name, sets Unity's
/// quality level and creates a MessageQualityUpdated. SetQualitySetting, RaiseQuality and
/// LowerQuality choose a setting by name or by neighbouring qualityLevelIndex and hand it to
/// UpdateQuality.
/// </summary>
[System.Serializable]
public class GraphicsRequirements
{
	public ShaderModels shaderModel = ShaderModels.ShaderModel2;
	public int videoMemory = 64;
	public bool postProcessing = true;
	public bool depthRenderTextures = true;
	public bool shadows = true;
}

[System.Serializable]
public class QualityManager : UnityEngine.MonoBehaviour
{
	public QualitySetting[] qualitySettings;
	[UnityEngine.HideInInspector]
	public QualitySetting currentSetting = null;
	public bool usePlayerPrefs = true;
	
	public static QualityManager instance = null;
	
	public void Awake()
	{
		// Clears any serialized value so that currentSetting stays null until Start applies a
		// setting.
		currentSetting = null;
		if(instance)
		{
			UnityEngine.Object.Destroy(this.gameObject);
			// Also disabled, so this duplicate runs no Start or Update before the deferred Destroy
			// takes effect.
			this.enabled = false;
		}
		else
		{
			instance = this;
			UnityEngine.Object.DontDestroyOnLoad(this);
		}
	}
	
	public void Start()
	{
		this.TestQualitySettings();
		
		string storedQualitySetting = UnityEngine.PlayerPrefs.GetString("QualitySetting", string.Empty);
		QualitySetting storedSetting = this.GetQualitySetting(storedQualitySetting);
		QualitySetting newSetting = null;
		
		foreach(QualitySetting qs in qualitySettings)
			if(qs.testResults == GraphicsTestResults.PassedAll)
				if(newSetting == null || qs.qualityLevelIndex > newSetting.qualityLevelIndex)
					newSetting = qs;
		
		// A saved choice can only lower the result. For example, with passing indexes 0, 1 and 2
		// and a saved setting of index 1, index 1 is applied; a saved index above the best passing
		// one is ignored.
		if(newSetting != null && storedSetting != null && newSetting.qualityLevelIndex > storedSetting.qualityLevelIndex && usePlayerPrefs)
			newSetting = storedSetting;
		
		if(newSetting == null) UnityEngine.Debug.LogError("No Quality Setting Available!");
		else this.UpdateQuality(newSetting);
	}
	
	public void Update()
	{
		// The debug watch output runs only in the editor or when Global.instance.debug is set.
		if(!UnityEngine.Application.isEditor && !Global.instance.debug) return;
		
		DebugWatch.Begin("Quality Manager");
		if(currentSetting != null) DebugWatch.Add("Current Setting", currentSetting.name);
		else DebugWatch.Add("Current Setting", "None");
		
		foreach(QualitySetting qs in qualitySettings)
			DebugWatch.Add(qs.name+" Tests", qs.testResults);
		
		DebugWatch.End();
	}
	
	// setting the quality
	public void SetQualitySetting(string qualitySettingName)
	{
		// find the corresponding quality setting
		QualitySetting qs = null;
		foreach(QualitySetting setting in qualitySettings)
		{
			if(setting.name == qualitySettingName)
			{
				qs = setting;
				break;
			}
		}
		
		// An unknown name, or a setting that failed any hardware test, is only logged, and the
		// current level stays.
		if(qs == null) UnityEngine.Debug.LogError("Trying to set unknown quality setting: "+qualitySettingName);
		else if(qs.testResults != GraphicsTestResults.PassedAll) UnityEngine.Debug.LogWarning("System does not support setting: "+qualitySettingName);
		else this.UpdateQuality(qs);
	}
	
	public void LowerQuality()
	{
		// Needs currentSetting to be set. It picks the nearest lower qualityLevelIndex: from 2,
		// with settings 0, 1 and 2, it picks 1. At the lowest index nothing changes.
		QualitySetting newSetting = null;
		foreach(QualitySetting qs in qualitySettings)
			if(qs.qualityLevelIndex < currentSetting.qualityLevelIndex)
				if(newSetting == null || qs.qualityLevelIndex > newSetting.qualityLevelIndex)
					newSetting = qs;
		
		if(newSetting != null) this.UpdateQuality(newSetting);
	}
	public void RaiseQuality()
	{
		// Needs currentSetting to be set. It picks the nearest higher qualityLevelIndex among
		// settings whose results equal PassedAll.
		QualitySetting newSetting = null;
		foreach(QualitySetting qs in qualitySettings)
			if(qs.qualityLevelIndex > currentSetting.qualityLevelIndex)
				if(newSetting == null || qs.qualityLevelIndex < newSetting.qualityLevelIndex)
					if(qs.testResults == GraphicsTestResults.PassedAll)
						newSetting = qs;
		
		if(newSetting != null) this.UpdateQuality(newSetting);
	}
	
	private void UpdateQuality(QualitySetting newSetting)
	{
		QualitySetting oldSetting = currentSetting;
		currentSetting = newSetting;
		UnityEngine.PlayerPrefs.SetString("QualitySetting", newSetting.name);
		
		UnityEngine.QualitySettings.currentLevel = newSetting.unityQualityLevel;
		
		new MessageQualityUpdated(oldSetting, newSetting);
	}
	
	private void TestQualitySettings()
	{
		foreach(QualitySetting qualitySetting in qualitySettings)
		{
			// Results are reset to PassedAll on each run, and then each failed check ORs in its
			// own flag.
			qualitySetting.testResults = GraphicsTestResults.PassedAll;
			
			ShaderModels model = qualitySetting.graphicsRequirements.shaderModel;
			// A Dinosaur model skips the shader test. The other models each look up a hidden
			// shader and fail if it is not supported.
			if(model == ShaderModels.Dinosaur) {}
			else if(model == ShaderModels.ShaderModel1)
			{
				if(!UnityEngine.Shader.Find("Hidden/ShaderModel1_0").isSupported) qualitySetting.testResults |= GraphicsTestResults.FailedShaderModel;
			}
			else if(model == ShaderModels.ShaderModel2)
			{
				if(!UnityEngine.Shader.Find("Hidden/ShaderModel2_0").isSupported) qualitySetting.testResults |= GraphicsTestResults.FailedShaderModel;
			}
			else if(model == ShaderModels.ShaderModel3)
				if(!UnityEngine.Shader.Find("Hidden/ShaderModel3_0").isSupported) qualitySetting.testResults |= GraphicsTestResults.FailedShaderModel;
			
			// Both values are in megabytes. For example, requiring 64 on a 32 MB card sets
			// FailedVideoMemory.
			if(UnityEngine.SystemInfo.graphicsMemorySize < qualitySetting.graphicsRequirements.videoMemory)
				qualitySetting.testResults |= GraphicsTestResults.FailedVideoMemory;
			
			if(qualitySetting.graphicsRequirements.postProcessing)
				if(!UnityEngine.SystemInfo.supportsImageEffects || !UnityEngine.SystemInfo.supportsRenderTextures)
					qualitySetting.testResults |= GraphicsTestResults.FailedPostProcessing;
			
			if(qualitySetting.graphicsRequirements.depthRenderTextures && !UnityEngine.SystemInfo.SupportsRenderTextureFormat(UnityEngine.RenderTextureFormat.Depth))
				qualitySetting.testResults |= GraphicsTestResults.FailedDepthRenderTextures;
			
			if(qualitySetting.graphicsRequirements.shadows && !UnityEngine.SystemInfo.supportsShadows)
				qualitySetting.testResults |= GraphicsTestResults.FailedShadows;
		}
	}
	
	private QualitySetting GetQualitySetting(string qualitySettingName)
	{
		foreach(QualitySetting qs in qualitySettings)
			if(qs.name == qualitySettingName) return qs;
		return null;
	}
}

[System.Serializable]
public class QualitySetting
{
	public string name = string.Empty;
	public int qualityLevelIndex = 0;
	/// <summary>
	/// UpdateQuality applies unityQualityLevel, while qualityLevelIndex only orders settings for
	/// selection and stepping.
	/// </summary>
	public UnityEngine.QualityLevel unityQualityLevel = UnityEngine.QualityLevel.Good;
	public GraphicsRequirements graphicsRequirements;
	[UnityEngine.HideInInspector]
	public GraphicsTestResults testResults = GraphicsTestResults.PassedAll;
}
