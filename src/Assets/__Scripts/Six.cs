/*
 * Drives a falling block. Its mass is scaled at start, every collision spawns the Ps effect at the
 * first contact point, and coming to rest low on bottom_1 fires GameData.OnLevelFinished once,
 * after two seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 下落的六面体的脚本控制 挂载在下落的六面体身上
/// </summary>
public class Six : MonoBehaviour
{
    private bool finished;
    public Transform Ps;
    void Start ()
	{
        //通过物体的质量的调整 让游戏加难
	    GetComponent<Rigidbody>().mass *= Block.MassFactor;
	}


    private void OnCollisionEnter(Collision collision)
    {
        Transform ps = Instantiate<Transform>(Ps);
        ps.position = collision.contacts[0].point;
    }

    private void OnCollisionStay(Collision collisionInfo)
    {
        if (collisionInfo.transform.name == "bottom_1")
        {
            // 到底部 关卡结束
            if (transform.position.y < collisionInfo.transform.position.y + 1.4f && !finished)
            {
                
                // finished stays true for the whole life of this block, so the level-finished
                // coroutine starts at most once even though OnCollisionStay repeats on every
                // physics step.
                finished = true;
                StartCoroutine(ifinish());

            }

        }
    }
    IEnumerator ifinish()
	{
        //延迟两秒时间 让立方体落定  避免速度不同
        yield return new WaitForSeconds(2);
	    if (GameData.OnLevelFinished != null)
	        GameData.OnLevelFinished();
	}
}
