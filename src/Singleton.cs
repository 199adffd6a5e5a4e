using UnityEngine;

public class Singleton : MonoBehaviour
{
    public bool Issingleton;
    public GameObject GameManager;
    private void Awake()
    {
        GameManager = this.gameObject;
    }
    private void OnDestroy()
    {
        DontDestroyOnLoad(this.gameObject);
    }
}
