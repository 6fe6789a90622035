/*
 * Represents one entry in the game log: a name line coloured by superpower, a description line and
 * an expandable detail text. GameLog creates items through Create, fills them through the setters
 * and sets turnNumber and isTurnRoot to drive its filtering. Clicking calls ToggleOpen, which for
 * a turn root asks the parent GameLog to show that turn and then moves the item between two
 * vertical positions.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

public class GameLogItem : MonoBehaviour 
{
	[HideInInspector]
	public List<GameLogItem> m_logItemChildren;
	GameLog m_logItemParent;

	public Text m_LogItemName;
	public Text m_LogItemDesc;
	public ColorBySuperPower m_colorizer;
	public Text m_LogItemDetail;

	public int m_UpperLocalPosition;
	public int m_LowerLocalPosition;

	public RectTransform m_detalisRect;

	bool m_bOpen = false;
	int m_turnNumber;

	bool m_bIsTurnRoot = true;

	/// <summary>
	/// Shared by every instance and only incremented, so placeholder names keep counting across log
	/// resets.
	/// </summary>
	static int m_ItemNumber = 0;

    void Awake () 
    {
      
    }

	public GameLog parent
	{
		get { return m_logItemParent; }
		set { m_logItemParent = value; }
	}

	public int turnNumber
	{
		get { return m_turnNumber; }
		set { m_turnNumber = value; }
	}

	public bool isTurnRoot
	{
		get { return m_bIsTurnRoot; }
		set { m_bIsTurnRoot = value; }
	}

	/// <summary>
	/// Instantiates the log item prefab held by the TwilightStruggle object and gives it a numbered
	/// placeholder name. The parent argument is not used; callers parent the result themselves.
	/// </summary>
	public static GameObject Create(GameObject parent)
	{
 		TwilightStruggle gameManager = GameObject.Find("/TwilightStruggle").GetComponent<TwilightStruggle>();
		GameObject logItem = Instantiate(gameManager.m_Prefab_LogItem);

		m_ItemNumber++;

		GameLogItem logItemComponent = logItem.GetComponent<GameLogItem>();
		logItemComponent.m_LogItemName.text = "Log Item " + m_ItemNumber;
		logItemComponent.m_LogItemDetail.text = string.Empty;
		logItemComponent.m_bOpen = false;
	
		return logItem;
	}

	public void SetItemName(string name, int playerID)
	{
		GameLogItem thisItem = this.GetComponent<GameLogItem>();
		thisItem.m_LogItemName.text = name;

		// -1 and 1 pick the two colours; any other playerID leaves the current colour as it is.
		if(playerID == -1)
		{
			m_colorizer.Colorize(false);
		}
		else if(playerID == 1)
		{
			m_colorizer.Colorize(true);
		}
	}

	public void SetItemDesc(string desc)
	{
		GameLogItem thisItem = this.GetComponent<GameLogItem>();
		thisItem.m_LogItemDesc.text = desc;
	}

	public void SetItemDetail(string detail)
	{
		GameLogItem thisItem = this.GetComponent<GameLogItem>();
		thisItem.m_LogItemDetail.text = detail;
		CalculateBounds();
	}

	public void AppendDetail(string detail)
	{
		GameLogItem thisItem = this.GetComponent<GameLogItem>();
		thisItem.m_LogItemDetail.text += detail;
		thisItem.m_LogItemDetail.text += "\n";
		CalculateBounds();
	}

	void CalculateBounds()
	{
		GameLogItem thisItem = this.GetComponent<GameLogItem>();
	 	// The detail area only grows to fit the text's preferred height and never shrinks for
	 	// shorter text.
	 	if(thisItem.m_LogItemDetail.preferredHeight > thisItem.m_detalisRect.sizeDelta.y)
		{
			thisItem.m_detalisRect.sizeDelta = new Vector2(thisItem.m_detalisRect.sizeDelta.x, thisItem.m_LogItemDetail.preferredHeight);
		}
	}

	/// <summary>
	/// For a turn root the parent's filter is switched to that turn before the open state flips;
	/// parent must be set, as GameLog does for roots.
	/// </summary>
	public void ToggleOpen()
	{
		if(m_bIsTurnRoot)
		{
			m_logItemParent.DisplayTurnLog(m_turnNumber);
		}

		// Open and closed differ only in local y, taken from the two configured positions.
		if(m_bOpen)
		{
			m_bOpen = false;
			Vector3 pos = this.gameObject.transform.localPosition;
			pos.y = m_LowerLocalPosition;
			this.gameObject.transform.localPosition = pos;
		}
		else
		{
			m_bOpen = true;
			Vector3 pos = this.gameObject.transform.localPosition;
			pos.y = m_UpperLocalPosition;
			this.gameObject.transform.localPosition = pos;
		}
	}
}
