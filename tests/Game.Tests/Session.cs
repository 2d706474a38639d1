using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Cameras;
using UnityStandardAssets.Characters.ThirdPerson;

/// <summary>A fresh run of the console host, as a player starts it, with what it prints.</summary>
public abstract class Session
{
	readonly StringWriter output = new StringWriter();

	protected Session()
	{
		World.Reset();
		Constants.selectedCharacter = 0;
		Constants.selectedMission = 1;
		Constants.selectedLevel = 1;
		ThirdPersonCharacter.m_isFlying = false;
		ThirdPersonCharacter.detectGround = true;
		RobotTransformation.transformationMode = null;
		Console.SetOut(output);
		Host.Start();
	}

	/// <summary>Runs the host's commands and returns what they printed.</summary>
	protected string Run(params string[] lines)
	{
		int from = output.GetStringBuilder().Length;
		foreach (string line in lines) Host.Run(line);
		return output.ToString().Substring(from);
	}

	protected static GameObject Obj(string name) { return World.Objects.First(g => g.name == name); }
	protected static T Get<T>(string name) { return Obj(name).GetComponent<T>(); }
	protected static bool Shown(string name) { return Obj(name).activeInHierarchy; }
	protected static string Text(string name) { return Get<Text>(name).text; }
	protected static bool Interactable(string name) { return Get<Button>(name).interactable; }

	/// <summary>From the menu to the gameplay scene of the level, with the first character.</summary>
	protected void StartLevel(int level)
	{
		PlayerPrefs.SetInt("currentLevel", level);
		Run("send menus OnplayBtn", "wait 0.02", "send character1 BuyBtnPressed", "send character1 SelectPlayer", "send menus onMission" + ((level + 4) / 5),
			"send level" + level + " StartGame", "wait 0.1");
	}
}
