using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in's state is static, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests {
	// Starts the player at that scene on a fresh install and types the commands; gives what it printed.
	static string Run(string scene, params string[] commands) {
		PlayerPrefs.DeleteAll();
		Time.timeScale = 1f;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		Player.Run(scene, new StringReader(string.Join("\n", commands)));
		return output.ToString();
	}

	static string Play(string scene, params string[] commands) {
		string output = Run(scene, commands);
		Assert.DoesNotContain("Exception", output);
		return output;
	}

	static GameObject Object(string name) => Player.objects[name];

	[Fact]
	public void FreshInstallUnlocksLevelOneOnly() {
		Play("Level Selection", "call LevelSelection LoadLevel Level2");
		Assert.False(Object("Lock1").activeSelf);
		Assert.True(Object("Lock2").activeSelf);
		Assert.True(Object("lockDialog").activeSelf);
		Play("Level Selection", "call LevelSelection LoadLevel Level1");
		Assert.Equal("Level1", Application.loadedLevelName);
	}
}
