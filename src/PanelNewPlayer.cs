/*
 * Holds one player's row in the roster: its number label, an editable name and a delete button.
 * The placeholder text serves both as the default name and as the key that AddPlayerForMultiplayer
 * uses to find the row to delete.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class PanelNewPlayer : MonoBehaviour
{
    public Text numberText;
    public InputField nameInputField;
    public Button deleteButton;
    public Text placeholderText;

    private int playerNumber;

    void Start()
    {

    }

    public void SetPlayerInfo(int number, string name, bool needHideDeleteButton)
    {
        // Shown as "3." for 3.
        RefreshNumber(number);

        placeholderText.text = name;

        // Passing false leaves the button in its current state rather than showing it.
        if (needHideDeleteButton)
        {
            deleteButton.gameObject.SetActive(false);
        }
    }

    public string GetPlayerName()
    {
        if (nameInputField.text.Length > 0)
        {
            return nameInputField.text;
        }

        return placeholderText.text;
    }

    public string GetPlayerPlaceholderName()
    {
        return placeholderText.text;
    }

    public void AddListenerToButtonDelete(UnityAction action)
    {
        deleteButton.onClick.AddListener(action);
    }

    public void RefreshNumber(int value)
    {
        playerNumber = value;

        numberText.text = "" + playerNumber + ".";
    }

    public int GetPlayerNumber()
    {
        return playerNumber;
    }
}
