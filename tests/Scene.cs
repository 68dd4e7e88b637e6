using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Base of every test: a cleared engine stand-in, and the few lines a scene file would hold.
public abstract class Scene
{
	protected StringWriter log = new StringWriter();

	protected Scene()
	{
		EngineHost.Reset();
		Console.SetOut(log);
	}

	// Made inactive, so that fields can be set before Awake, as a scene file sets them.
	protected static GameObject Inactive(string name, Transform parent = null)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		if (parent != null) go.transform.parent = parent;
		return go;
	}

	protected static GameObject Child(string name, Transform parent)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		return go;
	}

	protected static void Frames(int count, float seconds = 0.02f)
	{
		for (int i = 0; i < count; i++) EngineHost.Step(seconds);
	}

	protected static void Near(Vector3 expected, Vector3 actual)
	{
		Assert.True((expected - actual).magnitude < 0.001f, expected + " expected, " + actual + " found");
	}

	protected static AnimationCurve Sine()
	{
		AnimationCurve c = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.5f, 1), new Keyframe(1, 0));
		c.preWrapMode = c.postWrapMode = WrapMode.Loop;
		return c;
	}

	protected static Animation Clips(GameObject go, float length, params string[] names)
	{
		Animation a = go.GetComponent<Animation>() ?? go.AddComponent<Animation>();
		foreach (string n in names) a.AddClip(new AnimationClip { name = n, length = length }, n);
		return a;
	}

	protected static AnimationClip Clip(string name, float length = 1)
	{
		return new AnimationClip { name = name, length = length };
	}
}

// Base of the tests of the menus, shop and run: the menu scene as the start builds it, after its first frame.
public abstract class Menu : Scene
{
	protected LTUIInterface game;

	protected Menu()
	{
		Master.gameState = Master.preGameState = GameState.None;
		Master.showXiaobai = Master.showMonkey = true;
		Scenes.BuildMenu();
		Frames(1);
		game = LTUIInterface.instance;
	}

	protected static GameObject Panel(string name)
	{
		return LTUIManager.instance.GetPanel(name);
	}

	protected int Coins { get { return game.GetPlayerCurrency(CurrencyType.Coin); } }
	protected int Diamonds { get { return game.GetPlayerCurrency(CurrencyType.Diamond); } }
	protected string Log { get { return log.ToString(); } }
}
