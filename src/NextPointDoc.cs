using UnityEngine;

public class NextPointDoc : MonoBehaviour 
{
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    
    void OnTriggerEnter(Collider col)
    {
        if (col.tag == "Doctor")
        {
            // Advances the static counter shared by all RunYoung instances.
            RunYoung.currentIndex++;
        }
    }
}
