using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts with no objects and empty PlayerPrefs, the host's scenes registered,
/// and what the game prints captured.</summary>
public abstract class GameTest : IDisposable
{
	readonly StringWriter output = new StringWriter();
	readonly TextWriter console = Console.Out;

	protected GameTest()
	{
		Engine.Reset();
		Scenes.Register();
		UnityEngine.Advertisements.Advertisement.ready = true;
		Console.SetOut(output);
	}

	public void Dispose()
	{
		Console.SetOut(console);
	}

	/// <summary>What was printed since the last call.</summary>
	protected string Printed()
	{
		string text = output.ToString();
		output.GetStringBuilder().Clear();
		return text;
	}

	protected static int Count(string text, string part)
	{
		int n = 0;
		for (int i = text.IndexOf(part); i >= 0; i = text.IndexOf(part, i + 1)) n++;
		return n;
	}

	/// <summary>Loads a scene and runs its first frame, as the host does.</summary>
	protected static void Open(string scene)
	{
		Engine.Load(scene);
		Program.Run("wait 0");
	}

	protected static void Run(params string[] commands)
	{
		foreach (string command in commands)
		{
			Program.Run(command);
		}
	}

	protected static T Get<T>(string objectName) where T : class
	{
		return Program.Find(objectName, false).GetComponent<T>();
	}

	protected static bool Active(string objectName)
	{
		return Program.Find(objectName, false).activeInHierarchy;
	}
}
