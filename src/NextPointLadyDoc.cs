using UnityEngine;

public class NextPointLadyDoc : MonoBehaviour 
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
        if (col.tag == "LadyDoc")
        {
            // Advances the static counter shared by all RunLadyDoc instances.
            RunLadyDoc.currentIndex++;
        }
    }

}
