/*
 * Paged leaderboard. Start builds a pool of nine cells from a prefab. When shown, the screen hides
 * both navigation buttons and detaches every cell; once the show tween ends, it disables its
 * buttons and raises evtShowScores. The public ShowScores then re-enables the buttons and fills
 * the grid. Each page shows up to eight scores starting at iLastPlayer, and the ninth cell pins
 * the current player's own row at the top whenever their rank falls outside the page. Next and
 * Prev move by eight, and CheckButtons shows each button only when there is somewhere to go.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class GUI_Ranking : GUI_Base
{
    #region PublicEvents

    public event ButtonHandler evtBtnHomeClicked;

    #endregion



    #region Public Variable

    public GameObject goBtnNext;
    public GameObject goBtnPrev;

    public DataStaticCollection.EventSimple evtShowScores;




    public UIGrid grid;
    public GameObject goRankPrefab;

    public UILabel lblNextPage;
    #endregion






    #region Privates

    /// <summary>
    /// Index into GetScoresAsList of the first row on the current page; it starts at 0.
    /// </summary>
    private int iLastPlayer;

    /// <summary>
    /// Nine cells: eight rows for the page plus one for the current player's pinned row.
    /// </summary>
    private List<GUI_CellRanking> lCellRanking;
    #endregion

    protected override void GuiShown()
    {

        base.GuiShown();
        NGUITools.SetActive(this.goBtnNext, false);
        NGUITools.SetActive(this.goBtnPrev, false);

        this.goBtnNext.collider.enabled = true;
        this.goBtnPrev.collider.enabled = true;

        this.WaitNoButtonsCheck(true);

        this.ResetCells();
    }

    protected override void TweenShownFinished()
    {
        base.TweenShownFinished();
        this.DisableButtons();

        if (this.evtShowScores != null)
        {
            this.evtShowScores();
        }
    }


    void Start()
    {
        this.lCellRanking = new List<GUI_CellRanking>();
        this.iLastPlayer = 0;
        for (int i = 0; i < 9; i++)
        {
            this.lCellRanking.Add((GameObject.Instantiate(this.goRankPrefab) as GameObject).GetComponent<GUI_CellRanking>());
            NGUITools.SetActive(this.lCellRanking[i].gameObject, false);
        }

    }



    #region PrivateFunction

    public void ShowScores()
    {
        this.WaitNoButtonsCheck(false);
        this.EnableButtons();
        this.CheckButtons();
        this.FillGrid();
    }





    #endregion


    #region PublicFunction


    public void OnBtnHome()
    {
        if (this.evtBtnHomeClicked != null)
        {
            this.evtBtnHomeClicked(this);
        }
    }




    public void OnBtnNextPage()
    {
        // Moves forward by eight, capped at the score count; the lower bound is the current value,
        // so it never moves back. For example, with 20 scores, 0 becomes 8 and 8 becomes 16.
        this.iLastPlayer = Mathf.Clamp(this.iLastPlayer + 8, this.iLastPlayer, LANROREX_DataStatic.GetScoresAsList().Count);
        this.FillGrid();
    }
    public void OnBtnPrevPage()
    {
        // Moves back by eight, floored at 0, so 8 becomes 0 and 5 also becomes 0.
        this.iLastPlayer = Mathf.Max(this.iLastPlayer - 8, 0);
        this.FillGrid();
    }
    #endregion

    private void ResetCells()
    {
        foreach (GUI_CellRanking curCell in this.lCellRanking)
        {
            // Detaching every cell from the grid means the next reposition lays out only the cells
            // that FillGrid parents again.
            curCell.transform.parent = null;
            NGUITools.SetActive(curCell.gameObject, false);
        }
    }

    private void FillGrid()
    {
        this.ResetCells();

        CurrentPlayerInfos infoCurPlayerRank = LANROREX_DataStatic.GetPlayerInfos();
        List<PlayerScore> lscores = LANROREX_DataStatic.GetScoresAsList();

        string sCurPlayerId = infoCurPlayerRank != null ? infoCurPlayerRank.sId : null;
        int iCounter = 0;
        int iMax = 8;

        if (infoCurPlayerRank != null && infoCurPlayerRank.playerScore != null)
        {
            // Ranks iLastPlayer+1 through iLastPlayer+8 count as on this page. With iLastPlayer =
            // 8, rank 3 is pinned in cell 0, while rank 12 appears in the list and is highlighted
            // there by sId.
            if (infoCurPlayerRank.playerScore.iRank > (this.iLastPlayer + 8) || infoCurPlayerRank.playerScore.iRank <= this.iLastPlayer)
            {
                iCounter++;
                // Cell 0 holds the pinned row, so the page rows start at cell 1 and the total
                // stays within the nine pooled cells.
                InitCellWithPlayerScore(this.lCellRanking[0], infoCurPlayerRank.playerScore, true);
            }
        }

        for (int i = this.iLastPlayer; i < this.iLastPlayer + iMax; i++)
        {
            if (lscores.Count > i)
            {
                InitCellWithPlayerScore(this.lCellRanking[iCounter], lscores[i], (lscores[i].sId == sCurPlayerId));
                iCounter++;
            }
            else
            {
                break;
            }
        }


        //Show the interface
        grid.Reposition();
        grid.repositionNow = true;
        this.CheckButtons();
    }

    private void CheckButtons()
    {
        if (this.iLastPlayer == 0)
        {
            NGUITools.SetActive(this.goBtnPrev, false);
        }
        else
        {
            NGUITools.SetActive(this.goBtnPrev, true);
        }
        // Next is hidden once the page reaches the end: with 16 scores and iLastPlayer = 8, 16 >=
        // 16.
        if ((this.iLastPlayer + 8) >= LANROREX_DataStatic.GetScoresAsList().Count)
        {
            NGUITools.SetActive(this.goBtnNext, false);
        }
        else
        {
            NGUITools.SetActive(this.goBtnNext, true);
        }
    }

    private void InitCellWithPlayerScore(GUI_CellRanking _cell, PlayerScore _playerScore, bool _bIsCurPlayer)
    {
        // Setting parent keeps the world transform, so localScale is reset to one to size the cell
        // relative to the grid.
        _cell.transform.parent = this.grid.transform;
        _cell.transform.localScale = Vector3.one;
        NGUITools.SetActive(_cell.gameObject, true);

        _cell.SetInfos(_bIsCurPlayer, _playerScore);
    }



}
