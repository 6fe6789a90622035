using UnityEngine;

/// <summary>
/// The game's manager, on the scene's root object "/TwilightStruggle".
/// </summary>
public class TwilightStruggle : MonoBehaviour
{
	public GameWorld m_GameWorld = new GameWorld();
	public GameObject m_Prefab_LogItem;
}
