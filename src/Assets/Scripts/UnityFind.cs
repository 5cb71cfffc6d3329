using UnityEngine;

public class UnityFind
{
    /// 按名字查找任意层级的子节点，找不到返回 null
    public static Transform FindTheChildNode(GameObject parent, string childName)
    {
        Transform child = parent.transform.Find(childName);
        if (child != null)
        {
            return child;
        }
        for (int i = 0; i < parent.transform.childCount; i++)
        {
            child = FindTheChildNode(parent.transform.GetChild(i).gameObject, childName);
            if (child != null)
            {
                return child;
            }
        }
        return null;
    }
}
