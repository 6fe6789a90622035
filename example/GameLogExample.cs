/*
 * Plays a game file through the scene without the engine. BuildScene wires up the objects and
 * sends Start. PlayLine turns each text line into state on TwilightLib and the GameWorld, and an
 * update has GameLog read that state back. PlayLine finds the world through the root object
 * "/TwilightStruggle", so BuildScene must come first.
 */
using System;
using System.Collections.Generic;
using System.IO;

using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part with the stand-ins: builds the scene, plays a game file into the rules
/// engine and the world, and prints the log file that GameLog writes.
/// </summary>
public static class GameLogExample
{
	public static void Main(string[] args)
	{
		Directory.CreateDirectory("Logs");
		GameLog gameLog = BuildScene();

		foreach(string line in File.ReadAllLines(args[0]))
		{
			PlayLine(gameLog, line);
		}
		// A last update covers entries played after the file's final update line, or a file with
		// no update line at all.
		gameLog.UpdateGameLog();

		// Online games name the file by game ID, so "online 77 5400" gives Logs/77.txt; games
		// against the AI give Logs/AI.txt.
		string logName = TwilightLib.GetIsOnlineGame() ? TwilightLib.GetCurrentGameID().ToString() : "AI";
		Console.Write(File.ReadAllText(Path.Combine("Logs", logName + ".txt")));
	}

	/// <summary>
	/// Builds the scene as the engine would load it and sends Start to the log.
	/// </summary>
	public static GameLog BuildScene()
	{
		GameObject prefab = new GameObject("LogItem");
		GameLogItem logItem = prefab.AddComponent<GameLogItem>();
		prefab.AddComponent<LayoutElement>().minWidth = 200;
		logItem.m_LogItemName = AddText(prefab, "Name");
		logItem.m_LogItemDesc = AddText(prefab, "Desc");
		logItem.m_LogItemDetail = AddText(prefab, "Detail");
		logItem.m_colorizer = logItem.m_LogItemName.gameObject.AddComponent<ColorBySuperPower>();
		logItem.m_detalisRect = logItem.m_LogItemDetail.GetComponent<RectTransform>();
		logItem.m_UpperLocalPosition = 150;
		logItem.m_LowerLocalPosition = 0;

		GameObject manager = new GameObject("TwilightStruggle");
		// This is a root object because PlayLine finds it by the path "/TwilightStruggle".
		manager.AddComponent<TwilightStruggle>().m_Prefab_LogItem = prefab;

		GameObject logObject = new GameObject("GameLog");
		GameObject grid = new GameObject("Grid");
		grid.transform.SetParent(logObject.transform, false);
		GameLog gameLog = logObject.AddComponent<GameLog>();
		gameLog.m_grid = grid.AddComponent<HorizontalLayoutGroup>();
		gameLog.m_scrollRect = logObject.AddComponent<ScrollRect>();
		gameLog.m_gridTransform = grid.GetComponent<RectTransform>();

		logObject.SendMessage("Start");
		return gameLog;
	}

	static Text AddText(GameObject parent, string name)
	{
		GameObject textObject = new GameObject(name);
		textObject.transform.SetParent(parent.transform, false);
		return textObject.AddComponent<Text>();
	}

	/// <summary>
	/// Plays one line of a game file into the rules engine stand-in and the world.
	/// </summary>
	public static void PlayLine(GameLog gameLog, string line)
	{
		string[] words = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		// Blank lines and lines whose first word starts with # do nothing.
		if(words.Length == 0 || words[0].StartsWith("#"))
		{
			return;
		}

		GameWorld world = GameObject.Find("/TwilightStruggle").GetComponent<TwilightStruggle>().m_GameWorld;
		switch(words[0])
		{
		case "players":
			// Words 1 and 2 are the USSR player's ID and name, and words 3 and 4 are the US
			// player's.
			world.m_PlayerID = new int[] { Number(words[1]), Number(words[3]) };
			TwilightLib.m_PlayerNames[world.m_PlayerID[0]] = words[2];
			TwilightLib.m_PlayerNames[world.m_PlayerID[1]] = words[4];
			break;
		case "parameters":
			TwilightLib.m_GameParameters.scenario = Number(words[1]);
			TwilightLib.m_GameParameters.additionalInfluence = Number(words[2]);
			TwilightLib.m_GameParameters.additionalCardFlags = (uint)Number(words[3]);
			break;
		case "online":
			// The game ID is parsed as a decimal long, not through Number, and any nonzero ID
			// makes the game online.
			TwilightLib.m_GameID = long.Parse(words[1]);
			TwilightLib.m_SecondsPerPlayer = Number(words[2]);
			break;
		case "turn":
			world.m_Turn = Number(words[1]);
			break;
		case "entry":
			GameData.GameTurnLogEntry entry = new GameData.GameTurnLogEntry();
			// Enum.Parse takes a member name or a plain number, so "99" gives the undefined type
			// 99.
			entry.logType = (int)Enum.Parse<GameEvent.EventType>(words[2]);
			entry.logSourceInstanceID = Number(words[3]);
			entry.logTargetInstanceID = Number(words[4]);
			entry.logData = Number(words[5]);
			int logIndex = Number(words[1]);
			// Pads the log with empty lists so that an entry can name any index: "entry 3" on an
			// empty log first adds lists 0 to 3.
			while(TwilightLib.m_TurnLog.Count <= logIndex)
			{
				TwilightLib.m_TurnLog.Add(new List<GameData.GameTurnLogEntry>());
			}
			TwilightLib.m_TurnLog[logIndex].Add(entry);
			break;
		case "update":
			gameLog.UpdateGameLog();
			break;
		default:
			throw new FormatException("Unknown line: " + line);
		}
	}

	// A number in decimal or 0x hex.
	static int Number(string word)
	{
		// "0x0101" gives 257. With base 16, Convert.ToInt32 reads eight-digit values from
		// 0x80000000 up as negative ints instead of throwing.
		return word.StartsWith("0x") ? Convert.ToInt32(word.Substring(2), 16) : int.Parse(word);
	}
}
