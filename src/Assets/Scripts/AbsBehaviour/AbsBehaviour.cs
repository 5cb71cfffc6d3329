using UnityEngine;

public abstract class AbsBehaviour<T> : MonoBehaviour where T : class,new()
{
    private static T _instance;
    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new T();
            }
            return _instance;
        }
    }
    void Awake()
    {
        Debug.Log("AbsBehaviour");
        _instance = this as T;
    }
}
