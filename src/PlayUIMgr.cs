using System.Collections;
using BayatGames.SaveGameFree.Examples;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Shows the play-scene HUD: Scores for level 0 and Stars otherwise. At the start it lights stars
/// from saved progress for the level being played. It then listens for star-count events and lights
/// the new star with a pop animation. It subscribes to two static GameData events in Start and
/// removes both in OnDestroy, so a destroyed HUD receives no further callbacks.
/// </summary>
public class PlayUIMgr : MonoBehaviour
{
    public Transform Stars;
    public Transform Scores;
    // Use this for initialization
    void Start()
    {
        if (GameData.Level == 0)
        {
            Scores.gameObject.SetActive(true);
            Stars.gameObject.SetActive(false);
        }
        else
        {
            Scores.gameObject.SetActive(false);
            Stars.gameObject.SetActive(true);
        }
        // Daily levels are above 100. Level 100 and level 0 fall through to the main-level branch.
        if (GameData.Level > 100)
        {
            // This is the next unfinished daily level. For example, with LastFinishDailyLevel at
            // 101, level 102 shows the NowDailyStar progress so far.
            if (GameData.LastFinishDailyLevel == GameData.Level - 1)
            {
                if (GameData.NowDailyStar >= 1)
                {
                    // Each star has an "n" child for unlit and a "y" child for lit; exactly one of
                    // them is made visible.
                    Stars.Find("1").Find("n").gameObject.SetActive(false);
                    Stars.Find("1").Find("y").gameObject.SetActive(true);
                }
                if (GameData.NowDailyStar >= 2)
                {
                    Stars.Find("2").Find("n").gameObject.SetActive(false);
                    Stars.Find("2").Find("y").gameObject.SetActive(true);
                    ;
                }
                if (GameData.NowDailyStar >= 3)
                {
                    Stars.Find("3").Find("n").gameObject.SetActive(false);
                    Stars.Find("3").Find("y").gameObject.SetActive(true);
                    ;
                }
            }
            else
            {
                // Any other daily level, such as one already finished, shows all three stars lit.
                Stars.Find("1").Find("n").gameObject.SetActive(false);
                Stars.Find("1").Find("y").gameObject.SetActive(true);

                Stars.Find("2").Find("n").gameObject.SetActive(false);
                Stars.Find("2").Find("y").gameObject.SetActive(true);
                ;

                Stars.Find("3").Find("n").gameObject.SetActive(false);
                Stars.Find("3").Find("y").gameObject.SetActive(true);
                ;
            }
        }
        else
        {
            // For example, with LastFinishedLv at 4, level 5 shows NowLvStar; any other level
            // shows all three stars lit.
            if (GameData.LastFinishedLv == GameData.Level - 1)
            {
                if (GameData.NowLvStar >= 1)
                {
                    Stars.Find("1").Find("n").gameObject.SetActive(false);
                    Stars.Find("1").Find("y").gameObject.SetActive(true);
                }
                if (GameData.NowLvStar >= 2)
                {
                    Stars.Find("2").Find("n").gameObject.SetActive(false);
                    Stars.Find("2").Find("y").gameObject.SetActive(true);
                    ;
                }
                if (GameData.NowLvStar >= 3)
                {
                    Stars.Find("3").Find("n").gameObject.SetActive(false);
                    Stars.Find("3").Find("y").gameObject.SetActive(true);
                    ;
                }
            }
            else
            {
                Stars.Find("1").Find("n").gameObject.SetActive(false);
                Stars.Find("1").Find("y").gameObject.SetActive(true);

                Stars.Find("2").Find("n").gameObject.SetActive(false);
                Stars.Find("2").Find("y").gameObject.SetActive(true);
                ;

                Stars.Find("3").Find("n").gameObject.SetActive(false);
                Stars.Find("3").Find("y").gameObject.SetActive(true);
                ;
            }
        }
        // The scores are also hidden when playing against the AI.
        if(PlayerAIRobot.pattern=="PlayerAI")
        {
            Scores.gameObject.SetActive(false);
        }
        // Both events share one handler because only one kind of level is active at a time.
        GameData.NowLvStarChange += onNowLvStarChange;
        GameData.NowDailyStarChange += onNowLvStarChange;
    }

    private void OnDestroy()
    {
        GameData.NowLvStarChange -= onNowLvStarChange;
        GameData.NowDailyStarChange -= onNowLvStarChange;
    }

    void onNowLvStarChange(int star)
    {
        // Every star up to the new count is lit, so a skipped event still leaves the display
        // correct. Values other than 1–3 change nothing.
        if (star == 1)
        {
            Stars.Find("1").Find("n").gameObject.SetActive(false);
            Stars.Find("1").Find("y").gameObject.SetActive(true);
            StartCoroutine(iscale(Stars.Find("1").Find("y")));
        }
        else if (star == 2)
        {
            Stars.Find("1").Find("n").gameObject.SetActive(false);
            Stars.Find("1").Find("y").gameObject.SetActive(true);
            Stars.Find("2").Find("n").gameObject.SetActive(false);
            Stars.Find("2").Find("y").gameObject.SetActive(true);
            StartCoroutine(iscale(Stars.Find("2").Find("y")));
        }
        else if (star == 3)
        {
            Stars.Find("1").Find("n").gameObject.SetActive(false);
            Stars.Find("1").Find("y").gameObject.SetActive(true);
            Stars.Find("2").Find("n").gameObject.SetActive(false);
            Stars.Find("2").Find("y").gameObject.SetActive(true);
            Stars.Find("3").Find("n").gameObject.SetActive(false);
            Stars.Find("3").Find("y").gameObject.SetActive(true);
            StartCoroutine(iscale(Stars.Find("3").Find("y")));
        }
    }

    /// <summary>
    /// Pops a star over 0.5 seconds: it grows to 2x in the first 0.25 seconds and shrinks back
    /// after. At t = 0.125 the scale is 1.5. Vector3.Lerp clamps its factor, so an overshoot on the
    /// last frame still ends at scale 1. This uses scaled time, so it stops while the game is
    /// paused.
    /// </summary>
    IEnumerator iscale(Transform trans)
    {
        float t = 0;
        float dur = 0.5f;
        float maxScale = 2;
        Vector3 v1 = new Vector3(1, 1, 1);
        Vector3 vm = new Vector3(maxScale, maxScale, maxScale);
        while (t < dur / 2)
        {
            t += Time.deltaTime;
            trans.localScale = Vector3.Lerp(v1, vm, t * 2 / dur);
            yield return null;
        }
        while (t < dur)
        {
            t += Time.deltaTime;
            trans.localScale = Vector3.Lerp(vm, v1, (t - dur / 2) * 2 / dur);
            yield return null;
        }
    }
}
