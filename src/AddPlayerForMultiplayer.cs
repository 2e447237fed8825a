/*
 * Builds the multiplayer roster screen: one panel per player is stacked inside a scroll view, with
 * the add and reset buttons kept below the last panel. On start it clears PlayersManager's list
 * and rebuilds panels from the saved roster, or adds two fresh panels if nothing was loaded. Every
 * add or delete goes through RefreshView, which re-lays out and renumbers the panels. ClickStart
 * copies the panels back into PlayersManager in on-screen order before loading level selection.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AddPlayerForMultiplayer : MonoBehaviour
{
    public RectTransform newPlayerPanelPrefab;
    public RectTransform buttonAddPlayer;
    public RectTransform buttonReset;
    public RectTransform contentScroll;
    public ScrollRect scrollRect;

    /// <summary>
    /// Panels in display order; RefreshView and ClickStart both walk this list.
    /// </summary>
    private List<RectTransform> players = new List<RectTransform>();
    /// <summary>
    /// Only ever incremented, so default names keep rising after deletions until Start resets it.
    /// </summary>
    private int numberPlayer;

    private void Start()
    {
        numberPlayer = 0;

        PlayersManager.instance.ResetPlayers();

        if (PlayersManager.instance.LoadLastPlayersForMultiplayer())
        {
            AddPlayersFromLoad();
        }
        else
        {
            ClickAddNewPlayer();
            ClickAddNewPlayer();
        }
    }

    public void AddPlayersFromLoad()
    {
        foreach (var item in PlayersManager.instance.players)
        {
            numberPlayer++;

            RectTransform p = Instantiate<RectTransform>(newPlayerPanelPrefab);

            p.SetParent(contentScroll, false);
            p.localPosition = Vector3.zero;

            players.Add(p);

            PanelNewPlayer pp = p.GetComponent<PanelNewPlayer>();
            // The delete button is hidden on the first two panels, so the first two panels created
            // can never be deleted.
            pp.SetPlayerInfo(item.id, item.name, (players.Count <= 2));
            // The lambda captures the panel's placeholder Text, and DeletePlayer matches on its
            // current text.
            pp.AddListenerToButtonDelete(() => { DeletePlayer(pp.placeholderText); });
        }

        RefreshView();
    }

    public void ClickReset()
    {
        PlayersManager.instance.DeleteLastPlayersForMultiplayer();

        foreach (var item in players)
        {
            DestroyImmediate(item.gameObject);
        }

        players.Clear();

        // Start resets the counter, clears the saved roster in PlayersManager and builds two fresh
        // default panels.
        Start();
    }

    public void ClickAddNewPlayer()
    {
        numberPlayer++;

        RectTransform p = Instantiate<RectTransform>(newPlayerPanelPrefab);

        p.SetParent(contentScroll, false);
        p.localPosition = Vector3.zero;

        players.Add(p);

        PanelNewPlayer pp = p.GetComponent<PanelNewPlayer>();

        // The number passed here is provisional; RefreshView renumbers every panel from its list
        // position.
        pp.SetPlayerInfo(players.Count, "Player" + numberPlayer, (players.Count <= 2));
        pp.AddListenerToButtonDelete(() => { DeletePlayer(pp.placeholderText); });

        RefreshView();
    }

    private void RefreshView()
    {
        // For two panels: -100 and -220 for the panels, buttons at -330, content height 100 -
        // (-330) = 430.
        int py = 0;
        int num = 0;

        foreach (var item in players)
        {
            py -= 100;
            item.anchoredPosition3D = new Vector3(0, py, 0);

            py -= 20;

            PanelNewPlayer pp = item.GetComponent<PanelNewPlayer>();

            if (pp)
            {
                num++;
                pp.RefreshNumber(num);
            }
        }

        py -= 90;
        buttonAddPlayer.anchoredPosition3D = new Vector3(buttonAddPlayer.anchoredPosition3D.x, py, 0);

        buttonReset.anchoredPosition3D = new Vector3(buttonReset.anchoredPosition3D.x, py, 0);

        contentScroll.sizeDelta = new Vector2(contentScroll.sizeDelta.x, 100 - py);

        ScrollDown();
    }

    private void ScrollDown()
    {
        // Zero is the bottom of the scroll range, which keeps the add button in view.
        scrollRect.verticalNormalizedPosition = 0;
    }

    public void ClickBack()
    {
        LoadingScreenManager.LoadScene("MainMenu", Color.white);
    }

    public void DeletePlayer(Text name)
    {
        Debug.Log("Delete player = " + name.text);

        int index = 0;

        foreach (var item in players)
        {
            PanelNewPlayer pp = item.GetComponent<PanelNewPlayer>();

            if (pp && pp.GetPlayerPlaceholderName().CompareTo(name.text) == 0)
            {
                // The break right after this is required, because continuing a foreach over a list
                // that was just changed would throw.
                players.RemoveAt(index);

                Destroy(item.gameObject);

                Debug.Log("REMOVE SUCCESS");

                break;
            }

            index++;
        }

        Debug.Log("count players = " + players.Count);

        RefreshView();
    }

    public void ClickStart()
    {
        if (PlayersManager.instance)
        {
            PlayersManager.instance.ResetPlayers();

            // Names come from the input field, or the placeholder when it is empty.
            foreach (var item in players)
            {
                PanelNewPlayer pp = item.GetComponent<PanelNewPlayer>();
                if (pp)
                {
                    PlayerInfo info = new PlayerInfo(pp.GetPlayerNumber(), pp.GetPlayerName());
                    PlayersManager.instance.AddPlayer(info);
                }
            }

            PlayersManager.instance.PrintPlayers();

            LoadingScreenManager.LoadScene("SelectLevel", Color.gray);
        }
    }
}
