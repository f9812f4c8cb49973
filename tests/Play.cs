using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Drives the game as its start does: the start's scenes, frames and typed input, each test on a
// PlayerPrefs file of its own and a seeded Random.
public abstract class Play
{
	readonly StringWriter log = new StringWriter();
	protected readonly string prefs = Path.GetTempFileName();

	protected void Boot(int splashFrames = 31, int seed = 1)
	{
		PlayerPrefs.path = prefs;
		Application.platform = RuntimePlatform.LinuxPlayer;
		Input.acceleration = Vector3.zero;
		UnityEngine.Random.InitState(seed);
		Console.SetOut(log);
		Scenes.Setup();
		Frames(splashFrames);
	}

	protected void Run(string command) { Scenes.Command(command); }
	protected void Frames(int n) { Run("frames " + n); }
	protected void Tap(Rect r) { Run("click " + (r.x + r.width / 2) + " " + (r.y + r.height / 2)); }

	// What was printed since the last call.
	protected string Said()
	{
		string text = log.ToString();
		log.GetStringBuilder().Clear();
		return text;
	}

	protected static GUIManager_Main Gui { get { return GUIManager_Main.Instance; } }
	protected static Main.MainStates State { get { return Main.Instance.mainstate; } }
	protected static Player Car { get { return Player.Instance; } }
	protected static Vector3 At(Component c) { return c.transform.position; }
	protected static Enemy[] Oncoming { get { return Engine.Live<Enemy>().Where(e => e.isActive).ToArray(); } }
	protected static T[] Named<T>(string name) where T : Component { return Engine.Live<T>().Where(c => c.gameObject.name == name).ToArray(); }

	protected void WaitFor(Func<bool> done, int frames = 900)
	{
		for (int i = 0; !done(); i++)
		{
			Assert.True(i < frames, "waited too long");
			Frames(1);
		}
	}

	protected void SteerTo(float x)
	{
		string key = x > At(Car).x ? "RightArrow" : "LeftArrow";
		Run("press " + key);
		WaitFor(() => Math.Abs(At(Car).x - x) < 0.3f || !Car.Working);
		Run("release " + key);
	}

	// Shoots down the first car of the run; it pays 15 coins.
	protected Enemy ShootDown()
	{
		WaitFor(() => Oncoming.Any());
		Enemy target = Oncoming[0];
		SteerTo(At(target).x);
		Tap(Gui.GUI_Ammo.pixelInset);
		WaitFor(() => !target.isActive);
		return target;
	}

	// With seed 2, the first coin of the run comes down a lane that the car can take.
	protected PowerUp TakeCoin()
	{
		WaitFor(() => Named<PowerUp>("Coin(Clone)").Any(p => p.isActive));
		PowerUp coin = Named<PowerUp>("Coin(Clone)").Single(p => p.isActive);
		WaitFor(() => At(coin).z < 4);
		SteerTo(At(coin).x);
		WaitFor(() => !coin.isActive);
		return coin;
	}

	// Steers into the lane of the next car and waits for the wreck.
	protected void Crash()
	{
		WaitFor(() => Oncoming.Any(e => At(e).z > 20));
		SteerTo(At(Oncoming.First(e => At(e).z > 20)).x);
		WaitFor(() => Engine.Live<RagDestruction>().Any());
	}
}
