using UnityEngine;
public class particle_Destroy : MonoBehaviour {
    public float time_to_destroy;
	// Use this for initialization
	void Start ()
    {
        Destroy(this.gameObject, time_to_destroy);
	}
	
    
}
