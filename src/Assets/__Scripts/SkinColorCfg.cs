/*
 * Inspector data for skins: SkinColorCfg holds an array of SkinCfg entries, each with two sprites,
 * two colours and a price.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class SkinCfg
{

    public Sprite sp1;
    public Sprite sp2;
    public Color c1;
    public Color c2;
    public int price;

}
public class SkinColorCfg : MonoBehaviour
{


    public SkinCfg[] cfgs;
    
    // Use this for initialization
    void Start ()
	{
        
    } 
	
	
}
