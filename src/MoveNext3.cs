using UnityEngine;

public class MoveNext3 : MonoBehaviour 
{
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    
    
    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Farmer")
        {
            // Advances the static counter shared by every Run_Sit instance.
            Run_Sit.currentIndex++;
        }
    }
}
