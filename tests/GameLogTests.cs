using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test builds the example's scene, plays its own entries into the rules-engine stand-in and
/// goes through GameLog's public calls or a click.
/// </summary>
public class GameLogTests
{
	GameLog m_gameLog;

	public GameLogTests()
	{
		// Find returns the first matching root object in creation order. Without this, PlayLine
		// would keep writing into a previous test's world.
		GameObject oldManager = GameObject.Find("/TwilightStruggle");
		if(oldManager != null)
		{
			Object.Destroy(oldManager);
		}
		TwilightLib.m_TurnLog.Clear();
		TwilightLib.m_GameParameters = new GameParameters();
		TwilightLib.m_GameID = 0;
		Directory.CreateDirectory("Logs");
		m_gameLog = GameLogExample.BuildScene();
		Play("players 1 Alice 2 Bob");
	}

	void Play(params string[] lines)
	{
		foreach(string line in lines)
		{
			GameLogExample.PlayLine(m_gameLog, line);
		}
	}

	List<GameLogItem> Items(string listName = "m_logItemList")
	{
		// Reads a private GameLog field by its name. After a rename, GetField gives null and every
		// test that lists items throws.
		return (List<GameLogItem>)typeof(GameLog).GetField(listName, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(m_gameLog);
	}

	bool[] Visible()
	{
		// Main items come first and turn headers after them, which is the layout the expected
		// arrays below follow.
		return Items().Concat(Items("m_logItemListTurns")).Select(item => item.gameObject.activeSelf).ToArray();
	}

	[Fact]
	public void UpdateGameLogMakesOneColouredItemPerLogIndex()
	{
		// Source 1 is Alice, the USSR player, so item 0 gets the USSR colour, and source 2, Bob,
		// gives the US colour.
		Play("turn 1",
			"entry 0 LogBeginActionRound 1 113 0x0101", "entry 0 LogBeginOps 0 3 0", "entry 0 LogInfluenceChange 22 0 0x010202",
			"entry 1 LogBeginActionRound 2 124 0x0101", "update");

		List<GameLogItem> items = Items();
		Assert.Equal(2, items.Count);
		Assert.Equal("Turn 1, USSR AR1", items[0].m_LogItemName.text);
		Assert.Equal("COMECON", items[0].m_LogItemDesc.text);
		Assert.Equal("Place Influence (3 Ops):\nUSSR +2 in Syria [1][2]\n", items[0].m_LogItemDetail.text);
		Assert.Equal(items[0].m_colorizer.m_USSRColor, items[0].m_LogItemName.color);
		Assert.Equal("Turn 1, US AR1", items[1].m_LogItemName.text);
		Assert.Equal("Containment", items[1].m_LogItemDesc.text);
		Assert.Equal(items[1].m_colorizer.m_USColor, items[1].m_LogItemName.color);
	}

	[Fact]
	public void UpdateGameLogRewritesTheLogFileWhole()
	{
		// Two updates leave the entry in the file only once, so each update rewrites the file.
		// Setting an online game ID then moves the output to 77.txt.
		Play("entry 0 LogReshuffle 0 0 0", "update", "update");
		Assert.Equal("\n\n*RESHUFFLE*\n\n", File.ReadAllText("Logs/AI.txt"));

		Play("online 77 5400", "update");
		Assert.Equal("\n\n*RESHUFFLE*\n\n", File.ReadAllText("Logs/77.txt"));
	}

	[Fact]
	public void TurnHeadersChooseTheVisibleItems()
	{
		Play("entry 0 LogReshuffle 0 0 0",
			"turn 1", "entry 1 LogBeginActionRound 0 0 0x0100", "entry 2 LogBeginActionRound 1 113 0x0101",
			"turn 2", "entry 3 LogBeginActionRound 0 0 0x0200", "update");

		List<GameLogItem> turns = Items("m_logItemListTurns");
		Assert.Equal(new[] { "TURN 1", "TURN 2" }, turns.Select(turn => turn.m_LogItemName.text));
		// The first four flags are the items for log indexes 0 to 3, and the last two are the TURN
		// 1 and TURN 2 headers.
		Assert.Equal(new[] { true, false, false, true, true, false }, Visible());

		turns[0].ToggleOpen();
		Assert.Equal(new[] { true, true, true, false, false, true }, Visible());
		// Four items are visible after the toggle, so with the stub's fixed Screen.width the
		// expected width is 4 × 200 − 1920 = −1120.
		Assert.Equal(200 * 4 - Screen.width, m_gameLog.m_gridTransform.sizeDelta.x);
	}

	[Fact]
	public void ClickOpensAndClosesAnItem()
	{
		Play("entry 0 LogReshuffle 0 0 0", "update");
		GameLogItem item = Items()[0];

		item.ToggleOpen();
		// 150 and 0 are the upper and lower positions that BuildScene sets on the prefab.
		Assert.Equal(item.m_UpperLocalPosition, item.transform.localPosition.y);
		item.ToggleOpen();
		Assert.Equal(item.m_LowerLocalPosition, item.transform.localPosition.y);
	}

	[Fact]
	public void ResetGameLogRebuildsItemsAndKeepsTurnHeaders()
	{
		Play("turn 1", "entry 0 LogBeginActionRound 0 0 0x0100", "entry 1 LogReshuffle 0 0 0", "update");
		GameLogItem oldItem = Items()[0];

		m_gameLog.ResetGameLog();
		Assert.Equal(2, Items().Count);
		Assert.DoesNotContain(oldItem, Items());
		// A removed item no longer hangs under any parent.
		Assert.Null(oldItem.transform.parent);
		Assert.Equal("Turn 1, Headline Phase", Items()[0].m_LogItemName.text);
		Assert.Equal("*RESHUFFLE*\n", Items()[1].m_LogItemDetail.text);
		Assert.Single(Items("m_logItemListTurns"));
	}

	[Fact]
	public void ScrollLogToRightAndAppendDetail()
	{
		Play("entry 0 LogReshuffle 0 0 0", "update");
		m_gameLog.m_scrollRect.horizontalNormalizedPosition = 0;
		m_gameLog.ScrollLogToRight();
		Assert.Equal(1.0f, m_gameLog.m_scrollRect.horizontalNormalizedPosition);

		GameLogItem item = Items()[0];
		float height = item.m_detalisRect.sizeDelta.y;
		item.AppendDetail("Roll: 6");
		Assert.Equal("*RESHUFFLE*\nRoll: 6\n", item.m_LogItemDetail.text);
		Assert.True(item.m_detalisRect.sizeDelta.y > height);

		height = item.m_detalisRect.sizeDelta.y;
		item.SetItemDetail("short");
		// Setting a shorter detail is expected to leave the height as it was rather than shrink
		// it.
		Assert.Equal(height, item.m_detalisRect.sizeDelta.y);
	}

	[Fact]
	public void UntaggedItemBecomesCleanupOfThePreviousTurn()
	{
		Play("entry 0 LogReshuffle 0 0 0",
			"turn 1", "entry 1 LogBeginActionRound 0 0 0x0100", "entry 2 LogEndTurn 0 0 1",
			"turn 2", "entry 3 LogBeginActionRound 0 0 0x0200", "update");

		// The reshuffle before any turn line gets no name. The end-of-turn entry played during
		// turn 1 is named as that turn's cleanup.
		Assert.Equal(string.Empty, Items()[0].m_LogItemName.text);
		Assert.Equal("Turn 1, Cleanup", Items()[2].m_LogItemName.text);
		Assert.Equal(1, Items()[2].turnNumber);
	}

	[Theory]
	[InlineData("entry 0 LogCoupResult 0 25 0x04030002", "Target: Iran\nSUCCESS: 4 [ + 3 - 2x2 = 3 ]\n")]
	[InlineData("entry 0 LogCoupResult 0 25 0x01028102", "Target: Iran\nFAILURE: 1 [ + 2 (-1)  - 2x2 = -2 ]\n")]
	[InlineData("entry 0 LogCoupResult 0 25 0x84030002", "REROLL! SUCCESS: 4 [ + 3 - 2x2 = 3 ]\n")]
	[InlineData("entry 0 LogWarResult 0 25 0x030104", "War in Iran\nVICTORY: 3 (+1)  >= 4\n")]
	[InlineData("entry 0 LogWarResult 0 25 0x020004", "War in Iran\nDEFEAT: 2 < 4\n")]
	[InlineData("entry 0 LogVPTrack -1 2 0", "US gains 3 VP. Score is US 2.\n")]
	[InlineData("entry 0 LogVPTrack 1 -3 0", "USSR gains 4 VP. Score is USSR 3.\n")]
	[InlineData("entry 0 LogVPTrack 0 0 0", "No VP awarded. Score is even.\n")]
	[InlineData("entry 0 LogDefconLevel 3 2 0", "DEFCON degrades to 2\n")]
	[InlineData("entry 0 LogDefconLevel 2 3 0", "DEFCON improves to 3\n")]
	[InlineData("entry 0 LogInfluenceChange 22 1 0x010282", "US -2 in Syria [1][2]\n")]
	[InlineData("parameters 1 -1 15;online 77 5400;entry 0 LogReportSides 0 0 1",
		"Alice will play as USSR.\nBob will play as USA.\nAdditional Influence from bidding: US +2\nHandicap influence: USSR +1\n"
		+ "Scenario: Chinese Civil War\nAlternative Space Race Track\nOptional Cards Added\nPromo Pack 1 Added\nPromo Pack 2 Added\n"
		+ "Time per Player: 1:30:00\n")]
	[InlineData("entry 0 LogBiddingResult 1 1 0x3", "Alice bids 1 Influence for USA\nBob bids 1 Influence for USA\nTIE! Sides chosen randomly\n")]
	[InlineData("entry 0 99 0 0 0", "UNKNOWN LOG ENTRY, TYPE: 99\n")]
	public void EntryRules(string lines, string detail)
	{
		// Each case's lines are split on ';' so that one row can set parameters and an online game
		// first. The 5400 seconds then prints as 1:30:00.
		Play(lines.Split(';'));
		Play("update");
		// Every case writes to log index 0, so only the first item's detail is checked.
		Assert.Equal(detail, Items()[0].m_LogItemDetail.text);
	}
}
