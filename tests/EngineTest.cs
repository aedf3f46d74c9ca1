using System.IO;
using Game.Code.Gameplay.Player;
using HFramework.API;
using UnityEngine;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts each test on an empty scene at normal time.
public abstract class EngineTest
{
	protected readonly StringWriter Errors = new StringWriter();

	protected EngineTest()
	{
		Application.Quit();
		HApi.Gameplay.OnGamePause = null;
		HApi.Development.CustomDevActions.Clear();
		PlayerCar.GodMode = false;
		Time.timeScale = 1;
		System.Console.SetError(Errors);
	}

	// Frames of a quarter of a real second.
	protected static void Frames(int count, bool? touch = null)
	{
		for (int i = 0; i < count; i++)
		{
			Engine.Frame(.25f, touch);
		}
	}
}
