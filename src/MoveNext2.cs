using UnityEngine;

public class MoveNext2 : MonoBehaviour 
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
            // Uses the same tag as MoveNext, but advances Run's shared counter.
            Run.currentIndex++;
        }
    }
}
