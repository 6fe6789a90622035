using System.Runtime.InteropServices;

/// <summary>
/// Data structs shared with the native rules engine.
/// </summary>
public class GameData
{
	[StructLayout(LayoutKind.Sequential)]
	public struct GameTurnLogEntry
	{
		public int logType;
		public int logSourceInstanceID;
		public int logTargetInstanceID;
		public int logData;
	}

	/// <summary>
	/// One engine log index, exactly GameLog.k_maxDataSize bytes.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct GameTurnLog
	{
		public const int k_maxEntries = GameLog.k_maxDataSize / 16;

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = k_maxEntries)]
		public GameTurnLogEntry[] entries;
	}
}

[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
public struct GamePlayerInfo
{
	[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
	public string displayName;
}

[StructLayout(LayoutKind.Sequential)]
public struct GameParameters
{
	public int scenario;
	public int additionalInfluence;
	public uint additionalCardFlags;
}
