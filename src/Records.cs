/// <summary>
/// Tracks named statistics, each held at three scopes indexed by EnumRecordScope. RecordKeeper is a
/// persistent singleton that indexes its DataRecords by name in lookup. It zeroes a scope when a
/// new game or level starts, adds to or saves best values across all scopes, and copies Global
/// values from and to msg.profile in the Evvivan handlers. DataRecord holds the per-scope storage
/// and formats values for display and serialization.
/// </summary>
[System.Serializable]
public class DataRecord
{
	public string name = string.Empty;
	public EnumRecordType type = EnumRecordType.Int;
	public bool lowIsBetter = false;
	public float[] values = new float[3] {0f, 0f, 0f};		// level, game, global
	
	public string GetString(EnumRecordScope scope)
	{
		float f = this.GetValue(scope);
		string s = string.Empty;
		switch(type)
		{
			// Uses the current culture. For example, 12345.6 becomes "12,346" as Int, "12345.60"
			// as Float and "12345.60m" as Distance; an unhandled type gives an empty string.
			case EnumRecordType.Int: s = string.Format("{0:#,0}", f); break;
			case EnumRecordType.Float: s = string.Format("{0:0.00}", f); break;
			case EnumRecordType.Time: s = Helpers.FormatTime(f); break;
			case EnumRecordType.Distance: s = string.Format("{0:0.00}m", f); break;
		}
		return s;
	}
	
	
	public void SetValue(EnumRecordScope scope, float value) {
		// Only a scope past the end of values is caught, logged and skipped; GetValue and
		// AddToValue then return 0.
		if((int)scope >= this.values.Length) { UnityEngine.Debug.LogError("DataRecord.SetValue() out of range on "+this.name+", Scope: "+scope); return; }
		this.values[(int)scope] = value;
	}
	
	public float GetValue() { return this.GetValue(EnumRecordScope.Level); }	// defaults to level context
	public float GetValue(EnumRecordScope scope) {
		if((int)scope >= this.values.Length) { UnityEngine.Debug.LogError("DataRecord.GetValue() out of range on "+this.name+", Scope: "+scope); return 0; }
		return this.values[(int)scope];
	}
	
	public float GetLevel() { return this.GetValue(EnumRecordScope.Level); }
	public float GetGame() { return this.GetValue(EnumRecordScope.Game); }
	public float GetGlobal() { return this.GetValue(EnumRecordScope.Global); }
	
	public float AddToValue(EnumRecordScope scope, float add) {
		if((int)scope >= this.values.Length) { UnityEngine.Debug.LogError("DataRecord.AddToValue() out of range on "+this.name+", Scope: "+scope); return 0; }
		this.values[(int)scope] += add;
		return this.values[(int)scope];
	}
}


[System.Serializable]
[UnityEngine.AddComponentMenu("Library/Scoring/Record Keeper")]
public class RecordKeeper : UnityEngine.MonoBehaviour
{
	public DataRecord[] records;
	public System.Collections.Hashtable lookup = new System.Collections.Hashtable();
	
	public static RecordKeeper instance;
	public static RecordKeeper use;
	
	
	public void Awake()
	{
		if(instance) UnityEngine.Object.Destroy(this.gameObject);	// destroy newer copies
		else
		{
			instance = this;
			use = this;
			UnityEngine.Object.DontDestroyOnLoad(this);
			// Records are keyed by name, so a duplicate name leaves only the later record in
			// lookup. Replacing values with three zeros drops any values set in the inspector.
			foreach(DataRecord record in records) { lookup[record.name] = record; record.values = new float[3]; }
		}
	}
	
	public void Start()
	{
		// A duplicate destroyed in Awake does not subscribe.
		if(instance != this) return;
		
		Messenger.instance.Listen("evvivan", this);
		Messenger.instance.Listen("game", this);
	}
	
	public void NewGame()
	{
		foreach(DataRecord record in records) record.SetValue(EnumRecordScope.Game, 0);
	}
	
	public void NewLevel()
	{
		foreach(DataRecord record in records) record.SetValue(EnumRecordScope.Level, 0);
	}
	
	public DataRecord Get(string name) { return this.GetRecord(name); }		// easier syntax
	
	public float GetValue(string name, EnumRecordScope scope) { DataRecord d = this.GetRecord(name); if(d == null) return 0; else return d.GetValue(scope); }		// grabs a record value
	public float GetValue(string name) { return this.GetValue(name, EnumRecordScope.Level); }		// defaults to level context
	
	
	public DataRecord AddTo(string name, float value)
	{
		DataRecord record = this.GetRecord(name);
		if(record == null) { UnityEngine.Debug.LogWarning("Unknown record: "+name); return null; }
		// Adds to every scope at once, so values 2, 5 and 40 become 3, 6 and 41.
		for(int i=0; i < record.values.Length; i++) record.values[i] += value;
		return record;
	}
	public DataRecord AddTo(string name) { return this.AddTo(name, 1f); }		// defaults to adding 1
	
	public int Save(string name, float value)
	{
		DataRecord record = this.GetRecord(name);
		if(record == null) return 0;
		int ret = 0;
		
		// Returns one more than the highest scope index the value beat, or 0 if it beat none or
		// the name is unknown. With values 10, 30 and 50 and higher being better, saving 40 sets
		// level and game to 40 and returns 2. With lowIsBetter, a stored 0 counts as empty and is
		// always replaced.
		if(record.lowIsBetter)
		{
			for(int i=0; i < record.values.Length; i++)
			{
				if(value < record.values[i] || record.values[i] == 0)
				{
					record.values[i] = value;
					ret = i+1;
				}
			}
		}
		else
		{
			for(int i=0; i < record.values.Length; i++)
			{
				if(value > record.values[i])
				{
					record.values[i] = value;
					ret = i+1;
				}
			}
		}
		
		return ret;
	}
	
	
	public string SerializeRecords(EnumRecordScope scope) {
		string d = string.Empty;
		// Each record gives its name, display text and raw value separated by {*}, and every
		// record ends with {|}, including the last.
		foreach(DataRecord record in records) d += record.name + "{*}" + record.GetString(scope) + "{*}" + Helpers.GenericToString(record.GetValue(scope)) + "{|}";
		return d;
	}
	public string SerializeRecords() { return this.SerializeRecords(EnumRecordScope.Game); }		// game scope is the default
	
	
	public void _NewGame(MessageNewGame msg) { this.NewGame(); }
	public void _NewLevel(MessageNewLevel msg) { this.NewLevel(); }
	
	public void _EvvivanLogin(MessageEvvivanLogin msg) {
		foreach(DataRecord record in records)
			if(record.type == EnumRecordType.Int)
				record.SetValue(EnumRecordScope.Global, msg.profile.GetInt(record.name, 0));
			else
				record.SetValue(EnumRecordScope.Global, msg.profile.GetFloat(record.name, 0));
	}
	public void _EvvivanSaveProfile(MessageEvvivanSaveProfile msg) {
		foreach(DataRecord record in records)
			if(record.type == EnumRecordType.Int)
				msg.profile.SetInt(record.name, checked((int)record.GetValue(EnumRecordScope.Global)));
			else
				msg.profile.SetFloat(record.name, record.GetValue(EnumRecordScope.Global));
	}
	
	
	private DataRecord GetRecord(string name)	// internal get single helper
	{
		DataRecord record = (DataRecord)lookup[name];
		if(record != null) return record;
		UnityEngine.Debug.LogWarning("StatKeeper unknown name in Get(): "+name, this);
		return null;
	}
}
