using UnityEngine;
using System.Collections;

public class InitLogoScene : MonoBehaviour {

  
	// Use this for initialization
	IEnumerator Start () {
        //开始页面等待时间
        yield return new WaitForSeconds(5);
        Application.LoadLevel(1);
    }
}
