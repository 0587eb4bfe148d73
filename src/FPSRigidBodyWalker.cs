using UnityEngine;

// The player's walking controller: its stance and its capsule collider.
public class FPSRigidBodyWalker : MonoBehaviour {

	public bool crouched;
	public bool prone;
	[HideInInspector]
	public CapsuleCollider capsule;

	void Awake () {
		capsule = GetComponent<CapsuleCollider>();
	}
}
