using System;
using System.Collections;
using Assets.Plugins.JSDataSDK;
using UnityEngine;

/// <summary>
/// Represents a collectible star in a level. Once the star rises above the camera centre, it spins
/// and flies toward a point near the top-left of the screen, then records progress. On arrival it
/// adds one to GameData.Star, unless PlayerAIRobot.pattern is "PlayerAI", and reports a gold event.
/// It then raises the current main or daily level's star count to the number shown in IdxText;
/// reaching three advances the finished-level counter. The picking and picked flags stop Update
/// from starting a second flight and let it destroy the star once it is far above the camera.
/// </summary>
public class LvStar : MonoBehaviour
{
    public TextMesh IdxText;
    public Transform Img;
    bool picking;
    bool picked;
    /// <summary>
    /// When set, the star starts as already collected with its image hidden, so it never flies or
    /// counts again but is still destroyed later.
    /// </summary>
    public bool FinishedStar;
    void Start()
    {
        picking = false;
        picked = false;
        if (FinishedStar)
        {
            picked = true;
            Img.gameObject.SetActive(false);
        }
    }
    public void Pick()
    {
        StartCoroutine(fly());
    }
    IEnumerator fly()
    {
        picking = true;
        float rotateSpeed = 360f;
        float moveSpeed = 10f;
        while (true)
        {
            Img.Rotate(0, 0, rotateSpeed * Time.deltaTime);
            // The target offsets scale with screen height: 100 and 240 pixels at a height of 1280,
            // or 150 and 360 pixels at 1920, measured from the left and top edges.
            float xsp = Screen.height * 100 / 1280f;
            float ysp = Screen.height * 240 / 1280f;
            Vector3 targetPos = Camera.main.ScreenToWorldPoint(new Vector3(xsp, Screen.height - ysp, 0));
            targetPos.z = Img.position.z;
            Img.position += (targetPos - Img.position).normalized * moveSpeed * Time.deltaTime;
            // The flight ends when the image reaches the target height, whatever its x position.
            if (Img.position.y >= targetPos.y) break;
            yield return null;
        }
        if (PlayerAIRobot.pattern == "PlayerAI")
        {
            GameData.Star = GameData.Star;
        }
        else
        {
            GameData.Star = GameData.Star + 1;
        }

        JSData.inst.GetGold("金币", "1", "挑战关卡", GameData.Star.ToString());
        picked = true;
        picking = false;

        // Levels 1–99 are main levels and levels above 100 are daily levels; level 0 and exactly
        // 100 update neither counter.
        if (GameData.Level > 0 && GameData.Level < 100)
        {
            //下面是每次获得三星，是拿第一次的完成作为难度级别
            if (GameData.NowLvStar < Convert.ToInt32(IdxText.text)) GameData.NowLvStar = Convert.ToInt32(IdxText.text);
            // A count only ever rises. Collecting stars 1, 2 and 3 moves NowLvStar through 1, 2
            // and 3; at 3 the level counts as finished and the count restarts at 0 for the next
            // level.
            if (GameData.NowLvStar == 3)
            {
                GameData.LastFinishedLv++;
                GameData.NowLvStar = 0;
            }
        }
        else if (GameData.Level > 100)
        {
            if (GameData.NowDailyStar < Convert.ToInt32(IdxText.text)) GameData.NowDailyStar = Convert.ToInt32(IdxText.text);

            if (GameData.NowDailyStar == 3)
            {
                GameData.LastFinishDailyLevel++;
                GameData.NowDailyStar = 0;
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        // A collected star is destroyed once it is 3.5 units above the camera.
        if (transform.position.y > Camera.main.transform.position.y + 3.5f)
        {
            if (picked) Destroy(gameObject);
        }
        if (!picking)
        {
            if (!picked)
            {
                // Collection starts automatically as soon as the star passes the camera's vertical
                // centre.
                if (transform.position.y > Camera.main.transform.position.y)
                {
                    Pick();
                }
            }
        }
    }
}
