// The host's part, which the Unity editor and player play in the game: builds the scenes that the
// scripts load by name (art is blank placeholders), reads one line of input a frame, steps the
// frame, and prints what a player would see and hear. See README.md for the input words.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Main feeds typed input to Frame one line at a time. The static constructor registers every scene
/// builder in Engine.Scenes, so Engine.Load and in-game level changes can find a builder by its
/// name.
/// </summary>
public static class Program
{
	/// <summary>
	/// Report increases this by one for each frame. Engine.Load never resets it, so the numbers
	/// keep counting across level changes.
	/// </summary>
	static int frame;

	/// <summary>
	/// A static constructor runs before any static member of Program is first used. The scenes are
	/// therefore registered before Main calls Engine.Load, and before a test calls Frame or Level
	/// directly.
	/// </summary>
	static Program()
	{
		Engine.Scenes["Startscene"] = Startscene;
		// "stapler" and "controls" use the same builder and differ only in the flag passed to
		// Level.
		Engine.Scenes["stapler"] = () => Level(false);
		Engine.Scenes["controls"] = () => Level(true);
	}

	public static void Main(string[] args)
	{
		// The first argument picks the starting level. Engine.Load indexes Scenes directly, so an
		// unregistered name throws instead of loading.
		Engine.Load(args.Length > 0 ? args[0] : "Startscene");
		string line;
		// The loop ends when Application.Quit sets Engine.Stopped or when input runs out.
		while (!Engine.Stopped && (line = Console.ReadLine()) != null)
		{
			// A trailing "*n" repeats the line n times, so "I*10" runs the word "I" for 10 frames.
			// If the text after the last star is not an integer, the line is kept whole and runs
			// once. A count of zero or less runs no frames.
			int times = 1, star = line.LastIndexOf('*'), count;
			if (star >= 0 && int.TryParse(line.Substring(star + 1), out count))
			{
				times = count;
				line = line.Substring(0, star);
			}
			// Checking Stopped here ends a repeat in the middle of its count as soon as a frame
			// quits.
			for (int n = 0; n < times && !Engine.Stopped; n++)
			{
				Console.WriteLine(Frame(line));
			}
		}
	}

	// One frame of typed input; returns the line that tells what came of it.
	public static string Frame(string line)
	{
		// Input is gathered from the whole line before any of it is applied. A null pointer means
		// the mouse button is not held this frame.
		var keys = new List<KeyCode>();
		var axes = new Dictionary<string, float>();
		var hits = new List<GameObject[]>();
		Vector3? pointer = null;
		// Clearing Fired before stepping means Report lists only what happened in this frame.
		Engine.Fired.Clear();
		foreach (string word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
		{
			// Each word is a head, one operator and a tail, split at the first '=', '@', '>' or
			// '+'. For "Pallet1_3@60,1,0" the head is "Pallet1_3", the kind is '@' and the tail is
			// "60,1,0". With no operator, at is -1 and the tail is the whole word.
			int at = word.IndexOfAny(new[] { '=', '@', '>', '+' });
			string head = at < 0 ? word : word.Substring(0, at), tail = word.Substring(at + 1);
			char kind = at < 0 ? ' ' : word[at];
			// A piece that does not parse becomes NaN, which makes numbers false. For "Car+Wall"
			// the tail "Wall" gives [NaN].
			float[] v = tail.Split(',').Select(p => float.TryParse(p, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : float.NaN).ToArray();
			bool numbers = !v.Any(float.IsNaN);
			// The head is looked up even for key words. A name that matches no scene object gives
			// null, which fails the branches below that need a target.
			GameObject target = Find(head);
			// Enum.IsDefined matches member names exactly, so "space" is not read as
			// KeyCode.Space.
			if (kind == ' ' && Enum.IsDefined(typeof(KeyCode), word))
			{
				keys.Add(Enum.Parse<KeyCode>(word));
			}
			else if (kind == '=' && (head == "Vertical" || head == "Horizontal") && numbers && v.Length == 1)
			{
				// A later word for the same axis overwrites an earlier one.
				axes[head] = v[0];
			}
			else if (kind == '=' && head == "mouse" && numbers && v.Length == 2)
			{
				pointer = new Vector3(v[0], v[1], 0f);
			}
			else if (kind == '@' && target != null && numbers && v.Length == 3)
			{
				target.transform.position = new Vector3(v[0], v[1], v[2]);
			}
			else if (kind == '>' && target != null && target.GetComponent<Rigidbody>() != null && numbers && v.Length == 3)
			{
				target.GetComponent<Rigidbody>().velocity = new Vector3(v[0], v[1], v[2]);
			}
			else if (kind == '+' && target != null && Find(tail) != null)
			{
				// Hits are only queued here. They are delivered after every word has been applied,
				// so a '>' later in the same line still sets the velocity the hit sees, and
				// scripts' Update in this frame sees the hit's effects.
				hits.Add(new[] { target, Find(tail) });
			}
			else
			{
				// Unreadable words go to standard error, which keeps standard output to one report
				// line per frame.
				Console.Error.WriteLine("can't read " + word);
			}
		}
		// Keys held last frame become heldBefore, so GetKeyUp is true on the first frame without
		// the key. The previous pointer state becomes pressedBefore, so a GUI.Button registers
		// only if the frame before had no pointer.
		Input.NextFrame(keys, axes, pointer);
		foreach (GameObject[] hit in hits)
		{
			// OnCollisionEnter is sent only to the first object's scripts, with the second
			// object's collider.
			Engine.Hit(hit[0], hit[1]);
		}
		// Step ends with any level load requested this frame, so Report already shows the new
		// level's name and objects.
		Engine.Step();
		return Report();
	}

	static string Report()
	{
		// A typical opening is "frame 3 stapler".
		var seen = new List<string> { "frame " + ++frame + " " + Application.loadedLevelName };
		ForkLiftControl truck = Script<ForkLiftControl>();
		// Startscene has no ForkLiftControl, so menu frames report only the frame line and events.
		// Level builds the truck together with the points text read below.
		if (truck != null)
		{
			seen.Add(string.Format(CultureInfo.InvariantCulture,
				"truck {0} lift {1:0.000} forks {2:0.000}/{3:0.000} mast {4:0.000} torque {5:0.00} brake {6:0} steer {7:0.00} volume {8:0.00} hydraulic {9} points {10} dead {11}",
				truck.myself.transform.position, truck.Forklifter.transform.localPosition.y, truck.ForkLeft.transform.localPosition.z,
				truck.ForkRight.transform.localPosition.z, truck.StangeL.transform.localPosition.y, truck.LB.motorTorque, truck.LB.brakeTorque,
				truck.LB.steerAngle, truck.MotorSound.volume, truck.HydraulicSound.isPlaying ? "on" : "off",
				Script<PointsTextatRuntime>().PointsMesh.text, truck.IamDead));
		}
		// Transform entries come from Instantiate's copies and emitter entries from Emit. Of the
		// sounds, only goods crash and explosion sounds and the tank explosion are named, so a
		// played hydraulic or motor sound adds nothing.
		foreach (Component fired in Engine.Fired)
		{
			var goods = fired.GetComponent<ObjectZugehoerigkeit>();
			var tank = fired.GetComponent<OilTankbehavior>();
			if (fired is Transform)
			{
				seen.Add(fired.name + " placed at " + fired.transform.position);
			}
			else if (fired is ParticleEmitter)
			{
				seen.Add(fired.name + " flames");
			}
			else if (goods != null && fired == goods.CrashSound)
			{
				seen.Add(fired.name + " crash");
			}
			else if ((goods != null && fired == goods.ExplosionSound) || (tank != null && fired == tank.Explosion))
			{
				seen.Add(fired.name + " explosion");
			}
		}
		// This runs over all objects on every frame, so a burned object appears in each later
		// report, not only in the frame it burned. Reading material gives that renderer its own
		// material on first use.
		foreach (GameObject o in Engine.Objects)
		{
			var goods = o.GetComponent<ObjectZugehoerigkeit>();
			if (goods != null && goods.ObjectDestroyed && o.renderer.material.mainTexture == goods.Burned)
			{
				seen.Add(o.name + " burned");
			}
		}
		// Distinct drops repeats, such as one sound fired twice in the same frame.
		return string.Join(" | ", seen.Distinct());
	}

	static GameObject Find(string name)
	{
		// Copies are named with a "_n" suffix and prefabs are not in Engine.Objects. A prefab name
		// such as "Pallet1" therefore finds nothing, while "Pallet1_3" or "Car" can be found.
		return Engine.Objects.Find(o => o.name == name);
	}

	static T Script<T>() where T : Component
	{
		// Returns the first matching component in scene order, or null if there is none.
		return Engine.Objects.Select(o => o.GetComponent<T>()).FirstOrDefault(s => s != null);
	}

	// A scene object with a collider, so that it can be hit.
	static GameObject Add(string name)
	{
		var o = new GameObject(name);
		o.AddComponent<Collider>();
		// Only objects in Engine.Objects get Start, Update and OnGUI and can be found by Find.
		Engine.Objects.Add(o);
		return o;
	}

	public static void Startscene()
	{
		Menu menu = Add("Menu").AddComponent<Menu>();
		menu.View3D = new Texture { name = "View3D" };
		menu.VRView = new Texture { name = "VRView" };
		menu.GetVRHeadset = new Texture { name = "GetVRHeadset" };
		menu.MoreVRGames = new Texture { name = "MoreVRGames" };
		menu.Exit = new Texture { name = "Exit" };
	}

	// "stapler" is the keyboard level, "controls" the VR level with on-screen buttons and joystick.
	public static void Level(bool vrView)
	{
		GameObject stick = Add("Joystick");
		// UMJDemo_Joystick takes this inset as its rest rectangle in Start. A press inside x and y
		// 50 to 150 grabs it, with its centre at (100, 100).
		stick.AddComponent<GUITexture>().pixelInset = new Rect(50f, 50f, 100f, 100f);
		stick.AddComponent<UMJDemo_Joystick>();

		GameObject tank = Add("oiltank");
		tank.transform.position = new Vector3(-10f, 1f, 25f);
		tank.AddComponent<Rigidbody>();
		OilTankbehavior oil = tank.AddComponent<OilTankbehavior>();
		oil.MeTheOiltank = tank;
		oil.largeFlames = tank.AddComponent<ParticleEmitter>();
		oil.Explosion = tank.AddComponent<AudioSource>();

		GameObject forklift = Add("Forklift");
		forklift.transform.position = new Vector3(30f, 0.539f, -10f);
		ForkLiftControl control = forklift.AddComponent<ForkLiftControl>();
		control.VRView = vrView;
		control.myself = forklift.AddComponent<Rigidbody>();
		control.LB = forklift.AddComponent<WheelCollider>();
		control.RB = forklift.AddComponent<WheelCollider>();
		control.RF = forklift.AddComponent<WheelCollider>();
		control.LF = forklift.AddComponent<WheelCollider>();
		control.HydraulicSound = forklift.AddComponent<AudioSource>();
		control.MotorSound = forklift.AddComponent<AudioSource>();
		// Transforms have no parents here, so these parts are separate scene objects whose
		// positions are set independently of the truck.
		control.Forklifter = Add("Forklifter");
		control.ForkLeft = Add("ForkLeft");
		control.ForkRight = Add("ForkRight");
		control.StangeL = Add("StangeL");
		control.StangeR = Add("StangeR");
		// Both fields hold the one GUITexture on the stick object.
		control.JoystickTexture = control.JoystickLeft = stick.GetComponent<GUITexture>();
		control.Joystick1 = stick.GetComponent<UMJDemo_Joystick>();
		control.Bremspedal = new Texture { name = "Bremspedal" };
		control.DeathByOiltank = oil;

		Level1AutoBuild pallets = Add("Level1AutoBuild").AddComponent<Level1AutoBuild>();
		pallets.Palette1 = Goods("Pallet1", true, 1, false);
		pallets.Palette2 = Goods("Pallet2", true, 2, false);
		pallets.Palette3 = Goods("Pallet3", true, 3, true);
		pallets.Palette4 = Goods("Pallet4", true, 1, true);
		pallets.Palette5 = Goods("Pallet5", true, 3, true);
		Level1AutoBuild2 stacks = Add("Level1AutoBuild2").AddComponent<Level1AutoBuild2>();
		stacks.Staple1n = Goods("Stack1", false, 1, false);
		stacks.Staple2n = Goods("Stack2", false, 2, false);
		stacks.Staple3n = Goods("Stack3", false, 3, true);
		stacks.Staple4n = Goods("Stack4", false, 2, true);
		stacks.Staple5n = Goods("Stack5", false, 3, true);

		// The car is built like the other goods but is also put into the scene. Its scripts
		// therefore run and it can be named in input as "Car".
		ObjectZugehoerigkeit car = Goods("Car", false, 3, true).GetComponent<ObjectZugehoerigkeit>();
		car.isNew = false;
		car.isCar = true;
		car.transform.position = new Vector3(60f, 0.5f, 20f);
		Engine.Objects.Add(car.gameObject);

		// These objects carry only a name and a collider. Input words target them, as in
		// "Pallet1_2+Wall".
		Add("GroundPlane");
		Add("Wall");
		Add("Schrank");
		GameObject points = Add("PointsText");
		points.AddComponent<PointsTextatRuntime>().PointsMesh = points.AddComponent<TextMesh>();
		Add("ParkingTrigger").AddComponent<ParkingTrigger>().Gabelstapler = forklift;
	}

	// Goods kept out of the scene, as a prefab is, for copies to be placed; size 1, 2 or 3 is
	// small, medium or large. Stock goods score in the truck, the others on the shelf.
	static Transform Goods(string name, bool stock, int size, bool explosive)
	{
		// Unlike objects made by Add, this object is not added to Engine.Objects. It gets no Start
		// or Update and cannot be found by name. Instantiate adds each copy to the scene.
		var o = new GameObject(name);
		o.AddComponent<Collider>();
		o.AddComponent<Rigidbody>();
		o.AddComponent<Renderer>();
		ObjectZugehoerigkeit goods = o.AddComponent<ObjectZugehoerigkeit>();
		goods.isStock = stock;
		// Every goods item is either stock or new. Level sets the car's isNew back to false
		// afterwards, so the car is neither.
		goods.isNew = !stock;
		// Sizes 1 to 3 set exactly one of the three flags, and any other size sets none.
		goods.isSmallObject = size == 1;
		goods.isMediumObject = size == 2;
		goods.isLargeObject = size == 3;
		goods.CanExplode = explosive;
		// Both sounds are separate AudioSources, and Report tells them apart only by reference.
		goods.CrashSound = o.AddComponent<AudioSource>();
		goods.ExplosionSound = o.AddComponent<AudioSource>();
		goods.Flames = o.AddComponent<ParticleEmitter>();
		// Instantiate remaps only references to the original object and its components, so every
		// copy shares this Texture. Report compares a renderer's texture with it by reference.
		goods.Burned = new Texture { name = "Burned" };
		// Instantiate points each copy's MeTheObject at the copy itself.
		goods.MeTheObject = o;
		return o.transform;
	}
}
