/*
 * A persistent singleton that survives scene loads. It holds game settings, a GUI scale matrix
 * refreshed every second, streamed level loading with progress, a frame delta measured in real
 * time and editor debug keys. The flow methods load named scenes, or send a message to this object
 * when the name is empty.
 */
using System.Collections;
using UnityEngine;

[AddComponentMenu("Global/Global")]
[System.Serializable]
public class Global : MonoBehaviour {
	public string gameVersion = "1.0";
	public string gameName = "SomeGame";
	public EnumBuildTarget build = EnumBuildTarget.Evvivan;
	
	// Mutes
	public bool debug = false;
	public bool muteSound = false;
	public bool muteMusic = false;
	
	public GUISkin defaultSkin;
	
	// Screenscale
	[HideInInspector()]
	public Matrix4x4 guiMatrix;
	
	// Loading
	[HideInInspector()]
	public float levelLoadProgress = 0;
	public string levelLogin = "Login";
	public string levelTitle = "Title";
	public string levelGame = "Game";
	
	
	
	public static Global instance;
	public static Global use;
	public static float realDeltaTime = 0;
	
	public void Awake() {
		// A later copy destroys its whole game object, so the first instance stays the only one.
		if (instance) Destroy (this.gameObject); // Duplicate
		else {
			instance = this;
			use = this;
			
			transform.parent = null;
			DontDestroyOnLoad(this.gameObject);
		}
	}
	
	public void Start () {
		// Init scale
		StartCoroutine( CalculateGUIScale() );
	}
	
	public IEnumerator CalculateGUIScale() {
		while(true) {
			// The scale is the screen width over 1000, so a 1600-pixel-wide screen gives 1.6 on x
			// and y.
			float val = Screen.width/1000f;
			guiMatrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(val,val,1.0f));
			yield return new WaitForSeconds(1.0f);
		}
	}
	
	// Load Level:number
	public IEnumerator StreamLevel(int id) {
		// Progress is polled every frame until the level can be loaded, then reset to 0 just
		// before loading.
		while(!Application.CanStreamedLevelBeLoaded(id)) {
			levelLoadProgress = Application.GetStreamProgressForLevel(id);
			yield return null;
		}
		levelLoadProgress = 0;
		Application.LoadLevel(id);
		yield return null;
	}
	
	// Load level:string
	public IEnumerator StreamLevel(string id) {
		while(!Application.CanStreamedLevelBeLoaded(id)) {
			 // Progress load
			levelLoadProgress = Application.GetStreamProgressForLevel(id);
			yield return null;
		}
		
		levelLoadProgress = 0;
		Application.LoadLevel(id);
		yield return null;
	}
	
	// Flows
	public void FlowLogin( bool logout ) {
		EvvivanLogin.forceLogout = logout;
		StartCoroutine( StreamLevel(levelLogin) );
	}
	
	public void FlowTitle() {
		if (levelTitle==string.Empty) gameObject.SendMessage("_FlowTitle");
		else StartCoroutine( StreamLevel(levelTitle) );
	}
	
	public void FlowGame() {
		if (levelGame==string.Empty) gameObject.SendMessage("_FlowGame");
		else StartCoroutine( StreamLevel(levelGame) );
	}
	
	// Counter
	float lastTime = 0;
	// Keys
	public void Update() {
		// This delta ignores Time.timeScale. On the first frame it measures from startup, because
		// lastTime starts at 0.
		realDeltaTime = Time.realtimeSinceStartup - lastTime;
		lastTime = Time.realtimeSinceStartup; // Up date real time
		
		DebugKeys();
	}
	
	// Debug keys
	void DebugKeys() {
		if (Application.isEditor && Input.GetKeyDown("e")) // Toggle debug mode
			debug = !debug;
		
		if (!debug) return;
		
		// Debug
		if (Input.GetKeyDown("[1]")) Evvivan.instance.profile.DebugPrint();
	}
	
	public IEnumerator WaitForRealSeconds( float time ) {
		float timeout = 0;
		while(timeout < time) { // Wait for real time is slow :(
			// Adds up real frame deltas, so the wait still ends while timeScale is 0.
			timeout += Global.realDeltaTime;
			yield return null;
		}
	}
		
	
	// Level Switch
	public void OnLevelWasLoaded( int id ) {
		// Resets timeScale to 1 after every level load, ending any slowdown or pause left over
		// from the previous scene.
		Time.timeScale = 1;
	}
}
