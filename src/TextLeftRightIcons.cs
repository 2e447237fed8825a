/*
 * Writes a price label and places two icons just outside the text's preferred width on either
 * side.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextLeftRightIcons : MonoBehaviour
{
    public Text textValue;
    public RectTransform imageLeftIcon;
    public RectTransform imageRightIcon;

    private void Start()
    {
    }

    public void SetValue(string txt, bool isMax, bool isBuy)
    {
        textValue.text = txt;

        // For a text width of 40 the left icon sits at -50 and the right icon at 40.
        imageLeftIcon.anchoredPosition = new Vector2(-(textValue.preferredWidth) * 0.5f - 30, 0);
        imageRightIcon.anchoredPosition = new Vector2((textValue.preferredWidth) * 0.5f + 20, 0);

        imageLeftIcon.gameObject.SetActive(!isMax);
        imageRightIcon.gameObject.SetActive(!isMax);

        // Unaffordable prices turn red.
        if (isBuy)
        {
            textValue.color = Color.white;
        }
        else
        {
            textValue.color = OthersManager.instance.colorRed;
        }
    }

}
