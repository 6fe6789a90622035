/// <summary>
/// Names the types that a turn-log entry's logType can hold.
/// </summary>
public class GameEvent
{
	/// <summary>
	/// Types of the entries in the engine's turn log.
	/// </summary>
	public enum EventType
	{
		/// <summary>
		/// Values follow declaration order from 0, so moving or inserting a member changes what
		/// every stored logType number means.
		/// </summary>
		LogBeginTurn,
		LogEndTurn,
		LogBeginActionRound,
		LogEndActionRound,
		LogBeginCardEvent,
		LogEndCardEvent,
		LogBeginOps,
		LogEndOps,
		LogInfluenceChange,
		LogRevealHeadline,
		LogCoupResult,
		LogRealignmentResult,
		LogWarResult,
		LogMilitaryOps,
		LogDefconLevel,
		LogVPTrack,
		LogSpaceRaceResult,
		LogSpaceRaceAdvance,
		LogDiscard,
		LogCardInPlayStatus,
		LogCancelAction,
		LogReportSides,
		LogRevealCard,
		LogPlayAdditionalCard,
		LogTrapResult,
		LogBiddingResult,
		LogGrainSalesResult,
		LogChernobyl,
		LogOlympics,
		LogReshuffle,
	}
}
