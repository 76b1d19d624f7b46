using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in holds static state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the program afresh and reads what it prints.
public class Host : IDisposable
{
	protected StringWriter output = new StringWriter();
	TextWriter console = Console.Out;

	public Host()
	{
		Engine.Reset();
		PlayerPrefs.DeleteAll();
		Screen.SetResolution(1080, 1920, false);
		Console.SetOut(output);
	}

	public void Dispose()
	{
		Console.SetOut(console);
	}

	protected static void Frames(int count, float deltaTime = 0.1f)
	{
		for (int i = 0; i < count; i++) Engine.Frame(deltaTime);
	}

	protected static string TextOf(string name)
	{
		return GameObject.Find(name).GetComponent<Text>().text;
	}
}
