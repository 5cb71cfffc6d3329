using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Extends the level-select grid to MaxLv buttons, adding one per frame. Each new button copies the
/// one four positions earlier and sits 140 units below it, continuing a four-column layout. Both of
/// its labels are set to its level number.
/// </summary>
public class MakeLvBtn : MonoBehaviour
{
    public int MaxLv = 99;
    // Use this for initialization
    void Start()
    {
        StartCoroutine(update());
    }


    IEnumerator update()
    {
        // Counting starts from the children already present, so buttons placed by hand are kept.
        // At least four must exist for GetChild(i - 4) to work.
        for (int i = transform.childCount; i < MaxLv; i++)
        {
            yield return null;
            Transform target = transform.GetChild(i - 4);
            Transform btn = Instantiate(target);
            btn.SetParent(transform);
            btn.localPosition = target.localPosition + new Vector3(0, -140, 0);
            btn.localScale = new Vector3(1, 1, 1);
            btn.name = (i + 1).ToString();
            btn.GetChild(0).Find("Text").GetComponent<Text>().text = btn.name;
            btn.GetChild(1).Find("Text").GetComponent<Text>().text = btn.name;
        }
    }
}
