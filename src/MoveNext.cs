using UnityEngine;

public class MoveNext : MonoBehaviour {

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
            // currentIndex is static, so every Run_Talk instance advances together.
            Run_Talk.currentIndex++;
        }
    }
}
