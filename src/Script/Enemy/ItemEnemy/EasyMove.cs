using UnityEngine;

public class EasyMove : MonoBehaviour {

    public EasyMove() {}
 

    // Use this for initialization
    void Start () {
	
	}
    
	// Update is called once per frame
	void Update () {

        // Moves 100 units per second along forward, independent of frame rate.
        transform.position += transform.forward * Time.deltaTime * 100;
    }

    void OnSpawned() 
    {
    }

    void OnDespawned() 
    {
        // Despawned objects stop moving until something enables them again.
        this.enabled = false;
    }
}
