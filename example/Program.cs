// The start. These scripts are engine components, so Unity's part is played here: one small scene is
// built as a scene file holds it (objects inactive, fields set, then activated) and run with
// Engine.Frame on the engine stand-in, with the Evvivan server stand-in on this machine.
using System;
using System.Threading;
using UnityEngine;

using (EvvivanServer server = new EvvivanServer(EvvivanServer.FreePort()))
{
	server.AddProfile("demo", "Demo Player", "secret", "demo@example.org", new[] { "firstFlight" }, "Score", "1200", "Coins", "7");

	GameObject global = new GameObject("Global");
	global.active = false;
	global.AddComponent(typeof(Global));
	global.AddComponent(typeof(Messenger));
	RecordKeeper records = (RecordKeeper)global.AddComponent(typeof(RecordKeeper));
	records.records = new[] { new DataRecord { name = "Score" }, new DataRecord { name = "Coins" } };
	((Evvivan)global.AddComponent(typeof(Evvivan))).url = server.url;
	global.AddComponent(typeof(EvvivanAchievements));
	EvvivanLoginSimple login = (EvvivanLoginSimple)global.AddComponent(typeof(EvvivanLoginSimple));
	global.active = true;

	new GameObject("Main Camera", typeof(Camera)).tag = "MainCamera";

	GameObject body = new GameObject("Body");
	body.active = false;
	body.transform.position = new Vector3(0, 10, 0);
	((Rigidbody)body.AddComponent(typeof(Rigidbody))).useGravity = false;
	body.AddComponent(typeof(BoxCollider));
	body.AddComponent(typeof(ObjectGravity));
	body.active = true;

	Console.WriteLine("Body at height {0:0.00}", body.transform.position.y);
	for (int i = 0; i < 100; i++) Engine.Frame(0.02f);
	Console.WriteLine("After 2 s: height {0:0.00}, speed {1:0.00}", body.transform.position.y, body.rigidbody.velocity.magnitude);

	records.AddTo("Coins", 3);
	Console.WriteLine("Coins after AddTo(3): {0}", records.Get("Coins").GetString(EnumRecordScope.Game));

	login.StartCoroutine(login.GetProfile("demo"));
	for (int i = 0; i < 500 && !login.isDone; i++) { Thread.Sleep(10); Engine.Frame(0.02f); }
	Engine.Frame(0.02f);
	Console.WriteLine("Logged in: {0} (online {1})", Evvivan.instance.profile.name, Evvivan.instance.profile.online);
	Console.WriteLine("Best score from the profile: {0}", records.Get("Score").GetString(EnumRecordScope.Global));
}
