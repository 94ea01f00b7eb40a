using System.Collections;
using System.Threading;
using UnityEngine;
using Xunit;

public class CoreTests : Scene
{
	[Fact]
	public void C1_GlobalIsOnePersistentInstanceWithScaleAndRealTime()
	{
		Engine.screenWidth = 1600;
		Global global = Add<Global>(Make("global", Vector3.zero));
		GameObject copy = Make("copy", Vector3.zero);
		Add<Global>(copy);
		Engine.Frame(0.02f);
		Assert.False(copy);
		Assert.Same(global, Global.instance);
		Assert.Equal(1.6f, global.guiMatrix.m00, 4);
		Assert.Equal(1.6f, global.guiMatrix.m11, 4);
		Engine.screenWidth = 500;
		Run(0.5f);
		Assert.Equal(1.6f, global.guiMatrix.m00, 4);
		Run(0.6f);
		Assert.Equal(0.5f, global.guiMatrix.m00, 4);

		Time.timeScale = 0;
		bool ended = false;
		global.StartCoroutine(Wait(global, () => ended = true));
		Engine.Frame(0.25f);
		Assert.Equal(0.25f, Global.realDeltaTime, 4);
		Assert.False(ended);
		Run(0.3f);
		Assert.True(ended);
	}

	static IEnumerator Wait(Global global, System.Action then)
	{
		yield return global.StartCoroutine(global.WaitForRealSeconds(0.5f));
		then();
	}

	[Fact]
	public void C1_GlobalFlowsLoadLevelsOrSendMessages()
	{
		Engine.levels.AddRange(new[] { "Login", "Title", "Game" });
		Global global = Add<Global>(Make("global", Vector3.zero));
		GameObject other = Make("other", Vector3.zero);
		Time.timeScale = 0.5f;
		global.FlowLogin(true);
		Engine.Frame(0.02f);
		Assert.True(EvvivanLogin.forceLogout);
		Assert.False(other);
		Assert.True(global);
		Assert.Equal(1f, Time.timeScale);

		global.levelTitle = "";
		global.FlowTitle();
		Assert.Contains("Error: SendMessage _FlowTitle has no receiver!", Engine.log);
		global.levelGame = "Missing";
		global.FlowGame();
		Run(0.1f);
		Assert.Equal(0f, global.levelLoadProgress);
		global.StartCoroutine(global.StreamLevel(2));
		GameObject scene = Make("scene", Vector3.zero);
		Engine.Frame(0.02f);
		Assert.False(scene);
	}

	[Fact]
	public void C1_GlobalDebugKeysInEditor()
	{
		Global global = Add<Global>(Make("global", Vector3.zero));
		Evvivan evvivan = Add<Evvivan>(Make("evvivan", Vector3.zero));
		evvivan.profile.SetInt("coins", 3);
		Engine.Press("e");
		Engine.Frame(0.02f);
		Assert.False(global.debug);
		Engine.isEditor = true;
		Engine.Press("e");
		Engine.Press("[1]");
		Engine.Frame(0.02f);
		Assert.True(global.debug);
		Assert.Contains("Log: coins: 3", Engine.log);
	}

	[Fact]
	public void C2_MessengerDeliversToListenersOnTheChannel()
	{
		Add<Messenger>(Make("messenger", Vector3.zero));
		RecordKeeper keeper = Load<RecordKeeper>(Make("records", Vector3.zero), r => r.records = new[] { new DataRecord { name = "Score" } });
		Engine.Frame(0.02f);
		keeper.AddTo("Score", 5);
		new MessageNewLevel();
		new MessageQualityUpdated(null, null);
		Assert.Equal(5f, keeper.GetValue("Score"));
		Engine.Frame(0.02f);
		Assert.Equal(0f, keeper.GetValue("Score"));
		Assert.Equal(5f, keeper.GetValue("Score", EnumRecordScope.Game));

		EvvivanProfile profile = new EvvivanProfile();
		profile.SetInt("Score", 9);
		new MessageEvvivanLogin(profile);
		Engine.Frame(0.02f);
		Assert.Equal(9f, keeper.GetValue("Score", EnumRecordScope.Global));
	}

	[Fact]
	public void C3_RecordKeeperKeepsBestPerScope()
	{
		Add<Messenger>(Make("messenger", Vector3.zero));
		RecordKeeper keeper = Load<RecordKeeper>(Make("records", Vector3.zero), r => r.records = new[] {
			new DataRecord { name = "Score" },
			new DataRecord { name = "Lap", type = EnumRecordType.Time, lowIsBetter = true },
			new DataRecord { name = "Run", type = EnumRecordType.Distance } });
		Engine.Frame(0.02f);
		Assert.Equal(1234f, keeper.AddTo("Score", 1234).GetValue(EnumRecordScope.Global));
		Assert.Equal("1,234", keeper.Get("Score").GetString(EnumRecordScope.Game));
		Assert.Equal(3, keeper.Save("Score", 1500));
		Assert.Equal(0, keeper.Save("Score", 1400));
		new MessageNewLevel();
		Engine.Frame(0.02f);
		Assert.Equal(1, keeper.Save("Score", 10));
		new MessageNewGame();
		Engine.Frame(0.02f);
		Assert.Equal(2, keeper.Save("Score", 20));

		Assert.Equal(3, keeper.Save("Lap", 83.4f));
		Assert.Equal(0, keeper.Save("Lap", 90));
		Assert.Equal(3, keeper.Save("Lap", 59.996f));
		Assert.Equal("1:00.00", keeper.Get("Lap").GetString(EnumRecordScope.Global));
		keeper.AddTo("Run", 2.5f);
		Assert.Equal("Score{*}1,500{*}1500{|}Lap{*}1:00.00{*}59.996{|}Run{*}2.50m{*}2.5{|}", keeper.SerializeRecords(EnumRecordScope.Global));

		EvvivanProfile profile = new EvvivanProfile();
		new MessageEvvivanSaveProfile(profile);
		Engine.Frame(0.02f);
		Assert.Equal(1500, profile.GetInt("Score", 0));
		Assert.Equal(2.5f, profile.GetFloat("Run", 0));

		Assert.Null(keeper.AddTo("Nope"));
		Assert.Equal(0f, keeper.GetValue("Nope"));
		Assert.Contains("Warning: Unknown record: Nope", Engine.log);
	}

	[Fact]
	public void C4_ProtectedKeepsValuesEncrypted()
	{
		Protected store = Add<Protected>(Make("protected", Vector3.zero));
		GameObject copy = Make("copy", Vector3.zero);
		Add<Protected>(copy);
		store.SetFloat("speed", 1.5f);
		Assert.Equal(4f, store.AddToFloat("speed", 2.5f));
		Assert.Equal(7, store.AddToInt("lives", 7));
		Assert.Equal(5, store.AddToInt("lives", -2));
		Assert.Equal(4f, store.GetFloat("speed"));
		Assert.Equal(5, store.GetInt("lives"));
		Assert.Equal(0, store.GetInt("none"));
		Assert.DoesNotContain("5", (string)store.hashInts["lives"]);
		Assert.Equal("4", Protected.Decrypt((string)store.hashFloats["speed"]).TrimEnd('\0'));
		Assert.Equal("x", Protected.Decrypt(Protected.Encrypt("x")).TrimEnd('\0'));
		Engine.Frame(0.02f);
		Assert.False(copy);
	}

	[Fact]
	public void C5_EvvivanProfileKeepsTypedValues()
	{
		EvvivanProfile profile = new EvvivanProfile();
		Assert.Equal("none", profile.GetString("name", "none"));
		Assert.Equal(3, profile.AddToInt("coins", 3));
		Assert.Equal(5, profile.AddToInt("coins", 2));
		Assert.Equal(0.75f, profile.AddToFloat("ratio", 0.75f));
		profile.SetString("name", "Ann");
		Assert.Equal(0.75f, profile.GetFloat("ratio", 0));
		Assert.Equal(7, profile.GetInt("other", 7));
		profile.DebugPrint();
		Assert.Equal(3, Engine.log.Count);
		Assert.Contains("Log: coins: 5", Engine.log);
		Assert.Contains("Log: name: Ann", Engine.log);
	}

	EvvivanLoginSimple Login(string url, string hash)
	{
		Add<Messenger>(Make("messenger", Vector3.zero));
		Load<RecordKeeper>(Make("records", Vector3.zero), r => r.records = new[] { new DataRecord { name = "Score" } });
		Add<Evvivan>(Make("evvivan", Vector3.zero)).url = url;
		Add<EvvivanAchievements>(Make("achievements", Vector3.zero));
		EvvivanLoginSimple login = Add<EvvivanLoginSimple>(Make("login", Vector3.zero));
		Engine.Frame(0.02f);
		login.StartCoroutine(login.GetProfile(hash));
		for (int i = 0; i < 500 && !login.isDone; i++) { Thread.Sleep(10); Engine.Frame(0.02f); }
		Engine.Frame(0.02f);
		Assert.True(login.isDone);
		return login;
	}

	[Fact]
	public void C6_LoginFillsTheProfileFromTheServer()
	{
		using (EvvivanServer server = new EvvivanServer(EvvivanServer.FreePort()))
		{
			server.AddProfile("h1", "Ann", "secret", "ann@example.org", new[] { "first", "second" }, "Score", "42", "color", "red", "motto", "");
			Login(server.url, "h1");
			EvvivanProfile profile = Evvivan.instance.profile;
			Assert.True(profile.online);
			Assert.Equal(new[] { "h1", "Ann", "secret", "ann@example.org" }, new[] { profile.hash, profile.name, profile.password, profile.email });
			Assert.Equal("red", profile.GetString("color", ""));
			Assert.Equal("", profile.GetString("motto", "none"));
			Assert.Equal(new ArrayList { "first", "second" }, EvvivanAchievements.instance.unlocked);
			Assert.Equal(42f, RecordKeeper.instance.GetValue("Score", EnumRecordScope.Global));

			Login(server.url, "unknown");
			Assert.False(Evvivan.instance.profile.online);
		}
	}

	[Fact]
	public void C6_LoginWithoutServerIsOffline()
	{
		Login("http://127.0.0.1:" + EvvivanServer.FreePort() + "/", "h1");
		Assert.False(Evvivan.instance.profile.online);
	}
}
