/*
 * Keeps this object at a fixed vertical offset from Six while Six stays within 3.5 units of x = 0.
 * On the first frame Six is beyond that, it inverts the colors of the sprites under BlockRoot and
 * of the UI texts and images, turns the camera background black and runs gameOver once. gameOver
 * shows the challenge result panel in the "PlayerAI" pattern, pauses the app, waits 3 seconds and,
 * in the "Player" pattern, raises GameData.OnGameOver. The public methods are button handlers for
 * that panel.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.SceneManagement;
public class FollowSix : MonoBehaviour {
    public Transform Six;
    float dis;
    public Transform BlockRoot;
    public Transform UIRoot;
    public bool isOvered = false;
	public GameObject gos;
	// Use this for initialization
	void Start () {
		if (gos != null && PlayerAIRobot.pattern=="PlayerAI") {
			gos.SetActive (false);
		}
        // Applies the saved skin to Six's "b" and "f" sprites. The offset dis is taken once from
        // the starting positions.
        GameData.LoadCurSkin();
        Transform floor = this.Six.Find("b");
        Transform inside = this.Six.Find("f");
        SpriteRenderer floor_sr = floor.GetComponent<SpriteRenderer>();
        SpriteRenderer inside_sr = inside.GetComponent<SpriteRenderer>();
        floor_sr.sprite = GameData.SixBackSprite;
        inside_sr.sprite = GameData.SixFrontSprite;
        floor_sr.color = GameData.SixBackColor;
        inside_sr.color = GameData.SixFrontColor;
        dis = Six.position.y - transform.position.y;
        isOvered = false;
        Debug.Log("FollowSix  Start");
    }
	
	// Update is called once per frame
	void Update () {
        if(Mathf.Abs(Six.position.x)<3.5)
        {
            transform.position = new Vector3(transform.position.x, Six.position.y - dis, transform.position.z);
        }
        else
        {
            // isOvered limits the inversion and gameOver to a single run.
            if(!isOvered)
            {
                isOvered = true;
                SpriteRenderer[] srs = BlockRoot.GetComponentsInChildren<SpriteRenderer>();
                foreach(SpriteRenderer sr in srs)
                {
                    // new Color(r, g, b) sets alpha to 1, so inverted elements also become opaque.
                    // For example, (0.2, 0.8, 1) becomes (0.8, 0.2, 0).
                    sr.color = new Color(1 - sr.color.r, 1 - sr.color.g, 1 - sr.color.b);
                }
                Camera.main.backgroundColor = Color.black;
                Text[] texts = UIRoot.GetComponentsInChildren<Text>();
                foreach(Text text in texts)
                {
                    text.color = new Color(1 - text.color.r, 1 - text.color.g, 1 - text.color.b);
                }
                Image[] imgs = UIRoot.GetComponentsInChildren<Image>();
				foreach (Image im in imgs) {
					im.color = new Color (1 - im.color.r, 1 - im.color.g, 1 - im.color.b);
				}
                StartCoroutine(gameOver());
            }
            
           
            
        }
	}
    IEnumerator gameOver()
    {
		GameData.GameOverCount += 1;
        Debug.Log("GameOver"+ App.inst.state+"dddd"+ GameData.GameOverCount+"ddd"+  PlayerAIRobot.pattern+"有效次数"+ App.inst.effective);
		// GameOverCount is persisted, so the rating prompt appears only on the fifth game over and
		// not again later.
		if (GameData.GameOverCount == 5 ) {
			Debug.Log ("调用评分机制");
            sdk.Instance.showappstore ();
		}
		App.inst.gameovers = true;
		// Cancels pending delayed actions registered under these names so they cannot fire after
		// the game has ended.
		DelayDo.DeleteDelayDo ("aiClicks");
		DelayDo.DeleteDelayDo ("delaSucc");
		if (App.inst.state == 1 && App.inst.effective==0) {			
			App.inst.state=1;
		} else if(App.inst.state == 0 && App.inst.effective==0) {
			App.inst.state=0;
		}

		if (PlayerAIRobot.pattern == "Player") {
			
		} else {
			App.inst.effective=0;
		}
		// State 1 shows the success text and takes the AI rank as the new rank. State 0 shows the
		// failure text, hides the other controls and re-enables Again 0.2 s later through
		// ShowAgain.
		if (App.inst.state == 1 && PlayerAIRobot.pattern == "PlayerAI") {
            GameData.RankNumber = GameData.AIRank;
			gos.SetActive (true);
			UnityFind.FindTheChildNode(gos,"SucText").GetComponent<Text> ().text = "挑战成功";
			UnityFind.FindTheChildNode(gos,"Again").gameObject.SetActive(false);
			UnityFind.FindTheChildNode(gos,"RankNumber").GetComponent<Text> ().text = "名次上升至:"+GameData.RankNumber.ToString();
			UnityFind.FindTheChildNode (gos, "Loading").gameObject.SetActive (false);
		}
		if (App.inst.state == 0 && PlayerAIRobot.pattern == "PlayerAI") {
			gos.SetActive (true);
			UnityFind.FindTheChildNode(gos,"SucText").GetComponent<Text> ().text = "挑战失败";
			UnityFind.FindTheChildNode(gos,"RankNumber").gameObject.SetActive(false);
			UnityFind.FindTheChildNode(gos,"Shar").gameObject.SetActive(false);
			UnityFind.FindTheChildNode(gos,"Loading").gameObject.SetActive(false);
			UnityFind.FindTheChildNode(gos,"Again").gameObject.SetActive(false);
			UnityFind.FindTheChildNode(gos,"Backs").gameObject.SetActive(false);
			DelayDo.DelayDoWithTime ("ShowAgain", ShowAgain, 0.2f);
		}
		App.inst.OnPause ();
		Assets.Plugins.JSDataSDK.JSData.inst.Fail ("失败",GameData.Level.ToString());
		// In the "Player" pattern, OnGameOver fires only after this wait, so the inverted scene
		// stays visible for 3 seconds.
		yield return new WaitForSeconds(3f);
        if (PlayerAIRobot.pattern == "Player" && GameData.OnGameOver != null)
        {
            GameData.OnGameOver();
        }
    }
    public void Back()
    {
		App.inst.effective=0;
		App.aiTurn = false;
        if (GameData.OnGameOver != null)
        {
            GameData.OnGameOver();
        }
    }
	/// <summary>
	/// Same as Back, but also sets App.backToRank before raising OnGameOver.
	/// </summary>
	public void Backs()
	{
		App.inst.effective=0;
		App.aiTurn = false;
		App.backToRank=true;
		if (GameData.OnGameOver != null)
		{
			GameData.OnGameOver();
		}
	}
	public void Shar()
    {
		App.inst.Share ();
    }
	/// <summary>
	/// Switches to level 0 in the "PlayerAI" pattern, shows Loading and calls Restart after 3
	/// real-time seconds through DelayDo.
	/// </summary>
	public void Again()
	{
		GameData.Level = 0;
		App.inst.gameovers = false;
		Assets.Plugins.JSDataSDK.JSData.inst.StartCustom (GameData.Level.ToString());
		PlayerAIRobot.pattern = "PlayerAI";
		UnityFind.FindTheChildNode(gos,"Loading").gameObject.SetActive(true);
		UnityFind.FindTheChildNode(gos,"SucText").gameObject.SetActive(false);
		UnityFind.FindTheChildNode(gos,"Back").gameObject.SetActive(false);
		UnityFind.FindTheChildNode(gos,"Again").gameObject.SetActive(false);
		DelayDo.DelayDoWithTime ("延迟回调", Restart, 3);
	}
	public void Restart()
	{
		App.inst.effective=0;
		App.aiTurn = false;
		SceneManager.LoadScene("scene_playAI");
		Debug.Log ("重新开始");
	}
	public void ShowAgain()
	{
		UnityFind.FindTheChildNode(gos,"Again").gameObject.SetActive(true);
	}
}
