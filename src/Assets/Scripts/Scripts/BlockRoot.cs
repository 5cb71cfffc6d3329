/*
 * Builds the stack of block groups that extends downward from StartY, adding groups just before
 * the camera reaches them. Awake loads the level's ordered list of group prefab names. Level 0
 * leaves the list unset and picks groups at random without end. Each frame, Update calls addGroup,
 * which places the new group under the previous one through lastY, adds star markers at progress
 * thresholds and sets up each block's physics and colors. While the component is enabled, the
 * game-over and level-finished events send play back to a menu scene.
 */
using UnityEngine;
using UnityEngine.Rendering;
using System.IO;

public class BlockRoot : MonoBehaviour {
	//blocklayer number
    public float StartY;
    /// <summary>
    /// Top edge for the next group. It only decreases as groups are stacked.
    /// </summary>
    private float lastY;
	//block
    public Transform[] Groups;
    public Transform Bottom;
    public PhysicMaterial PhyMat;
	public Transform Up5;
	public Transform Ps;
	//audioclip
	public AudioClip Ac;

	/// <summary>
	/// Index at which listed spawning stops and the bottom piece is added. Level 0 keeps the
	/// initial 1 and never advances idx, so spawning there never ends.
	/// </summary>
	private int maxidx = 1;
	private int starIdx=1;
	public Transform LvStar;
    private int coloridx = 0;
    private int idx = 0;
	//文件数据包情况
	private string[] groupNames;
	private bool addedBottom;
	private bool[] showedStar;
    // Use this for initialization
    void Awake()
	{
		
        lastY = StartY;
		// Levels above 100 read a semicolon-separated name list from a file in persistentDataPath.
		// OpenOrCreate leaves an empty file if none exists. Levels 1 to 100 read a bundled text
		// resource named after the level number.
		if (GameData.Level > 100) {
			string fileUrl = Application.persistentDataPath;
			FileStream Filedata = File.Open (fileUrl + "/" + GameData.Level + ".txt", FileMode.OpenOrCreate);
			byte[] res = new byte[Filedata.Length];
			Filedata.Read (res, 0, res.Length);
			Filedata.Close ();
			groupNames = System.Text.Encoding.Default.GetString (res).Split (';');
			// maxidx is the entry count minus one, so "A;B;C" gives 2.
			maxidx = groupNames.Length - 1;
		} else if (GameData.Level > 0) {
			TextAsset txt = Resources.Load<TextAsset> (GameData.Level.ToString ());
			groupNames = System.Text.Encoding.Default.GetString (txt.bytes).Split (';');
			maxidx = groupNames.Length - 1;
		} else {
			// Level 0 restarts the score from zero.
			GameData.Score = 0;
		}
		showedStar = new bool[3];
		if (GameData.OnLevelStart != null) {
			GameData.OnLevelStart (GameData.Level);
		}
    }
    private Color bColor()
    {
        // The hue steps through 200 values as coloridx advances, so colors repeat every 200
        // blocks. The back sprite gets a lighter, less saturated tint than the front sprite from
        // fColor.
        return Color.HSVToRGB(coloridx / 200f, 0.618f, 1f);
    }
    private Color fColor()
    {
        return Color.HSVToRGB(coloridx / 200f, 1f, 0.8f);

    }
    private void OnEnable()
    {
        GameData.OnGameOver += onGameOverDo;
		GameData.OnLevelFinished += onLevelFinishDo;
    }
    private void OnDisable()
    {
        GameData.OnGameOver -= onGameOverDo;
		GameData.OnLevelFinished -= onLevelFinishDo;
    }
    void onGameOverDo()
	{
		if (GameData.Level == 0) {
			UnityEngine.SceneManagement.SceneManager.LoadScene ("menu_main");
		} else {
			Debug.Log ("GameFinish");
			UnityEngine.SceneManagement.SceneManager.LoadScene ("menu_levels");
		}
    }
	void onLevelFinishDo()
	{
		Debug.Log ("GameFinish");
		Assets.Plugins.JSDataSDK.JSData.inst.CompleCustom (GameData.Level.ToString ());
		UnityEngine.SceneManagement.SceneManager.LoadScene ("menu_levels");
	}
    void addGroup()
    {
		Transform g = null;
		if (GameData.Level == 0) {
			g = Instantiate<Transform> (Groups [Random.Range (0, Groups.Length)]);
		} else {
			foreach (Transform t in Groups) {
				// Picks the prefab whose name equals the next listed name. idx advances only on a
				// match.
				if (t.name == groupNames [idx]) {							
					g = Instantiate<Transform> (t);
					idx++;
					break;
				}
			}
		}
		g.parent = transform;
		// A GroupN piece is N units tall. It is shifted below lastY by half its height, and lastY
		// drops by N. For example, lastY -4 with Group3 gives offset -5.5 and a new lastY of -7.
		if(g.name.Contains("Group1"))
        {
            g.position = g.position + (new Vector3(0, lastY-0.5f, 0));
            lastY = lastY - 1f;
        }
		else if (g.name.Contains("Group2"))
        {
            g.position = g.position + (new Vector3(0, lastY - 1f, 0));
            lastY = lastY - 2f;
        }
        else if (g.name.Contains("Group3"))
        {
            g.position = g.position + (new Vector3(0, lastY-1.5f, 0));
            lastY = lastY - 3f;
        }else if(g.name.Contains("Group4"))
        {
            g.position = g.position + (new Vector3(0, lastY - 2f, 0));
            lastY = lastY - 4f;
        }
		if (GameData.Level == 0) {
			// Endless mode adds a numbered marker every 15 units of depth. At lastY -15, 15/15 = 1
			// >= starIdx 1, so marker 1 appears and starIdx becomes 2; the next marker waits for
			// depth 30.
			if (-lastY / 15f >= starIdx) {
				if (PlayerAIRobot.pattern == "Player") {
					GameData.Score = GameData.Score;
					Transform six = Instantiate (this.LvStar);
					six.SetParent (this.LvStar.parent);
					six.position = new Vector3 (this.LvStar.position.x, lastY, this.LvStar.position.z);
					six.gameObject.SetActive (true);
					LvStar lv = six.GetComponent<LvStar> ();
					lv.IdxText.text = starIdx.ToString ();
					starIdx = starIdx + 1;
				}
			}
		} else {
			starIdx = -1;
			// Levels rate progress by groups spawned. With maxidx 10, idx 4 (above 3) gives star 1
			// and idx 6 gives star 2. Star 3 comes only from the extra group Update adds with the
			// bottom piece, which leaves idx at 11.
			if (idx - 1 >= maxidx) {
				starIdx = 3;
			} else if (idx >= maxidx * 0.6f) {
				starIdx = 2;
			} else if (idx > maxidx * 0.3f) {
				starIdx = 1;
			}
			// showedStar limits each of the three markers to a single appearance.
			if (starIdx != -1 && !showedStar [starIdx - 1]) {
				if (PlayerAIRobot.pattern == "Player") {
					GameData.Score = GameData.Score;
					Transform six = Instantiate (this.LvStar);
					six.SetParent (this.LvStar.parent);
					six.position = new Vector3 (this.LvStar.position.x, lastY, this.LvStar.position.z);
					six.gameObject.SetActive (true);
					LvStar lv = six.GetComponent<LvStar> ();
					// The marker is drawn as already earned when the level was finished before or
					// its saved star count reaches this star. Levels under 100 use the normal
					// progress keys; the others use the daily keys.
					if (GameData.Level < 100) {
						if (GameData.LastFinishedLv > (GameData.Level - 1)) {
							lv.FinishedStar = true;
						} else if (GameData.NowLvStar >= starIdx) {
							lv.FinishedStar = true;
						} else {
							lv.FinishedStar = false;
						}
					} else {
						if (GameData.LastFinishDailyLevel > (GameData.Level - 1)) {
							lv.FinishedStar = true;
						} else if (GameData.NowDailyStar >= starIdx) {
							lv.FinishedStar = true;
						} else {
							lv.FinishedStar = false;
						}
					}
					lv.IdxText.text = starIdx.ToString ();
					showedStar [starIdx - 1] = true;
				}
			}
		}
		for (int i = 0; i < g.childCount; i++)
        {
            // Each child is one block and must carry a Block and a Rigidbody plus "f" and "b"
            // sprite children. Rigidbodies start frozen and asleep.
            Transform transform = g.GetChild(i);
            Collider[] colliders = transform.GetComponents<Collider>();
            foreach(Collider c in colliders)
            {
                c.sharedMaterial = this.PhyMat;
            }
			transform.GetComponent<Block>().Ps = this.Ps; 
			transform.GetComponent<Block>().Ac = this.Ac;
			transform.GetComponent<Block>().Up5 = this.Up5;
            transform.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
            transform.GetComponent<Rigidbody>().Sleep();
            transform.Find("f").GetComponent<SpriteRenderer>().color = fColor();
            transform.Find("b").GetComponent<SpriteRenderer>().color = bColor();
            coloridx++;
            coloridx = coloridx % 200;
        }
    }
    void Update()
    {
        
		// Keeps spawning until the stack reaches 8 units below the camera's lower edge (y minus
		// orthographicSize) or the list runs out.
		while (lastY > Camera.main.transform.position.y - Camera.main.orthographicSize - 8f && idx < maxidx)
        {
                addGroup();
        }
        // Once idx reaches maxidx, one more group and then the bottom piece are placed at the
        // final lastY. addedBottom makes this happen only once.
        if (idx == maxidx && !addedBottom)
        {			
                addGroup();
                Transform bo = Instantiate<Transform>(this.Bottom);
                bo.parent = this.transform;
                bo.position = bo.position + (new Vector3(0, lastY, 0));
				addedBottom = true;           
        }
    }
}
