/*
 * Shows the current and best score: Start writes the GameData values once, then subscribes to
 * their change events so that later updates rewrite the labels.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreInfo : MonoBehaviour
{
    public Text ScoreUI;    // 当前分数Text
    public Text MaxScoreUI; // 最高分数Text

	// Use this for initialization
	void Start ()
	{
	    ScoreUI.text = GameData.Score.ToString();     // 读取当前分数显示
	    MaxScoreUI.text = GameData.MaxScore.ToString();// 读取最大分数显示

        GameData.OnScoreChange += this.onScoreChangeDo; // OnScoreChange事件监听分数变化
	    GameData.OnMaxScoreChange += this.onMaxScoreChangeDo;// OnMaxScoreChange事件监听最大分数变化
	}
    /// <summary>
    /// Unsubscribes so that the static events stop calling into this destroyed component.
    /// </summary>
    void OnDestroy()
    {
        GameData.OnScoreChange -= this.onScoreChangeDo;
        GameData.OnMaxScoreChange -= this.onMaxScoreChangeDo;
    }
    private void onScoreChangeDo(int score)
    {
        ScoreUI.text = score.ToString();
    }
    private void onMaxScoreChangeDo(int maxScore)
    {
        MaxScoreUI.text = maxScore.ToString();
    }
}
