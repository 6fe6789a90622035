public enum Superpower
{
	USSR = 0,
	USA = 1,
}

/// <summary>
/// The game's world state that the log reads.
/// </summary>
public class GameWorld
{
	public int m_Turn;

	// [0] is the USSR player's ID and [1] the US player's, -1 until the sides are set.
	public int[] m_PlayerID = { -1, -1 };

	public Superpower GetSuperpowerFromPlayerID(int playerID)
	{
		return (playerID == m_PlayerID[1]) ? Superpower.USA : Superpower.USSR;
	}
}
