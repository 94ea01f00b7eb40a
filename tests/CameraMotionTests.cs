using UnityEngine;
using Xunit;

public class CameraMotionTests : Scene
{
	class Dolly : CameraStateBase
	{
		public override void UpdateCamera(Camera camera) { camera.transform.position = transform.position; }
	}

	class Probe : MonoBehaviour
	{
		public Vector3 shaken, seen;
		public void OnPreRender() { shaken = transform.position; }
		public void OnRenderImage(RenderTexture source, RenderTexture destination) { seen = transform.position; }
	}

	[Fact]
	public void M1_CameraStateMachineRunsTheActiveStateOfHighestPriority()
	{
		GameObject cam = new GameObject("cam", typeof(Camera));
		CameraStateMachine machine = Add<CameraStateMachine>(cam);
		Dolly low = Load<Dolly>(Make("low", new Vector3(1, 0, 0)), s => { s.stateName = "low"; s.statePriority = 1; });
		GameObject high = Make("high", new Vector3(5, 0, 0));
		Load<Dolly>(high, s => { s.stateName = "high"; s.statePriority = 2; });
		Engine.Frame(0.02f);
		machine.StartState("high");
		machine.StartState("low");
		machine.StartState("low");
		machine.StopState("none");
		Engine.Frame(0.02f);
		Near(new Vector3(5, 0, 0), cam.transform.position);
		Assert.Contains("Warning: low already active. StartState ignored.", Engine.log);
		Assert.Contains("Warning: none does not exist. StopState ignored.", Engine.log);

		Object.Destroy(high);
		Engine.Frame(0.02f);
		Assert.False(machine.IsStateRegistered("high"));
		Assert.Same(low, machine.CurrentState());
		Engine.Frame(0.02f);
		Near(new Vector3(1, 0, 0), cam.transform.position);
		low.enabled = false;
		low.enabled = true;
		Assert.True(machine.IsStateRegistered("low"));
	}

	[Fact]
	public void M2_GameCameraMarksTheNearestCamPoint()
	{
		Material debug = new Material(Shader.Find("Debug")), normal = new Material(Shader.Find("Normal"));
		Transform a = Make("a", new Vector3(0, 0, 0)).transform, b = Make("b", new Vector3(10, 0, 0)).transform;
		Add<MeshRenderer>(a.gameObject);
		Add<MeshRenderer>(b.gameObject);
		Transform follow = Make("follow", new Vector3(1, 0, 0)).transform;
		Load<GameCamera>(new GameObject("cam", typeof(Camera)), g => { g.follow = follow; g.camPoints = new[] { a, b }; g.debugColor = debug; g.normalColor = normal; });
		Run(0.12f);
		Assert.Same(debug, a.renderer.material);
		Assert.Same(normal, b.renderer.material);
		follow.position = new Vector3(9, 0, 0);
		Run(0.2f);
		Assert.Same(debug, a.renderer.material);
		Run(0.1f);
		Assert.Same(normal, a.renderer.material);
		Assert.Same(debug, b.renderer.material);
	}

	[Fact]
	public void M3_PlatformerCameraFollowsYOnlyAboveTheCeiling()
	{
		Transform follow = Make("player", new Vector3(5, 1, 0)).transform;
		GameObject cam = Make("cam", Vector3.zero);
		Load<PlatformerCamera2d>(cam, c => { c.follow = follow; c.ceiling = 2; c.soften = 10; });
		Run(3f);
		Near(new Vector3(5, 0, 0), cam.transform.position);
		follow.position = new Vector3(6, 4, 0);
		Engine.Frame(0.02f);
		Near(new Vector3(5.2f, 0.8f, 0), cam.transform.position);
	}

	[Fact]
	public void M4_ShakeCameraOffsetsOnlyDuringRender()
	{
		GameObject cam = Make("cam", new Vector3(1, 1, 1));
		Add<ShakeCamera>(cam);
		Probe probe = Add<Probe>(cam);
		Engine.Frame(0.02f);
		Near(new Vector3(1, 1, 1), cam.transform.position);
		Near(new Vector3(1, 1, 1), probe.seen);
		float offset = Vector3.Distance(new Vector3(1, 1, 1), probe.shaken);
		Assert.InRange(offset, 0.001f, 1.74f);
		Assert.NotEqual(probe.shaken.x, probe.shaken.y);
		Time.timeScale = 0;
		cam.transform.position = new Vector3(3, 4, -10);
		Engine.Frame(0.02f);
		Near(new Vector3(3, 4, -10), cam.transform.position);
		Time.timeScale = 1;
		Run(1f);
		Assert.Null(Get<ShakeCamera>(cam));
		Assert.NotNull(cam.camera);
	}

	[Fact]
	public void M5_BillboardFacesTheCameraFacing()
	{
		Camera cam = MainCamera(new Vector3(0, 5, -10));
		cam.transform.eulerAngles = new Vector3(20, 30, 0);
		GameObject full = Make("full", Vector3.zero), yOnly = Make("yOnly", new Vector3(0, 0, 10)), once = Make("once", Vector3.zero);
		Add<CameraFacingBillboard>(full);
		Load<CameraFacingBillboard>(yOnly, b => b.yOnly = true);
		Load<CameraFacingBillboard>(once, b => b.oneShot = true);
		Engine.Frame(0.02f);
		Near(cam.transform.eulerAngles, full.transform.eulerAngles);
		Near(new Vector3(0, 0, -1), yOnly.transform.forward);
		Near(cam.transform.eulerAngles, once.transform.eulerAngles);
		Assert.Null(Get<CameraFacingBillboard>(once));
	}

	[Fact]
	public void M6_GodRaySitsAtTheTargetLookingAtTheCamera()
	{
		MainCamera(new Vector3(0, 0, -10));
		Transform target = Make("sun", new Vector3(0, 0, 10)).transform;
		GameObject ray = Make("ray", Vector3.zero);
		Load<GodRay>(ray, g => g.target = target);
		Engine.Frame(0.02f);
		Near(target.position, ray.transform.position);
		Near(new Vector3(0, 0, -1), ray.transform.forward);
	}

	[Fact]
	public void M7_M8_AxisRotationAndRotateTurnAtTheirRates()
	{
		GameObject axis = Make("axis", Vector3.zero), rotate = Make("rotate", Vector3.zero);
		axis.transform.eulerAngles = new Vector3(0, 90, 0);
		Load<AxisRotation>(axis, a => { a.localAxis = new Vector3(0, 0, 1); a.angularFrequency = 45; });
		Add<Rotate>(rotate);
		Run(1f);
		Near(new Vector3(0, 90, 45), axis.transform.eulerAngles);
		Near(new Vector3(0, 0, 30), rotate.transform.eulerAngles);
	}

	[Fact]
	public void M9_OrbiterOrbitsItsTarget()
	{
		Transform center = Make("center", Vector3.zero).transform;
		GameObject turning = Make("turning", new Vector3(1, 0, 0)), upright = Make("upright", new Vector3(1, 0, 0)), idle = Make("idle", new Vector3(1, 0, 0));
		Load<Orbiter>(turning, o => { o.target = center; o.speed = 90; });
		Load<Orbiter>(upright, o => { o.target = center; o.speed = 90; o.update = EnumOrbiterUpdate.FixedUpdate; o.preserveOrientation = true; });
		Load<Orbiter>(idle, o => o.update = EnumOrbiterUpdate.LateUpdate);
		Run(1f);
		Near(new Vector3(0, 0, -1), turning.transform.position);
		Near(new Vector3(0, 90, 0), turning.transform.eulerAngles);
		Near(new Vector3(0, 0, -1), upright.transform.position);
		Near(Vector3.zero, upright.transform.eulerAngles);
		Near(new Vector3(1, 0, 0), idle.transform.position);
		Near(Vector3.zero, center.position);
	}

	[Fact]
	public void M10_MimicTransformCopiesWithOffsets()
	{
		Transform target = Make("target", new Vector3(1, 2, 3)).transform;
		target.eulerAngles = new Vector3(0, 90, 0);
		GameObject all = Make("all", Vector3.zero), some = Make("some", new Vector3(7, 7, 7));
		Load<MimicTransform>(all, m => { m.mimicTransform = target; m.localPositionOffset = new Vector3(0, 0, 1); m.worldPositionOffset = new Vector3(0, 1, 0); m.rotationOffset = new Vector3(0, 10, 0); });
		Load<MimicTransform>(some, m => { m.mimicTransform = target; m.mimicPosition = m.mimicRotation = false; m.mimicPositionY = m.mimicRotationY = true; m.worldPositionOffset = new Vector3(1, 0, 0); });
		Engine.Frame(0.02f);
		Engine.Frame(0.02f);
		Near(new Vector3(2, 3, 3), all.transform.position);
		Near(new Vector3(0, 100, 0), all.transform.eulerAngles);
		Near(new Vector3(8, 2, 7), some.transform.position);
		Near(new Vector3(0, 90, 0), some.transform.eulerAngles);
	}

	[Fact]
	public void M11_MimicTransformLaggedEasesThenSnaps()
	{
		Transform target = Make("target", new Vector3(10, 0, 0)).transform;
		target.eulerAngles = new Vector3(0, 90, 0);
		GameObject follower = Make("follower", Vector3.zero);
		MimicTransformLagged lagged = Load<MimicTransformLagged>(follower, m => { m.mimicTransform = target; m.mimicPositionSpeed = 5; });
		Engine.Frame(0.02f);
		Near(new Vector3(1, 0, 0), follower.transform.position);
		Near(new Vector3(0, 1.8f, 0), follower.transform.eulerAngles);
		lagged.SetSpeeds(99f, 100);
		Engine.Frame(0.02f);
		Near(target.position, follower.transform.position);
		Near(target.eulerAngles, follower.transform.eulerAngles);
	}

	[Fact]
	public void M12_M13_OverridePositionAndSetPositionPinAxes()
	{
		GameObject pinned = Make("pinned", new Vector3(1, 2, 3));
		Load<OverridePosition>(pinned, o => { o.xOverride = true; o.xPosition = 5; });
		Transform parent = Make("parent", Vector3.zero).transform, leader = Make("leader", new Vector3(1, 1, 1)).transform;
		GameObject follower = Make("follower", Vector3.zero);
		follower.transform.parent = parent;
		Load<SetPosition>(follower, s => { s.followThis = leader; s.offset = new Vector3(0, 2, 0); s.zOverride = true; s.overridePosition = new Vector3(0, 0, 9); });
		Assert.Null(follower.transform.parent);
		Engine.Frame(0.02f);
		Near(new Vector3(5, 2, 3), pinned.transform.position);
		Near(new Vector3(1, 3, 9), follower.transform.position);
	}

	[Fact]
	public void M14_SimpleMovementMovesByTheAxes()
	{
		GameObject mover = Make("mover", Vector3.zero);
		Load<SimpleMovement>(mover, m => m.speed = 2);
		Engine.SetAxis("Horizontal", 1);
		Engine.SetAxis("Vertical", -0.5f);
		Run(1f);
		Near(new Vector3(2, 0, -1), mover.transform.position);
	}

	[Fact]
	public void M15_CloudMoverDriftsAndWrapsAround()
	{
		GameObject cloud = Make("cloud", Vector3.zero), puff = Make("puff", Vector3.zero);
		puff.transform.parent = cloud.transform;
		Load<CloudMover>(cloud, c => { c.moveSpeed = 1; c.moveRandMax = 0.5f; c.resetDistance = 3; });
		Engine.Frame(0.02f);
		Assert.InRange(cloud.transform.position.x, 1f, 1.5f);
		Assert.InRange(puff.transform.localPosition.x, 0f, 0.5f);
		Engine.Frame(0.02f);
		Engine.Frame(0.02f);
		Assert.True(cloud.transform.position.x > 3);
		Engine.Frame(0.02f);
		Assert.InRange(cloud.transform.position.x, 1f, 1.5f);
	}

	[Fact]
	public void M16_ShakeObjectShakesAboutItsStartThenStops()
	{
		GameObject box = Make("box", new Vector3(1, 1, 1));
		Add<ShakeObject>(box);
		Engine.Frame(0.02f);
		Vector3 first = box.transform.position;
		Engine.Frame(0.02f);
		Assert.InRange(Vector3.Distance(new Vector3(1, 1, 1), first), 0.001f, 1.74f);
		Assert.NotEqual(first.x, first.y);
		Assert.NotEqual(first, box.transform.position);
		Run(1f);
		Assert.Null(Get<ShakeObject>(box));
		Assert.InRange(Vector3.Distance(new Vector3(1, 1, 1), box.transform.position), 0f, 0.2f);
	}

	[Fact]
	public void M17_M18_MouseFollowersFindThePointUnderTheMouse()
	{
		MainCamera(new Vector3(0, 0, -10));
		GameObject pointer = Make("pointer", Vector3.zero), wall = Make("wall", new Vector3(0, 0, 5));
		Add<Mouse3D>(pointer);
		Add<BoxCollider>(wall).size = new Vector3(100, 100, 1);
		Transform cube = Make("cube", Vector3.zero).transform;
		Load<SnapToWalls>(Make("snap", Vector3.zero), s => s.cube = cube);
		Engine.mousePosition = new Vector3(800, 300, 0);
		Engine.Frame(0.02f);
		Near(new Vector3(7.698f, 0, 0), pointer.transform.position);
		Near(new Vector3(11.162f, 0, 4.5f), cube.position);
	}

	[Fact]
	public void M19_ModeSwitcherSwapsTheCharacters()
	{
		Transform guy = Make("guy", new Vector3(1, 0, 0)).transform, pointer = Make("pointer", Vector3.zero).transform, fps = Make("fps", Vector3.zero).transform;
		pointer.localEulerAngles = new Vector3(0, 180, 0);
		fps.gameObject.active = false;
		Load<ModeSwitcher>(Make("switch", Vector3.zero), m => { m.twoDeeGuy = guy; m.twoDeePointer = pointer; m.firstPersonGuy = fps; });
		Engine.Press("left shift");
		Engine.Frame(0.02f);
		Assert.False(guy.gameObject.active || pointer.gameObject.active);
		Assert.True(fps.gameObject.active);
		Near(new Vector3(1, 5, 0), fps.position);
		Near(new Vector3(0, 270, 0), fps.localEulerAngles);
		Engine.Press("left shift");
		Engine.Frame(0.02f);
		Assert.True(guy.gameObject.active && pointer.gameObject.active);
		Assert.False(fps.gameObject.active);
		Near(new Vector3(1.5f, 5, 0), guy.position);
	}

	[Fact]
	public void M20_ColorTrailDistanceGrowsWithSpeed()
	{
		GameObject body = Make("body", Vector3.zero), trail = Make("trail", Vector3.zero);
		Rigidbody rigidbody = Add<Rigidbody>(body);
		rigidbody.useGravity = false;
		trail.transform.parent = body.transform;
		Load<ColorTrailDistance>(trail, c => { c.low = c.hi = 2; });
		rigidbody.velocity = new Vector3(6, 0, 0);
		Engine.Frame(0.02f);
		Near(new Vector3(1, 1, 1), trail.transform.localPosition);
		rigidbody.velocity = new Vector3(0, -30, 0);
		Engine.Frame(0.02f);
		Near(new Vector3(2, 2, 2), trail.transform.localPosition);
	}
}
