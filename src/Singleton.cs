/*
 * Marks its GameObject to survive scene loads and stores that object in a field.
 */
using UnityEngine;

public class Singleton : MonoBehaviour
{
    public bool Issingleton;
    public GameObject GameManager;
    private void Awake()
    {
        GameManager = this.gameObject;
        DontDestroyOnLoad(this.gameObject);
    }
}
