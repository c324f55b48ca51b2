using UnityEngine;

/// <summary>
/// Show the black bar on the current player.
/// </summary>
public class GUI_CellRanking : MonoBehaviour
{

    public UILabel lblPlayerName;
    public UILabel lblPlayerScore;
    public UILabel lblPlayerRank;
    public GameObject goBlackBar;

    /// <summary>
    /// Sets the infos.
    /// </summary>
    /// <param name="_bIsCurPlayer">if is current player.</param>
    /// <param name="_playerScore">the playerscore instance.</param>
    public void SetInfos(bool _bIsCurPlayer, PlayerScore _playerScore)
    {
        lblPlayerName.text = _playerScore.sPlayerName;
        lblPlayerScore.text = _playerScore.iScore.ToString();
        lblPlayerRank.text = _playerScore.iRank.ToString();

        if (_bIsCurPlayer)
        {
            NGUITools.SetActive(goBlackBar, true);
            lblPlayerName.color = Color.white;
            lblPlayerScore.color = Color.white;
            lblPlayerRank.color = Color.white;
        }
        else if (goBlackBar.activeSelf)
        {
            NGUITools.SetActive(goBlackBar, false);
            lblPlayerName.color = Color.black;
            lblPlayerScore.color = Color.black;
            lblPlayerRank.color = Color.black;
        }
    }
}
