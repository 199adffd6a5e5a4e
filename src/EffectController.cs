/*
 * Spawns effect prefabs selected by an Effects enum value, which is used as an index into the
 * Effects array, and places them at a given position.
 */
using UnityEngine;


[System.Serializable]
public class Effect_Data
{
    public GameObject Effect_prefab;
    public Vector3 Effect_position;
  
}



public class EffectController : MonoBehaviour
{
    public static EffectController Instance;
    public Effect_Data[] Effects;

    private void Awake()
    {
        Instance = this;
    }

    public void GenEffect(Effects Effect, Vector3 pos,Transform parent)
    {
        GameObject temp_obj = Instantiate(Effects[(int)Effect].Effect_prefab,Effects[(int)Effect].Effect_position,Quaternion.identity);
        // Only the effect at index 0 gets parented, and pos then overrides the prefab's stored
        // position.
        if((int)Effect == 0)
        temp_obj.transform.parent = parent;
        
        temp_obj.transform.position = pos;
    }
}
