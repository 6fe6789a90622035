/*
 * Builds a horizontally scrolling game log from turn-log records read out of TwilightLib and
 * mirrors the result to a text file. UpdateGameLog asks the native side how many log records exist
 * and calls UpdateSingleGameLogEntry for each new one. UpdateSingleGameLogEntry copies a record
 * into a pinned buffer, decodes its packed entries into a headline, a card line and a detail text,
 * and writes them onto one GameLogItem. NewLogItem creates either ordinary entries or one "TURN n"
 * root per turn, and DisplayTurnLog decides which of the two lists is visible and resizes the
 * scroll content to match. Every item goes through GameLogItem.Create and is parented under
 * m_grid.
 */
using System.Runtime.InteropServices;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

public class GameLog : MonoBehaviour 
{
	/// <summary>
	/// Byte size of the pinned buffer that receives one turn record; it is passed to the native
	/// call as the limit it may write.
	/// </summary>
	public const int k_maxDataSize = 4096;
    public HorizontalLayoutGroup m_grid;
	public ScrollRect m_scrollRect;
	public RectTransform m_gridTransform;
 	/// <summary>
 	/// Ordinary entries, indexed the same way as the native log records, so log_index N is always
 	/// m_logItemList[N].
 	/// </summary>
 	List<GameLogItem> m_logItemList = new List<GameLogItem>();
	/// <summary>
	/// One clickable root per turn number; NewLogItem never adds two roots for the same turn.
	/// </summary>
	List<GameLogItem> m_logItemListTurns = new List<GameLogItem>();
	/// <summary>
	/// Newest ordinary entry; its LayoutElement width also sets the item width used to size the
	/// grid.
	/// </summary>
	GameLogItem	m_logItemCurrent;
	/// <summary>
	/// Turn last passed to DisplayTurnLog, reused when a new ordinary entry must keep the current
	/// filter.
	/// </summary>
	int m_displayTurn;

	// Use this for initialization
    void Start () 
    {
		// A sensitivity of zero stops the scroll wheel from moving the log, so only dragging or
		// code changes the position.
		m_scrollRect.scrollSensitivity = 0;
    }
	
	// Update is called once per frame
    void Update () 
    {
    	
    }

	/// <summary>
	/// Shows the ordinary entries of one turn and the roots of all other turns, then widens the
	/// grid to fit. Entries with turnNumber 0 have not yet been assigned a turn, so they show under
	/// every filter. It reads m_logItemCurrent, so at least one ordinary entry must exist before it
	/// is called.
	/// </summary>
	public void DisplayTurnLog(int turnNumber)
	{
		m_displayTurn = turnNumber;

		int numVisible = 0;
		foreach(GameLogItem logItem in m_logItemList)
		{
			if(logItem.turnNumber == 0 || logItem.turnNumber == turnNumber)
			{
				numVisible++;
				logItem.gameObject.SetActive(true);
			}
			else
			{
				logItem.gameObject.SetActive(false);
			}
		}

		// The root of the displayed turn is hidden because its own entries are shown in its place;
		// every other turn stays collapsed to its root.
		foreach(GameLogItem logItem in m_logItemListTurns)
		{
			if(logItem.turnNumber != turnNumber)
			{
				numVisible++;
				logItem.gameObject.SetActive(true);
			}
			else
			{
				logItem.gameObject.SetActive(false);
			}
		}

		LayoutElement layout = m_logItemCurrent.gameObject.GetComponent<LayoutElement>();
		Vector2 deletas = m_gridTransform.sizeDelta;
		// Width is item width times visible count minus the screen width, since sizeDelta is
		// measured relative to the anchors. Example: minWidth 200 with 10 visible items on a
		// 1280-pixel screen gives 2000 - 1280 = 720.
		m_gridTransform.sizeDelta = new Vector2(layout.minWidth*numVisible-Screen.width, deletas.y);

		// A normalized position of 1 scrolls to the right end, where the newest items are.
		m_scrollRect.horizontalNormalizedPosition = 1.0f;
	}

	/// <summary>
	/// Creates one log item. With bIsTurn it adds a turn root unless that turn already has one;
	/// otherwise it adds a new ordinary entry and makes it m_logItemCurrent.
	/// </summary>
	void NewLogItem(bool bIsTurn, int turnNumber)
	{
		if(bIsTurn)
		{
			// Duplicate guard: a second request for the same turn returns before anything is
			// created.
			foreach(GameLogItem x in m_logItemListTurns)
			{
				if(x.turnNumber == turnNumber)
				{
					return;
				}
			}


			GameObject logItem = GameLogItem.Create(null);
			GameLogItem logItemComponent = logItem.GetComponent<GameLogItem>();

			logItemComponent.parent = this;

			m_logItemListTurns.Add(logItemComponent);

			logItemComponent.turnNumber = turnNumber;
			logItemComponent.isTurnRoot = true;
			logItemComponent.SetItemName("TURN " + turnNumber, 0);
			logItemComponent.SetItemDesc("Click to Expand");
            Transform t = logItemComponent.gameObject.transform;
            t.SetParent(m_grid.transform, false);
            t.localPosition = Vector3.zero;

			// Switches the view to the new turn straight away, which also hides that turn's root.
			DisplayTurnLog(turnNumber);
		}
		else
		{
			GameObject logItem = GameLogItem.Create(null);

			// Resect turn number
			if(m_logItemCurrent != null && m_logItemCurrent.turnNumber == 0 && m_logItemList.Count > 1)
			{
				// The previous entry never received a turn from a begin-action-round record, so it
				// is labelled as cleanup for the turn before the game world's current one.
				// Example: with turnNumber 4 it becomes "Turn 3, Cleanup".
				m_logItemCurrent.turnNumber = (turnNumber - 1);
				m_logItemCurrent.SetItemName("Turn " + (turnNumber - 1) + ", Cleanup", 0);
			}


			m_logItemCurrent = logItem.GetComponent<GameLogItem>();

			m_logItemList.Add(m_logItemCurrent);

			m_logItemCurrent.isTurnRoot = false;

			// Reset turn numer
			m_logItemCurrent.turnNumber = 0;

			m_logItemCurrent.SetItemName("...", 0);
			m_logItemCurrent.SetItemDesc(string.Empty);

			// Re-applies the active filter before the new entry is parented, so the grid width
			// counts it (turnNumber 0 is always visible).
			DisplayTurnLog(m_displayTurn);	

            Transform t = m_logItemCurrent.gameObject.transform;
            t.SetParent(m_grid.transform, false);
            t.localPosition = Vector3.zero;        
		}
	}

	/// <summary>
	/// Renders native record log_index into its ordinary entry, creating entries first so the index
	/// exists. Decoded text piles up in three strings: textHeadline becomes the item name,
	/// textHeadlines the description line and textDetail the expanded body.
	/// </summary>
	public void UpdateSingleGameLogEntry(int log_index)
	{
		TwilightStruggle gameManager = GameObject.Find("/TwilightStruggle").GetComponent<TwilightStruggle>();

		// Make more log items if we need to
		while(log_index >= m_logItemList.Count)
		{
			// Each pass adds exactly one ordinary entry, so the loop stops once the list is
			// log_index + 1 long.
			NewLogItem(false, gameManager.m_GameWorld.m_Turn);
		}

		GameLogItem logItemComponent = m_logItemList[log_index];
		if(logItemComponent == null)
		{
			return;
		}

		// The array is pinned so the garbage collector cannot move it while native code writes to
		// its address; the handle is freed after the text is applied.
		byte[] byteArray = new byte[k_maxDataSize];
		GCHandle pinnedArray = GCHandle.Alloc(byteArray, GCHandleType.Pinned);
		System.IntPtr ptr = pinnedArray.AddrOfPinnedObject();
		// The return value is the number of valid entries; the loop below reads only that many
		// from the marshalled struct.
		int numEntries = TwilightLib.GetGameTurnLogBuffer(log_index, ptr, k_maxDataSize);
		
		string textHeadline = string.Empty;
		string textHeadlines = string.Empty;
		string textDetail = string.Empty;
		int playerID = 0;

		GameData.GameTurnLog log = (GameData.GameTurnLog)Marshal.PtrToStructure(ptr, typeof(GameData.GameTurnLog));
		for(int j = 0; j < numEntries; ++j)	
		{
			GameEvent.EventType logEntryType = (GameEvent.EventType)log.entries[j].logType;	
			switch (logEntryType)
			{
			case GameEvent.EventType.LogBeginTurn:
				break;
			case GameEvent.EventType.LogEndTurn:
				break;
			case GameEvent.EventType.LogBeginActionRound:
				{
					int sourceID = log.entries[j].logSourceInstanceID;
					int cardID = log.entries[j].logTargetInstanceID;
					int packedData = log.entries[j].logData;
					// Bits 8-15 hold the turn and bits 0-7 the action round. Example: 0x0305 gives
					// turn 3, round 5.
					int turnNumber = (packedData >> 8) & 0x00FF; 
					int actionRound = (packedData >> 0) & 0x00FF;

					// Tags the newest entry with its turn so DisplayTurnLog can filter it; this
					// overrides the 0 set in NewLogItem.
					m_logItemCurrent.turnNumber = turnNumber;

					// Round 0 is the headline phase, which also creates that turn's root and
					// switches the view to it.
					if(actionRound == 0)
					{
						textHeadline = "Turn " + turnNumber + ", Headline Phase";
						textHeadlines = string.Empty;
			
						// Advance log entry
						NewLogItem(true, turnNumber);
					}
					else
					{
						// Superpower 0 becomes -1 and any other value 1; SetItemName colours only
						// for -1 and 1, so a 0 left from the headline phase keeps the existing
						// colour.
						playerID= ((int)gameManager.m_GameWorld.GetSuperpowerFromPlayerID(sourceID) == 0) ? -1 : 1;
						textHeadline = "Turn " + turnNumber + ", " + ((playerID == -1) ? "USSR " : "US ") + "AR" + actionRound;
						// Card IDs are turned into an index for TwilightCardDefinitions by
						// subtracting 100, the same offset used wherever a card name is looked up
						// below.
						int card_index = cardID - 100;
						textHeadlines = TwilightCardDefinitions.GetCardName(card_index);
					}
				}
				break;
			case GameEvent.EventType.LogEndActionRound:
				break;
			case GameEvent.EventType.LogBeginCardEvent:
				{
					int cardID = log.entries[j].logTargetInstanceID;
					int card_index = cardID - 100;
					textDetail += "Event: " + TwilightCardDefinitions.GetCardName(card_index) + "\n";
				}
				break;
			case GameEvent.EventType.LogEndCardEvent:
				textDetail += "\n";
				break;
			case GameEvent.EventType.LogBeginOps:
				{
					int opsType = log.entries[j].logData;
					int ops = log.entries[j].logTargetInstanceID;
					// logData selects the operation name by position, 0 to 3, and the target ID
					// carries the ops value.
					string [] opsName = {"Place Influence", "Coup", "Realignment", "Space Race"};
					textDetail += string.Empty + opsName[opsType] + " (" + ops + " Ops):\n";
				}
				break;
			case GameEvent.EventType.LogEndOps:
				textDetail += "\n";
				break;
			case GameEvent.EventType.LogInfluenceChange:
				{
					int countryID = log.entries[j].logSourceInstanceID;
					int playerID2 = log.entries[j].logTargetInstanceID;

					// Bits 0-6 are the amount, bit 7 its sign, 8-15 stability and 16-23 control.
					// Example: 0x02030085 gives amount 5, negative, stability 3, control 2,
					// printed as "-5 ... [2][3]".
					int packedValue = log.entries[j].logData;
					int influence = (packedValue >> 0) & 0x007F;
					int isNegative = (packedValue >> 7) & 0x0001;
					int stability = (packedValue >> 8) & 0x00FF;
					int control = (packedValue >> 16) & 0x00FF;

					textDetail += string.Empty 
						+ ((playerID2 == 0) ? "USSR " : "US ")
						+ ((isNegative == 1) ? "-" : "+") + influence;
					textDetail += " in " + Country.GetCountryDisplayName(countryID);

					textDetail += " [" + control + "]" + "[" + stability + "]" + "\n";
				}
				break;
			case GameEvent.EventType.LogRevealHeadline:
				{
					int sourceID = log.entries[j].logSourceInstanceID;
					int cardID = log.entries[j].logTargetInstanceID;

					int playerID2= (int)gameManager.m_GameWorld.GetSuperpowerFromPlayerID(sourceID);
					int card_index = cardID - 100;
					string cardName = TwilightCardDefinitions.GetCardName(card_index);

					textHeadlines += ((textHeadlines == string.Empty) ? string.Empty : " & ");
					textHeadlines += cardName;

					textDetail += string.Empty 
						+ ((playerID2 == 0) ? "USSR " : "US ")
						+ "Headlines " + cardName + "\n";
				}
				break;
			case GameEvent.EventType.LogCoupResult:
				{
					int countryID = log.entries[j].logTargetInstanceID;
					int packedData = log.entries[j].logData;

					// Bit 31 marks a reroll, 24-30 the roll, 16-23 the bonus, 8-14 an adjustment
					// with its sign in bit 15, 0-7 the defender's stability.
					int isReroll = (packedData >> 31) & 0x0001;
					int roll = (packedData >> 24) & 0x007F;
					int bonus = (packedData >> 16) & 0x00FF;
					int adjBonus = (packedData >> 8) & 0x007F;
					int adjBonusSign = (packedData >> 15) & 0x0001;
					int defenderStability = (packedData >> 0) & 0x00FF;

					if(isReroll == 0)
					{
						textDetail += "Target: " + Country.GetCountryDisplayName(countryID) + "\n";
					}
					else
					{
						textDetail += "REROLL! ";
					}

					int adjustment = (adjBonusSign == 1) ? -adjBonus : adjBonus;

					// Coup succeeds when roll + bonus + adjustment exceeds twice the stability.
					// Example: 4 + 3 + 0 - 2*2 = 3, printed as SUCCESS.
					int finalValue = roll + bonus + adjustment - 2 * defenderStability;
					textDetail += (finalValue > 0) ? "SUCCESS: " : "FAILURE: ";
					textDetail += roll + " [ + " + bonus;
					if(adjBonus != 0)
					{
						textDetail += " (" + ((adjBonusSign == 1) ? "-" : "+") + adjBonus + ") ";
					}
					textDetail += " - 2x" + defenderStability + " = " + finalValue + " ]" + "\n";
				}
				break;
			case GameEvent.EventType.LogRealignmentResult:
				{
					int countryID = log.entries[j].logSourceInstanceID;
					int packedData = log.entries[j].logData;

					// Bits 24-31 hold the USSR roll, 16-22 and 23 its bonus and sign, 8-15 the US
					// roll, 0-6 and 7 its bonus and sign.
					int ussrRoll = (packedData >> 24) & 0x00FF;
					int ussrBonus = (packedData >> 16) & 0x007F;
					int ussrBonusSign = (packedData >> 23) & 0x0001;
					int usBonus = (packedData >> 0) & 0x007F;
					int usRoll = (packedData >> 8) & 0x00FF;
					int usBonusSign = (packedData >> 7) & 0x0001;

					// Each sign bit turns its bonus negative; the total is printed only when that
					// bonus is non-zero.
					int ussrAdjust = (ussrBonusSign == 1) ? -ussrBonus : ussrBonus;
					int usAdjust = (usBonusSign == 1) ? -usBonus : usBonus;
	
					textDetail += "Target: " + Country.GetCountryDisplayName(countryID) + "\n";
					textDetail += "USSR rolls " + ussrRoll;
					if(ussrBonus != 0)
					{
						textDetail += " (" + ((ussrBonusSign == 1) ? "-" : "+") + ussrBonus + ") = " + (ussrRoll + ussrAdjust);
					}
					textDetail += "\n";

					textDetail += "US rolls " + usRoll;
					if(usBonus != 0)
					{
						textDetail += " (" + ((usBonusSign == 1) ? "-" : "+") + usBonus + ") = " + (usRoll + usAdjust);
					}
					textDetail += "\n";

				}
				break;
			case GameEvent.EventType.LogWarResult:
				{
					int countryID = log.entries[j].logTargetInstanceID;
					int packedData = log.entries[j].logData;
					// Bits 16-23 are the roll, 8-14 the bonus with its sign in bit 15, 0-7 the
					// difficulty.
					int roll = (packedData >> 16) & 0x00FF;
					int bonus = (packedData >> 8) & 0x007F;
					int bonusSign = (packedData >> 15) & 0x0001;
					int difficulty = (packedData >> 0) & 0x00FF;

					textDetail += "War in " + Country.GetCountryDisplayName(countryID) + "\n";
					int adjust = (bonusSign == 1) ? -bonus : bonus;
					// Victory needs roll plus signed bonus to reach the difficulty. Example: roll
					// 4, bonus -1 against 4 gives 3, printed as DEFEAT with " < 4".
					int finalResult = roll + adjust;
					textDetail += (finalResult >= difficulty) ? "VICTORY: " : "DEFEAT: ";
					textDetail += roll;
					if(bonus != 0)
					{
						textDetail += " (" + ((bonusSign == 1) ? "-" : "+") + bonus + ") ";
					}
					textDetail += ((finalResult >= difficulty) ? " >= " : " < ") + difficulty + "\n";
				}
				break;
			case GameEvent.EventType.LogMilitaryOps:
				{
					int sourceID = log.entries[j].logSourceInstanceID;
					int opsCount = log.entries[j].logTargetInstanceID;

					textDetail += string.Empty
						+ ((sourceID == 0) ? "USSR " : "US ")
						+ "Military Ops to " + opsCount + "\n";
				}
				break;
			case GameEvent.EventType.LogDefconLevel:
				{
					int currentDefcon = log.entries[j].logSourceInstanceID;
					int newDefcon = log.entries[j].logTargetInstanceID;
					// A higher new DEFCON number is worded as an improvement, an equal or lower
					// one as degrading.
					textDetail += "DEFCON " + ((newDefcon > currentDefcon) ? "improves to " : "degrades to ") + newDefcon + "\n";
				}
				break;
			case GameEvent.EventType.LogVPTrack:
				{
					// Positive scores favour the US and negative ones the USSR. Example: before 2,
					// after -1 prints "USSR gains 3 VP. Score is USSR 1."
					int before = log.entries[j].logSourceInstanceID;
					int after = log.entries[j].logTargetInstanceID;
					if(before == after)
					{
						textDetail += "No VP awarded. ";
					}
					else
					{
						textDetail += string.Empty 
							+ ((after > before) ? "US gains " : "USSR gains ") 
							+ Mathf.Abs(before - after) + " VP. ";
					}

					if(after > 0)
					{
						textDetail += "Score is US " + after + ".\n";
					}
					else if(after < 0)
					{
						textDetail += "Score is USSR " + (-after) + ".\n";
					}
					else
					{
						textDetail += "Score is even.\n";
					}
				}
				break;
			case GameEvent.EventType.LogSpaceRaceResult:
				{
					int roll = log.entries[j].logTargetInstanceID;
					// Success when the roll is at most the number needed.
					int needed = log.entries[j].logData;

					textDetail += "Die roll: " + roll 
						+ ((roll <= needed) ? " -- Success! " : " -- Failed! ")
						+ "(Needed "+ needed + " or less)\n";
				}
				break;
			case GameEvent.EventType.LogSpaceRaceAdvance:
				{
					int sourceID = log.entries[j].logSourceInstanceID;
					int targetFlag = log.entries[j].logTargetInstanceID;
					int playerID2 = (int)gameManager.m_GameWorld.GetSuperpowerFromPlayerID(sourceID);

					textDetail += string.Empty 
						+ ((playerID2 == 0) ? "USSR " : "US ") 
						+ "advances to " + targetFlag + " in the Space Race.\n";
				}
				break;
			case GameEvent.EventType.LogDiscard:
				{
					int sourceID = log.entries[j].logSourceInstanceID;
					int cardID = log.entries[j].logTargetInstanceID;
					int playerID2 = (int)gameManager.m_GameWorld.GetSuperpowerFromPlayerID(sourceID);
					// Card ID 0 means an empty hand rather than a card.
					if(cardID == 0)
					{
						textDetail += string.Empty + ((playerID2 == 0) ? "USSR" : "US") + " has no cards to discard\n";
					}
					else
					{
						int card_index = cardID - 100;
						textDetail += string.Empty + ((playerID2 == 0) ? "USSR" : "US") 
							+ " discards " + TwilightCardDefinitions.GetCardName(card_index) + "\n";
					}
				}
				break;
			case GameEvent.EventType.LogCardInPlayStatus: 
				{
					int cardID = log.entries[j].logSourceInstanceID;
					int isInPlay = log.entries[j].logData;
					int card_index = cardID - 100;
					textDetail += string.Empty + TwilightCardDefinitions.GetCardName(card_index) 
						+ ((isInPlay != 0) ? " is now in play.\n" : " is no longer in play.\n");
				}
				break;
			case GameEvent.EventType.LogCancelAction:
				textDetail += "Action Cancelled.\n";
				break;
			case GameEvent.EventType.LogReportSides:
				{
					// Reported extra influence; below it is compared with the game parameters to
					// split bidding from handicap.
					int additionalInfluence = log.entries[j].logData;

					// A second pinned buffer, reused for both players' info and freed at the end
					// of this case.
					byte[] byteArray2 = new byte[512];
					GCHandle pinnedArray2 = GCHandle.Alloc(byteArray2, GCHandleType.Pinned);
					System.IntPtr ptr2 = pinnedArray2.AddrOfPinnedObject();

					textHeadline= "SETUP";

					if(gameManager.m_GameWorld.m_PlayerID[0] != -1)
					{
						TwilightLib.GetGamePlayerInfo(gameManager.m_GameWorld.m_PlayerID[0], ptr2, byteArray2.Length);
						GamePlayerInfo playerInfo = (GamePlayerInfo)Marshal.PtrToStructure(ptr2, typeof(GamePlayerInfo));
						textDetail += playerInfo.displayName + " will play as USSR.\n";
					}

					if(gameManager.m_GameWorld.m_PlayerID[1] != -1)
					{
						TwilightLib.GetGamePlayerInfo(gameManager.m_GameWorld.m_PlayerID[1], ptr2, byteArray2.Length);
						GamePlayerInfo playerInfo = (GamePlayerInfo)Marshal.PtrToStructure(ptr2, typeof(GamePlayerInfo));
						textDetail += playerInfo.displayName + " will play as USA.\n";
					}

					System.IntPtr gamePtr = TwilightLib.GetGameParameters();
					GameParameters gameParameters = (GameParameters)Marshal.PtrToStructure(gamePtr, typeof(GameParameters));

					// Whatever exceeds the configured handicap came from bidding. Example:
					// reported 2 with handicap 0 gives "US +2"; a negative difference is credited
					// to the USSR.
					int biddingImbalance = additionalInfluence - gameParameters.additionalInfluence;
					if(biddingImbalance != 0)
					{
						textDetail += "Additional Influence from bidding: " 
							+ (biddingImbalance > 0 ? "US +" : "USSR +") + Mathf.Abs(biddingImbalance) + "\n";
					}

					if(gameParameters.additionalInfluence != 0)
					{
						textDetail += "Handicap influence: " 
							+ ((gameParameters.additionalInfluence > 0) ? "US +" : "USSR +") 
							+ Mathf.Abs(gameParameters.additionalInfluence) + "\n";
					}

					if(gameParameters.scenario == 0)
					{
						textDetail += "Scenario: Standard\n";
					}
					else if(gameParameters.scenario == 1)
					{
						textDetail += "Scenario: Chinese Civil War\n";
					}
					else if(gameParameters.scenario == 2)
					{
						textDetail += "Scenario: Late War\n";
					}
					else if(gameParameters.scenario == 3)
					{
						textDetail += "Scenario: Turn Zero\n";
					}

					// Each of the four flag bits adds its own line, so several can appear
					// together.
					if((gameParameters.additionalCardFlags & 8u) != 0)
					{
						textDetail += "Alternative Space Race Track\n";
					}

					if((gameParameters.additionalCardFlags & 1u) != 0)
					{
						textDetail += "Optional Cards Added\n";
					}

					if((gameParameters.additionalCardFlags & 2u) != 0)
					{
						textDetail += "Promo Pack 1 Added\n";
					}

					if((gameParameters.additionalCardFlags & 4u) != 0)
					{
						textDetail += "Promo Pack 2 Added\n";
					}

					if(TwilightLib.GetIsOnlineGame())
					{
						// The starting timer only exists for online games, so offline logs have no
						// time line.
						int timePerPlayer = TwilightLib.NetworkGetGameStartingTimer(TwilightLib.GetCurrentGameID());
						textDetail += "Time per Player: " + PlayerTimers.GetTimeStringFromSeconds(timePerPlayer) + "\n";
					}

					pinnedArray2.Free();
				}
				break;
			case GameEvent.EventType.LogRevealCard:
				{
					int sourceID = log.entries[j].logSourceInstanceID;
					int cardID = log.entries[j].logTargetInstanceID;

					int playerID2 = (int)gameManager.m_GameWorld.GetSuperpowerFromPlayerID(sourceID);

					if(cardID == 0)
					{
						textDetail += string.Empty 
							+ ((playerID2 == 0) ? "USSR " : "US ") + "has no cards to reveal\n";
					}
					else
					{
						int card_index = cardID - 100;
						textDetail += string.Empty 
							+ ((playerID2 == 0) ? "USSR " : "US ")
							+ "reveals " + TwilightCardDefinitions.GetCardName(card_index) + "\n";
					}
				}
				break;
			case GameEvent.EventType.LogPlayAdditionalCard:
				{
					int sourceID = log.entries[j].logSourceInstanceID;
					int cardID = log.entries[j].logTargetInstanceID;

					int playerID2 = (int)gameManager.m_GameWorld.GetSuperpowerFromPlayerID(sourceID);
					int card_index = cardID - 100;
					textDetail += string.Empty + ((playerID2 == 0) ? "USSR" : "US")
						+ " plays " + TwilightCardDefinitions.GetCardName(card_index) + "\n";
				}
				break;
			case GameEvent.EventType.LogTrapResult:
				{
					int sourceID = log.entries[j].logSourceInstanceID;
					int cardID = log.entries[j].logTargetInstanceID;
					int roll = log.entries[j].logData;

					int playerID2 = (int)gameManager.m_GameWorld.GetSuperpowerFromPlayerID(sourceID);
					int card_index = cardID - 100;
					textDetail += string.Empty + ((playerID2 == 0) ? "USSR " : "US ")
					+ "discards " + TwilightCardDefinitions.GetCardName(card_index) + "\n";

					textDetail += "Trap Roll: " + roll 
						+ ((roll > 4) ? " > 4 -- Trap Remains in Effect\n" : " <= 4 -- Trap Escaped\n");
				}
				break;
			case GameEvent.EventType.LogBiddingResult:
				{
					int amount1 = log.entries[j].logSourceInstanceID;
					int amount2 = log.entries[j].logTargetInstanceID;
					// Bits 0 and 1 of logData tell, for each of the two players, whether the bid
					// was for the USA (set) or the USSR (clear).
					bool superpower1 = ((log.entries[j].logData & (1<<0)) != 0);
					bool superpower2 = ((log.entries[j].logData & (1<<1)) != 0);

					int playerID1 = gameManager.m_GameWorld.m_PlayerID[0];
					int playerID2 = gameManager.m_GameWorld.m_PlayerID[1];
					
					byte[] byteArray2 = new byte[256];
					GCHandle pinnedArray2 = GCHandle.Alloc(byteArray2, GCHandleType.Pinned);
					System.IntPtr ptr2 = pinnedArray2.AddrOfPinnedObject();

					TwilightLib.GetGamePlayerInfo(playerID1, ptr2, 256);
					GamePlayerInfo playerInfo1 = (GamePlayerInfo)Marshal.PtrToStructure(ptr2, typeof(GamePlayerInfo));

					textDetail += string.Empty + playerInfo1.displayName + " bids " 
								+ amount1.ToString() + " Influence for " + ((superpower1) ? "USA" : "USSR") + "\n";

					TwilightLib.GetGamePlayerInfo(playerID2, ptr2, 256);
					GamePlayerInfo playerInfo2 = (GamePlayerInfo)Marshal.PtrToStructure(ptr2, typeof(GamePlayerInfo));

					textDetail += string.Empty + playerInfo2.displayName + " bids " 
								+ amount2.ToString() + " Influence for " + ((superpower2) ? "USA" : "USSR") + "\n";


					// A tie is reported only when both players bid the same amount for the same
					// side.
					if((superpower1 == superpower2) && amount1 == amount2)
					{
						textDetail += "TIE! Sides chosen randomly\n";
					}

					pinnedArray2.Free();
				}
				break;
			case GameEvent.EventType.LogGrainSalesResult:
				{
					int sourceID = log.entries[j].logSourceInstanceID;
					int cardID = log.entries[j].logTargetInstanceID;
					int packedData = log.entries[j].logData;

					// In this case superpower 0 is printed as US for the revealed hand and as USSR
					// for whoever plays or returns the card; packedData non-zero means the card is
					// played.
					int playerID2 = (int)gameManager.m_GameWorld.GetSuperpowerFromPlayerID(sourceID);
					if(cardID == 0)
					{
						textDetail += ((playerID2 == 0) ? "US" : "USSR") 
							+ " has no cards in hand to reveal\n";
					}
					else
					{
						int card_index = cardID - 100;
						string cardName = TwilightCardDefinitions.GetCardName(card_index);
						textDetail += string.Empty + ((playerID2 == 0) ? "US" : "USSR") 
							+ " reveals " + cardName + " from hand\n";

						if(packedData != 0)
						{
							textDetail += string.Empty + ((playerID2 == 0) ? "USSR" : "US") 
								+ " plays " + cardName + "\n";
						}
						else
						{
							textDetail += string.Empty + ((playerID2 == 0) ? "USSR" : "US") 
								+ " returns " + cardName + " to " + ((playerID2 == 0) ? "US" : "USSR") + "\n";
						}
					}
				}
				break;
			case GameEvent.EventType.LogChernobyl:
				{
					int sourceID = log.entries[j].logSourceInstanceID;
					int regionToCombat = log.entries[j].logTargetInstanceID;
					int playerID2 = (int)gameManager.m_GameWorld.GetSuperpowerFromPlayerID(sourceID);
					// Only positive values produce a line, and only the six listed values add a
					// region name.
					if(regionToCombat > 0)
					{
						textDetail += string.Empty + ((playerID2 == 0) ? "USSR" : "US") + " chooses ";
						switch(regionToCombat)
						{
						case 3:
							textDetail += "Europe\n";
							break;
						case 12:
							textDetail += "Asia\n";
							break;
						case 16:
							textDetail += "Middle East\n";
							break;
						case 32:
							textDetail += "Africa\n";
							break;
						case 64:
							textDetail += "Central America\n";
							break;
						case 128:
							textDetail += "South America\n";
							break;
						}
					}
				}
				break;
			case GameEvent.EventType.LogOlympics:
				{
					int sourceID = log.entries[j].logSourceInstanceID;
					int option = log.entries[j].logTargetInstanceID;
					int playerID2 = (int)gameManager.m_GameWorld.GetSuperpowerFromPlayerID(sourceID);
					// As in the grain sales case, superpower 0 is printed as US here; option 1
					// means taking part, any other value boycotting.
					textDetail += string.Empty + ((playerID2 == 0) ? "US" : "USSR") 
						+ " chooses to " + ((option == 1) ? "participate in" : "boycott") + " the Olympics\n";
				}
				break;
			case GameEvent.EventType.LogReshuffle:
				textDetail += "*RESHUFFLE*\n";
				break;
			default:
				// Unhandled types still leave a visible line with their numeric value.
				textDetail += "UNKNOWN LOG ENTRY, TYPE: " + (int)logEntryType + "\n";
				break;
			}
		}

		// Applying the detail last lets SetItemDetail grow the detail rectangle to the final text
		// height.
		logItemComponent.SetItemName(textHeadline, playerID);
		logItemComponent.SetItemDesc(textHeadlines);
		logItemComponent.SetItemDetail(textDetail);
		pinnedArray.Free();
	}

	/// <summary>
	/// Jumps to the newest items at the right end of the log.
	/// </summary>
	public void ScrollLogToRight()
	{
		m_scrollRect.horizontalNormalizedPosition = 1.0f;
	}

	/// <summary>
	/// Brings the log up to date with the native record count and rewrites the whole log file. It
	/// does nothing until both player slots are filled.
	/// </summary>
	public void UpdateGameLog()
	{
		TwilightStruggle gameManager = GameObject.Find("/TwilightStruggle").GetComponent<TwilightStruggle>();
		if(gameManager.m_GameWorld.m_PlayerID[0] == -1 || gameManager.m_GameWorld.m_PlayerID[1] == -1)
		{
			return;
		}

		int numEntries = TwilightLib.GetGameTurnLogCount();

		int i = 0;

		// Rendering restarts at the last existing entry because its record may have gained entries
		// since it was drawn. Example: 5 items and 8 records redraw indices 4 to 7.
		if(m_logItemList.Count > 0)
			i = m_logItemList.Count - 1;
		else
			i = 0;

		// Update the new entries
		for(; i  < numEntries; ++i)
		{
			UpdateSingleGameLogEntry(i);
		}

		int logItemCount = m_logItemList.Count;

		string logFilePath =  "";
			
		if(TwilightLib.GetIsOnlineGame())
		{
			// Online games write to Logs/<game ID>.txt under the working directory, offline games
			// to Logs/AI.txt.
			logFilePath = System.IO.Path.Combine(System.IO.Path.Combine(System.IO.Directory.GetCurrentDirectory(), "Logs"), TwilightLib.GetCurrentGameID().ToString() + ".txt");
		}
		else
		{
			logFilePath = System.IO.Path.Combine(System.IO.Path.Combine(System.IO.Directory.GetCurrentDirectory(), "Logs"), "AI.txt");
		}

		// Creating and closing the file empties it, so the appends below rebuild it from the start
		// each time.
		System.IO.File.Create(logFilePath).Close();
		
		for(int j = 0; j < logItemCount; ++j)
		{
			GameLogItem logItem = m_logItemList[j];
			// Each item appends three lines (name, description, detail), opening the file in
			// append mode once per item.
			using(System.IO.StreamWriter sw = new System.IO.StreamWriter(logFilePath, true))
			{
				sw.WriteLine(logItem.m_LogItemName.text);
				sw.WriteLine(logItem.m_LogItemDesc.text);
				sw.WriteLine(logItem.m_LogItemDetail.text);
			}
		}
	}

	/// <summary>
	/// Destroys the ordinary entries and rebuilds them from the native log; turn roots stay in
	/// their own list and are not recreated, because NewLogItem skips turns that already have one.
	/// </summary>
	public void ResetGameLog()
	{
		// Remove old entries
		foreach(GameLogItem logItem in m_logItemList)
		{
			GameObject go = logItem.gameObject;
			Destroy(go);
		}
		m_logItemList.Clear();


		// Fill in log
		UpdateGameLog();
	}
}
