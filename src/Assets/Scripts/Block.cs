using UnityEngine;

public class Block : AbsBehaviour<Block>
{
    private Rigidbody rbd;
    public AudioClip Ac;
    public Transform Ps;
    public Transform Up5;
    public static float MassFactor = 0.32f;
    void Awake()
    {
        rbd = GetComponent<Rigidbody>();
        rbd.isKinematic = true;
    }
    void Start()
    {
        rbd.solverIterations = 8;
        rbd.mass = rbd.mass * MassFactor;
        rbd.inertiaTensor = new Vector3(1f, 0.4f, 1f);
        rbd.maxDepenetrationVelocity = 100000f;
        rbd.angularDrag = 0f;
        rbd.drag = 0.005f;
    }
    void Update()
    {
        if (isUnder())
        {
            if (Mathf.Abs(transform.position.x) < 2.5)
            {
                rbd.isKinematic = true;
            }
            else
            {
                Destroy(this.gameObject);
            }
            
        }
        else
        {
            rbd.isKinematic = false;
        }
    }
    void OnMouseDown()
    {
        Debug.Log("Player鼠标点击" + App.aiTurn);
        //如果暂停游戏，调回
        if (GameData.IsPaused)
        {
            return;
        }
        if (App.aiTurn == true)
        {
            return;
        }
        //音效
        if (!GameData.IsMute)
        {
            AudioSource.PlayClipAtPoint(Ac, this.transform.position);
        }
        //爆發
        BoxCollider[] bcs = this.GetComponents<BoxCollider>();
        Color c = this.transform.Find("f").GetComponent<SpriteRenderer>().color;
        foreach (BoxCollider bc in bcs)
        {
            for (int i = Mathf.RoundToInt(bc.size.x); i > 0; i--)
            {
                for (int j = Mathf.RoundToInt(bc.size.y); j > 0; j--)
                {
                    Transform t = Instantiate(Ps);
                    Vector3 center = new Vector3(bc.center.x, bc.center.y, 0f);
                    Vector3 rb = center - new Vector3(bc.size.x / 2f, bc.size.y / 2f, 0f);
                    Vector3 pos = rb + new Vector3(i - 0.5f, j - 0.5f, 0f);
                    t.position = this.transform.TransformPoint(pos);
                    c.a = 1f;
                    t.GetComponent<ParticleSystem>().startColor= c;
                }
            }
        }
        if (GameData.Level == 0)
        {
            
            if (PlayerAIRobot.pattern == "PlayerAI")
            {
                GameData.Score += 0;
            }
            else
            {
                GameData.Score += 5;
                //飞分动画
                Transform u = Instantiate(Up5);
                u.SetParent(GameObject.Find("Canvas").transform);
                u.position = Camera.main.WorldToScreenPoint(transform.position);
                u.localScale = new Vector3(1f, 1f, 1f);
            }
        }
        Destroy(this.gameObject);


        if (PlayerAIRobot.pattern == "PlayerAI")
        {
            App.inst.effective++;
            PlayerAIRobot.Instance.updateClick(5 - App.inst.effective);
        }
        if (App.inst.effective >=5 && PlayerAIRobot.pattern == "PlayerAI")
        {
            PlayerAIRobot.Instance.delay(App.inst.state);
        }
    }
    public void AIClick()
    {
        Debug.Log("AI鼠标点击" + App.aiTurn);
        //如果暂停游戏，调回
        if (GameData.IsPaused)
        {
            return;
        }
        if (App.aiTurn == false)
        {
            return;
        }
        //音效
        if (!GameData.IsMute)
        {
            AudioSource.PlayClipAtPoint(Ac, this.transform.position);
        }
        //爆發
        BoxCollider[] bcs = this.GetComponents<BoxCollider>();
        Color c = this.transform.Find("f").GetComponent<SpriteRenderer>().color;
        foreach (BoxCollider bc in bcs)
        {
            for (int i = Mathf.RoundToInt(bc.size.x); i > 0; i--)
            {
                for (int j = Mathf.RoundToInt(bc.size.y); j > 0; j--)
                {
                    Transform t = Instantiate(Ps);
                    Vector3 center = new Vector3(bc.center.x, bc.center.y, 0f);
                    Vector3 rb = center - new Vector3(bc.size.x / 2f, bc.size.y / 2f, 0f);
                    Vector3 pos = rb + new Vector3(i - 0.5f, j - 0.5f, 0f);
                    t.position = this.transform.TransformPoint(pos);
                    c.a = 1f;
                    t.GetComponent<ParticleSystem>().startColor = c;
                }
            }
        }
        if (GameData.Level == 0)
        {
            if (PlayerAIRobot.pattern == "PlayerAI")
            {
                GameData.Score += 0;
            }
            else
            {
                GameData.Score += 5;
                //飞分动画
                Transform u = Instantiate(Up5);
                u.SetParent(GameObject.Find("Canvas").transform);
                u.position = Camera.main.WorldToScreenPoint(transform.position);
                u.localScale = new Vector3(1f, 1f, 1f);
            }
        }
        Destroy(this.gameObject);


        App.inst.effective++;
        PlayerAIRobot.Instance.updateClick(5 - App.inst.effective);
        if (App.inst.effective >= 5)
        {
            PlayerAIRobot.Instance.delay(App.inst.state);
        }
    }
    //检查物块是否掉落
    bool isUnder()
    {
        if (transform.position.y < Camera.main.transform.position.y - Camera.main.orthographicSize)
        {
         
            return true;
        }
        return false;
    }
}
