/*
 * Checks the game end to end by building scenes through Program and driving frames with
 * Program.Frame, then reading component fields, Engine.Fired and CountedPoints. Engine, Input and
 * CountedPoints are static and shared, so parallel runs are turned off. Each test rebuilds its
 * scene with Open and resets the points where it counts them. The expected numbers are checked
 * exactly, mostly to four decimals, so a change in a script's rates or limits shows up here.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The jobs of ../shared/JOBS.md, through the scenes the example builds and the frames it drives.
public class GameTests
{
	/// <summary>
	/// Open calls the builder directly rather than Engine.Load. Copies therefore keep their
	/// numbering from earlier tests, and loadedLevelName keeps its old value. The empty frame runs
	/// every Start and clears any pointer a previous test left held, so the test's first click
	/// counts as a fresh press.
	/// </summary>
	static void Open(Action scene)
	{
		Engine.Objects.Clear();
		scene();
		Frame("");
	}

	static void Frame(string line, int times = 1)
	{
		for (int n = 0; n < times; n++)
		{
			// The report line is discarded; tests read the objects instead.
			Program.Frame(line);
		}
	}

	/// <summary>
	/// First throws in Startscene, which has no truck.
	/// </summary>
	static ForkLiftControl Truck { get { return Engine.Objects.Select(o => o.GetComponent<ForkLiftControl>()).First(t => t != null); } }

	static List<ObjectZugehoerigkeit> AllGoods(Func<ObjectZugehoerigkeit, bool> which)
	{
		return Engine.Objects.Select(o => o.GetComponent<ObjectZugehoerigkeit>()).Where(g => g != null && which(g)).ToList();
	}

	static ObjectZugehoerigkeit Goods(Func<ObjectZugehoerigkeit, bool> which)
	{
		return AllGoods(which).First();
	}

	// The copies that Level1AutoBuild and Level1AutoBuild2 placed.
	static IEnumerable<GameObject> Placed()
	{
		// Relies on "_" appearing only in the names Instantiate gives copies; none of the scene
		// names built in Program contain one.
		return Engine.Objects.Where(o => o.name.Contains('_'));
	}

	static void Rear(ForkLiftControl truck, Func<WheelCollider, float> value, float expected)
	{
		// LB and RB are the rear wheels, and both must match.
		Assert.Equal(expected, value(truck.LB), 4);
		Assert.Equal(expected, value(truck.RB), 4);
	}

	// The left fork at left, the right one mirrored.
	static void Forks(ForkLiftControl truck, float left)
	{
		Assert.Equal(left, truck.ForkLeft.transform.localPosition.z, 4);
		Assert.Equal(-left, truck.ForkRight.transform.localPosition.z, 4);
	}

	static int Score(ObjectZugehoerigkeit g)
	{
		// The test's own score table gives 1, 2 or 5 points. Only one size flag is set on each
		// goods item, so exactly one term counts.
		return (g.isSmallObject ? 1 : 0) + (g.isMediumObject ? 2 : 0) + (g.isLargeObject ? 5 : 0);
	}

	[Fact]
	public void J1_MenuButtonsLoadLevelsOpenAddressesAndQuit()
	{
		var printed = new StringWriter();
		Console.SetOut(printed);
		// GUI rects count from the top, so a pointer y of 338 becomes GUI y 768 − 338 = 430. The
		// scene is rebuilt before each click so every click is a fresh press.
		foreach (string click in new[] { "mouse=456,338", "mouse=456,186", "mouse=152,300" })
		{
			Open(Program.Startscene);
			Frame(click);
		}
		Assert.Contains("OpenURL http://www.stooksy.com/", printed.ToString());
		Assert.Contains("OpenURL http://www.game-studio.example/", printed.ToString());
		// Stopped stays set for the tests that follow. Program.Frame does not check it, so their
		// frames still step.
		Assert.True(Engine.Stopped);
		Open(Program.Startscene);
		// The level loads at the end of this frame's Step. Objects then already hold the new
		// scene, and Truck is its truck.
		Frame("mouse=864,338");
		Assert.Equal("stapler", Application.loadedLevelName);
		Assert.False(Truck.VRView);
		Open(Program.Startscene);
		Frame("mouse=864,186");
		Assert.Equal("controls", Application.loadedLevelName);
		Assert.True(Truck.VRView);
	}

	[Fact]
	public void J2_MenuButtonInALevelLoadsStartscene()
	{
		Open(() => Program.Level(true));
		// The GUI point is (25, 768 − 753) = (25, 15).
		Frame("mouse=25,753");
		Assert.Equal("Startscene", Application.loadedLevelName);
	}

	[Fact]
	public void J3_KeyboardDrivesBrakesSteersAndResets()
	{
		Open(() => Program.Level(false));
		ForkLiftControl truck = Truck;
		Frame("Z");
		Frame("Vertical=-0.5");
		Rear(truck, w => w.motorTorque, 5f);
		Rear(truck, w => w.brakeTorque, 0f);
		Assert.Equal(0.5f, truck.MotorSound.volume, 4);
		// NextFrame replaces all axes, so Vertical is back to 0 in this frame.
		Frame("Horizontal=0.25");
		Rear(truck, w => w.steerAngle, -6.5f);
		Assert.Equal(0.25f, truck.MotorSound.volume, 4);
		Frame("Space");
		Rear(truck, w => w.brakeTorque, 100f);
		Frame("Y");
		Vector3 reset = truck.myself.transform.position;
		Assert.Equal(38.44443f, reset.x, 3);
		Assert.Equal(-22.321f, reset.z, 3);
		// With only a yaw θ, the eulerAngles setter gives y = sin(θ·π/360), so this expects a yaw
		// of 91.2399 degrees.
		Assert.Equal(Math.Sin(91.2399 * Math.PI / 360), truck.myself.transform.rotation.y, 4);
		Frame("");
		// The position is expected to be off by 0.0002 one frame after the reset and back at the
		// reset value the frame after.
		Assert.Equal(0.0002f, Math.Abs(truck.myself.transform.position.x - reset.x), 5);
		Frame("");
		Assert.Equal(reset.x, truck.myself.transform.position.x, 5);
	}

	[Fact]
	public void J4_KeyboardLiftsAndNarrowsTheForksWithHydraulicSound()
	{
		Open(() => Program.Level(false));
		ForkLiftControl truck = Truck;
		// Ten frames reach 0.1, which is 0.01 per frame.
		Frame("I", 10);
		Assert.Equal(0.1f, truck.Forklifter.transform.localPosition.y, 4);
		Assert.Equal(0.1f, truck.ForkLeft.transform.localPosition.y, 4);
		Assert.Equal(0.1f, truck.ForkRight.transform.localPosition.y, 4);
		foreach (string key in new[] { "I", "J", "M", "K" })
		{
			Frame(key);
			Assert.True(truck.HydraulicSound.isPlaying);
			Frame("");
			Assert.False(truck.HydraulicSound.isPlaying);
		}
		Assert.Equal(0.1f, truck.ForkRight.transform.localPosition.y, 4);
		Frame("M", 2);
		Forks(truck, 0.02f);
	}

	[Fact]
	public void J5_OnScreenButtonsMoveTheForksAndBrake()
	{
		Open(() => Program.Level(true));
		ForkLiftControl truck = Truck;
		// Three frames at GUI (874, 518) and one at (874, 718) leave the lift at 0.02, two steps
		// of 0.01.
		Frame("mouse=874,250", 3);
		Frame("mouse=874,50");
		Assert.Equal(0.02f, truck.Forklifter.transform.localPosition.y, 4);
		Frame("mouse=974,150", 2);
		Forks(truck, -0.02f);
		// The GUI point is (512, 698).
		Frame("mouse=512,70");
		Rear(truck, w => w.brakeTorque, 100f);
	}

	[Fact]
	public void J6_JoystickDrivesAndSteers()
	{
		Open(() => Program.Level(true));
		ForkLiftControl truck = Truck;
		Frame("mouse=512,70");
		// The empty frame lets the joystick press start fresh and inside its rest rectangle.
		Frame("");
		Frame("mouse=100,100");
		// The stub moves the inset by 130 − 100 and 150 − 100, giving (80, 100) against a rest
		// position of (50, 50).
		Frame("mouse=130,150");
		Rear(truck, w => w.motorTorque, -5f);
		Rear(truck, w => w.brakeTorque, 0f);
		Rear(truck, w => w.steerAngle, -10.14f);
		Assert.Equal(0.39f, truck.MotorSound.volume, 4);
	}

	[Fact]
	public void J7_PalletsAndStacksFillTheirRows()
	{
		Open(() => Program.Level(false));
		var placed = Placed().Select(o => o.transform.position).ToList();
		Assert.All(Placed(), o => Assert.Same(o, o.GetComponent<ObjectZugehoerigkeit>().MeTheObject));
		// In each row, neighbouring x values lie 4 to 5 apart. The last two rows run from 87.53
		// downward, and the step of −1 makes their gaps positive.
		foreach (var (z, count, from, step) in new[] { (-19.95f, 8, -21.5f, 1), (-14.95f, 8, -21.5f, 1), (-4.95f, 3, -21.5f, 1), (21.59f, 8, 87.53f, -1), (16.63f, 8, 87.53f, -1) })
		{
			var row = placed.Where(p => p.z == z).Select(p => p.x).ToList();
			Assert.Equal(count, row.Count);
			var steps = row.Zip(row.Prepend(from), (x, before) => (x - before) * step);
			Assert.All(steps, d => Assert.InRange(d, 3.9999f, 5.0001f));
		}
		// Twenty builds are pooled by row z and prefab name, the part before "_". Each of the five
		// rows is expected to have used five different prefabs.
		var prefabs = Enumerable.Range(0, 20).SelectMany(build =>
		{
			Open(() => Program.Level(false));
			return Placed().Select(o => (o.transform.position.z, o.name.Split('_')[0]));
		}).ToLookup(copy => copy.Item1, copy => copy.Item2);
		Assert.Equal(5, prefabs.Count);
		Assert.All(prefabs, row => Assert.Equal(5, row.Distinct().Count()));
	}

	[Fact]
	public void J8_StockInTheTruckScoresAndShows()
	{
		CountedPoints.Points = 0;
		Open(() => Program.Level(false));
		// Prefabs are outside Engine.Objects, so this picks a placed copy.
		ObjectZugehoerigkeit pallet = Goods(g => g.isStock);
		Frame(pallet.name + "@60,1,0", 2);
		Assert.Equal(Score(pallet).ToString(), Engine.Objects.Find(o => o.name == "PointsText").GetComponent<TextMesh>().text);
	}

	[Fact]
	public void J9_FastExplosiveGoodsBurnOnceOnANamedHit()
	{
		Open(() => Program.Level(false));
		ObjectZugehoerigkeit goods = Goods(g => g.CanExplode && !g.isCar);
		Frame(goods.name + ">0,0,3");
		Frame(goods.name + "+GroundPlane");
		Assert.True(goods.ObjectDestroyed);
		// Fired was cleared at the start of this frame, so only events from this hit count.
		Assert.Contains(goods.Flames, Engine.Fired);
		Assert.Contains(goods.ExplosionSound, Engine.Fired);
		Assert.Same(goods.Burned, goods.MeTheObject.renderer.material.mainTexture);
		// A second hit crashes but neither flames nor explodes again.
		Frame(goods.name + "+Wall");
		Assert.Contains(goods.CrashSound, Engine.Fired);
		Assert.DoesNotContain(goods.Flames, Engine.Fired);
		Assert.DoesNotContain(goods.ExplosionSound, Engine.Fired);
	}

	[Fact]
	public void J10_FastHitExplodesTheOilTankAndKillsTheDriver()
	{
		Open(() => Program.Level(false));
		OilTankbehavior tank = Engine.Objects.Find(o => o.name == "oiltank").GetComponent<OilTankbehavior>();
		// The flames are already off after Start in Open's frame.
		Assert.False(tank.largeFlames.enabled);
		Frame("oiltank>0,-0.9,0");
		Frame("oiltank+Forklift");
		Assert.Contains(tank.Explosion, Engine.Fired);
		Assert.True(Truck.IamDead);
		// The flames are expected one frame after the explosion.
		Frame("");
		Assert.Contains(tank.largeFlames, Engine.Fired);
	}

	// The rules the jobs rest on.

	[Theory]
	[InlineData(false, "I", "J")]
	[InlineData(true, "mouse=874,250", "mouse=874,50")]
	public void LiftStaysInItsRangeAndTheMastFollowsOnlyInItsBand(bool vrView, string up, string down)
	{
		Open(() => Program.Level(vrView));
		ForkLiftControl truck = Truck;
		// 800 frames push past both limits. The lift stops inside a small band, and the mast is
		// expected near 3.8 at the top and near 0 at the bottom.
		Frame(up, 800);
		Assert.InRange(truck.Forklifter.transform.localPosition.y, 7f, 7.011f);
		Assert.Equal(truck.Forklifter.transform.localPosition.y, truck.ForkLeft.transform.localPosition.y, 4);
		Assert.Equal(truck.Forklifter.transform.localPosition.y, truck.ForkRight.transform.localPosition.y, 4);
		Assert.Equal(3.8f, truck.StangeL.transform.localPosition.y, 1);
		Assert.Equal(truck.StangeL.transform.localPosition.y, truck.StangeR.transform.localPosition.y, 4);
		Frame(down, 800);
		Assert.InRange(truck.Forklifter.transform.localPosition.y, -0.171f, -0.16f);
		Assert.Equal(truck.Forklifter.transform.localPosition.y, truck.ForkLeft.transform.localPosition.y, 4);
		Assert.Equal(truck.Forklifter.transform.localPosition.y, truck.ForkRight.transform.localPosition.y, 4);
		Assert.Equal(0f, truck.StangeR.transform.localPosition.y, 1);
	}

	[Theory]
	[InlineData(false, "K", "M")]
	[InlineData(true, "mouse=974,150", "mouse=774,150")]
	public void ForksAreClampedInBothLevels(bool vrView, string wide, string small)
	{
		Open(() => Program.Level(vrView));
		ForkLiftControl truck = Truck;
		// 40 frames wide and 80 frames narrow are enough to reach each clamp, and the empty frame
		// releases the control.
		Frame(wide, 40);
		Frame("");
		Forks(truck, -0.2169f);
		Frame(small, 80);
		Frame("");
		Forks(truck, 0.499f);
	}

	[Fact]
	public void JoystickInTheDeadZoneReleasesTheBrakeWithoutTorque()
	{
		Open(() => Program.Level(true));
		ForkLiftControl truck = Truck;
		// Grab at the joystick centre, push 50 up, then release, which should leave no torque.
		Frame("mouse=100,100");
		Frame("mouse=100,150");
		Frame("");
		Rear(truck, w => w.motorTorque, 0f);
		Frame("mouse=512,70");
		Frame("");
		// After a brake press and a release, a 0.05 offset from the centre releases the brake
		// without driving.
		Frame("mouse=100,100.05");
		Rear(truck, w => w.brakeTorque, 0f);
		Rear(truck, w => w.motorTorque, 0f);
	}

	[Fact]
	public void SpeedThresholdsAndNamedColliders()
	{
		Open(() => Program.Level(false));
		ObjectZugehoerigkeit goods = Goods(g => g.CanExplode && !g.isCar);
		// Speeds just under 2 leave the goods whole, as does a speed of 2 against the forklift.
		// The same speed against Schrank destroys them.
		Frame(goods.name + ">1.99,0,0");
		Frame(goods.name + "+GroundPlane");
		Assert.False(goods.ObjectDestroyed);
		Frame(goods.name + ">0,2,0");
		Frame(goods.name + "+Forklift");
		Assert.False(goods.ObjectDestroyed);
		Frame(goods.name + ">0,0,-2");
		Frame(goods.name + "+Schrank");
		Assert.True(goods.ObjectDestroyed);

		ObjectZugehoerigkeit car = Goods(g => g.isCar);
		Frame("Car>0,0,1.99");
		Frame("Car+Wall");
		Assert.DoesNotContain(car.ExplosionSound, Engine.Fired);
		// At a speed of 2 the car explodes but is never marked destroyed.
		Frame("Car>2,0,0");
		Frame("Car+Forklift");
		Assert.Contains(car.ExplosionSound, Engine.Fired);
		Assert.False(car.ObjectDestroyed);

		Frame("oiltank>0.89,0,0");
		Frame("oiltank+Wall");
		Assert.False(Truck.DeathByOiltank.DeathByOiltank);
	}

	[Fact]
	public void EachZoneScoresOnEnterAndTakesAwayOnLeave()
	{
		CountedPoints.Points = 0;
		Open(() => Program.Level(false));
		var stock = AllGoods(g => g.isStock);
		var fresh = AllGoods(g => g.isNew);
		// All moves in one line happen in the same frame before Step. The first frame parks
		// everything where no points are given.
		Frame(Place(stock, "0,1,32") + Place(fresh, "60,1,0"));
		Assert.Equal(0, CountedPoints.Points);
		foreach (var (truck, shelf) in new[] { ("49.6,1,-6.4", "-32.9,1,30.1"), ("90.4,1,6.4", "27.9,1,34.9") })
		{
			Frame(Place(stock, truck) + Place(fresh, shelf));
			Assert.Equal(stock.Concat(fresh).Sum(Score), CountedPoints.Points);
			// Leaving a zone takes back exactly what entering it gave.
			Frame(Place(stock, "91,1,0") + Place(fresh, "0,1,36"));
			Assert.Equal(0, CountedPoints.Points);
		}
	}

	[Fact]
	public void DestroyedGoodsScoreOnlyOnTheDump()
	{
		CountedPoints.Points = 0;
		Open(() => Program.Level(false));
		var goods = new[] { Goods(g => g.CanExplode && g.isStock), Goods(g => g.CanExplode && g.isNew) };
		// Place yields " name@0,1,0" for each item, and Replace turns those words into velocity
		// words and then into hit words.
		Frame(Place(goods, "0,1,0").Replace("@0,1,0", ">0,3,0"));
		Frame(Place(goods, "0,1,0").Replace("@0,1,0", "+Wall"));
		// Destroyed goods placed in the truck or on the shelf score nothing.
		Frame(Place(goods.Take(1), "60,1,0") + Place(goods.Skip(1), "0,1,32"));
		Assert.Equal(0, CountedPoints.Points);
		foreach (string dump in new[] { "-33.9,1,4.1", "-25.1,1,19.9" })
		{
			Frame(Place(goods, dump));
			Assert.Equal(goods.Sum(Score), CountedPoints.Points);
			Frame(Place(goods, "-35,1,10"));
			Assert.Equal(0, CountedPoints.Points);
		}
	}

	static string Place(IEnumerable<ObjectZugehoerigkeit> goods, string at)
	{
		// Each word starts with a space, so results can be joined straight into one line.
		return string.Concat(goods.Select(g => " " + g.name + "@" + at));
	}

	[Fact]
	public void HydraulicSoundStopsOneFrameAfterAButtonIsLetGo()
	{
		Open(() => Program.Level(true));
		ForkLiftControl truck = Truck;
		Frame("mouse=774,150");
		Assert.True(truck.HydraulicSound.isPlaying);
		Frame("");
		// The sound still plays in the first frame after release and stops in the second.
		Assert.True(truck.HydraulicSound.isPlaying);
		Frame("");
		Assert.False(truck.HydraulicSound.isPlaying);
	}
}
