using UnityEngine;

// The player's camera; it holds the player's object for other scripts.
public class CameraControl : MonoBehaviour {

	public GameObject playerObj;
}
