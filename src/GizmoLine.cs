using UnityEngine;

public class GizmoLine : MonoBehaviour {
    

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

   /// <summary>
   /// Marker drawn only in the editor: a one-unit magenta line along world X from this object.
   /// </summary>
   private void OnDrawGizmos()
    {
        Gizmos.color = Color.magenta;
          Gizmos.DrawLine(transform.position, transform.position + Vector3.right);
    }
	
}
