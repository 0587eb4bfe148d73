using UnityEngine;

// An NPC's AI: its faction, the player's orders, its current target and its voice. NPCRegistry
// gives it targets and move orders; an ordered NPC walks to its goal each frame.
public class AI : MonoBehaviour {

	public int factionNum = 1;
	public bool leadPlayer;
	public bool followPlayer;
	public bool orderedMove;
	public bool huntPlayer;
	public bool heardPlayer;
	public float sneakRangeMod = 0.4f;
	public float eyeHeight = 1.6f;
	public float walkSpeed = 2f;
	public AudioClip moveToFx1;
	public AudioClip moveToFx2;
	public AudioSource vocalFx;

	[HideInInspector]
	public Transform myTransform;
	[HideInInspector]
	public Transform target;
	[HideInInspector]
	public float targetEyeHeight;
	[HideInInspector]
	public AI TargetAIComponent;
	[HideInInspector]
	public Vector3 lastVisibleTargetPosition;

	private Vector3 goalPosition;
	private bool walking;

	void Awake () {
		myTransform = transform;
	}

	void Update () {
		if(walking)
		{
			myTransform.position = Vector3.MoveTowards(myTransform.position, goalPosition, walkSpeed * Time.deltaTime);
		}
	}

	// Sends the NPC walking to position; an order from the player marks it as under a move order.
	public void GoToPosition(Vector3 position, bool playerOrdered)
	{
		goalPosition = position;
		walking = true;
		orderedMove = playerOrdered;
	}
}
