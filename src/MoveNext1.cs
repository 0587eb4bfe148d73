using UnityEngine;

public class MoveNext1 : MonoBehaviour 
{
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    
    
    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Farmer1")
        {
            // Advances the static counter shared by every Run_Walk instance.
            Run_Walk.currentIndex1++;
        }
    }
}
