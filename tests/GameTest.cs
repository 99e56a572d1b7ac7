using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts on a clean engine with empty PlayerPrefs and seeded randomness, and fails when a
// script threw.
public abstract class GameTest : IDisposable
{
	protected readonly StringWriter output = new StringWriter();
	readonly TextWriter console = Console.Out;

	protected GameTest()
	{
		Engine.Reset();
		PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "game-tests-playerprefs.txt");
		PlayerPrefs.DeleteAll();
		UnityEngine.Random.InitState(1);
		Scenes.Register();
		Console.SetOut(output);
	}

	public void Dispose()
	{
		Console.SetOut(console);
		Assert.True(Engine.errors == 0, output.ToString());
	}

	protected static GameObject Find(string name) => Engine.Find(name);
	protected static bool Shown(string name) => Find(name).activeInHierarchy;
	protected static string TextOf(string name) => Find(name).GetComponent<UnityEngine.UI.Text>().text;
	protected static void Send(string name, string method, object value = null) => Find(name).SendMessage(method, value);

	protected static void Saved(int coins, string suits = "1,-1,-1,-1,-1,-1,-1,-1,-1,-1", string parachutes = "1,-1,-1,-1,-1,-1,-1,-1,-1,-1", string weapons = "1,-1,-1,-1,-1,-1,-1,-1,-1,-1")
	{
		PlayerPrefs.SetString("gameInstalled", "yes");
		PlayerPrefs.SetInt("TotalCoins", coins);
		PlayerPrefs.SetString("suitState", suits);
		PlayerPrefs.SetString("parachuteState", parachutes);
		PlayerPrefs.SetString("weaponState", weapons);
	}

	// Quits as the host does, and starts again from the saved file.
	protected static void Restart()
	{
		PlayerPrefs.Save();
		Engine.Reset();
	}

	protected static void OpenMenu()
	{
		Engine.Load("Level1_menu");
		Engine.Run(2.1f);
	}

	// New game from the menu, then the intro until the fall ends; spawning stops unless asked for,
	// so that only what a test places meets the player.
	protected static void StartRun(bool spawning = false)
	{
		Send("Menu", "newGameBtnClicked");
		Engine.Run(1.1f);
		WaitForTheFall(spawning);
	}

	protected static void WaitForTheFall(bool spawning = false)
	{
		while (!swipeDetection.instance.startSwipe) Engine.Step();
		gameManager.instance.startSpawn = spawning;
	}

	protected static GameObject Place(string prefab, float x = 0, float y = 0)
	{
		GameObject copy = UnityEngine.Object.Instantiate(Find(prefab));
		copy.transform.position = Find("Player").transform.position + new Vector3(x, y);
		return copy;
	}
}
