using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// On a Text whose left edge is its anchor: after the text changes, moves it half its width left,
/// so the text stays centred on its anchor.
/// </summary>
public class CenteredUIElement : MonoBehaviour
{
	public void Refresh()
	{
		Text text = GetComponent<Text>();
		RectTransform rt = GetComponent<RectTransform>();
		rt.anchoredPosition = new Vector2(-text.preferredWidth * 0.5f, rt.anchoredPosition.y);
	}
}
