using UnityEngine;

public class NextPointOldDoc : MonoBehaviour 
{

	// Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}

    void OnTriggerEnter(Collider col)
    {
        if (col.tag == "DocOld")
        {
            // Advances the static counter shared by all RunOldDoc instances.
            RunOldDoc.currentIndex++;
        }
    }
}
