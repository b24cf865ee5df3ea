using System;
using UnityEngine;

/// <summary>
/// The start: registers the four scenes and the prefabs the scripts load, then runs the game in the
/// text player from the "Loading" scene, reading the player's commands from standard input.
/// </summary>
public static class Program
{
	public static int Main(string[] args)
	{
		Register();
		return TextPlayer.Run("Loading", Console.In, Console.Out);
	}

	public static void Register()
	{
		Application.RegisterScene("Loading", SceneBuilder.BuildLoading);
		Application.RegisterScene("UI", SceneBuilder.BuildMenu);
		Application.RegisterScene("Glow", SceneBuilder.BuildGlow);
		Application.RegisterScene("Test", SceneBuilder.BuildTest);
		PrefabBuilder.Register();
	}
}
