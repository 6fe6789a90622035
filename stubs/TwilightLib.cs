// Stand-in for the game's native rules engine and its wrapper TwilightLib, which are not to be had
// here. It holds the engine's state in public static fields that its caller fills (the example, or
// a test), and answers GameLog's calls from that state.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

public static class TwilightLib
{
	// The turn log: one list of entries per log index.
	public static List<List<GameData.GameTurnLogEntry>> m_TurnLog = new List<List<GameData.GameTurnLogEntry>>();
	// The players' display names by player ID.
	public static Dictionary<int, string> m_PlayerNames = new Dictionary<int, string>();
	public static GameParameters m_GameParameters;
	// The online game's ID, 0 for a game against the AI.
	public static long m_GameID;
	public static int m_SecondsPerPlayer;

	static IntPtr m_GameParametersPtr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(GameParameters)));

	public static int GetGameTurnLogCount()
	{
		return m_TurnLog.Count;
	}

	/// <summary>
	/// Writes the entries of logIndex into buffer as a GameData.GameTurnLog, the unused entries
	/// zero, and returns how many it holds.
	/// </summary>
	public static int GetGameTurnLogBuffer(int logIndex, IntPtr buffer, int bufferSize)
	{
		GameData.GameTurnLog log = new GameData.GameTurnLog();
		log.entries = new GameData.GameTurnLogEntry[GameData.GameTurnLog.k_maxEntries];
		if(Marshal.SizeOf(log) > bufferSize)
		{
			return 0;
		}
		m_TurnLog[logIndex].CopyTo(log.entries);
		Marshal.StructureToPtr(log, buffer, false);
		return m_TurnLog[logIndex].Count;
	}

	public static void GetGamePlayerInfo(int playerID, IntPtr buffer, int bufferSize)
	{
		GamePlayerInfo playerInfo = new GamePlayerInfo();
		playerInfo.displayName = m_PlayerNames[playerID];
		if(Marshal.SizeOf(playerInfo) <= bufferSize)
		{
			Marshal.StructureToPtr(playerInfo, buffer, false);
		}
	}

	public static IntPtr GetGameParameters()
	{
		Marshal.StructureToPtr(m_GameParameters, m_GameParametersPtr, false);
		return m_GameParametersPtr;
	}

	public static bool GetIsOnlineGame()
	{
		return m_GameID != 0;
	}

	public static long GetCurrentGameID()
	{
		return m_GameID;
	}

	/// <summary>
	/// The seconds per player that the game started with.
	/// </summary>
	public static int NetworkGetGameStartingTimer(long gameID)
	{
		return (gameID == m_GameID) ? m_SecondsPerPlayer : 0;
	}
}
