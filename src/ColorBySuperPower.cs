using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Colours the Graphic on its own object by superpower.
/// </summary>
public class ColorBySuperPower : MonoBehaviour
{
	public Color m_USColor = new Color(0.0f, 0.0f, 1.0f, 1.0f);
	public Color m_USSRColor = new Color(1.0f, 0.0f, 0.0f, 1.0f);

	public void Colorize(bool bIsUS)
	{
		GetComponent<Graphic>().color = bIsUS ? m_USColor : m_USSRColor;
	}
}
