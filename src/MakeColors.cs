using UnityEngine;

/// <summary>
/// Looks up the BlockRoot on the same GameObject when it wakes.
/// </summary>
public class MakeColors : MonoBehaviour
{
    BlockRoot br;
    // Use this for initialization
    void Awake()
    {
        BlockRoot br = GetComponent<BlockRoot>();
    }
}
