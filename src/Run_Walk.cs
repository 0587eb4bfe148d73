using UnityEngine;

public class Run_Walk : MonoBehaviour 
{
    public Animator CharacterWalk;

    public float timer = 0;


    public Transform[] points;
    public static int currentIndex1;
    public float speed;
    public AudioClip screamStartFX;
    //These are for the NPC that walks
    [HideInInspector]
    public AudioSource asource;

	// Use this for initialization
	void Start () 
    {
        asource = gameObject.GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update () 
    {
        timer += Time.deltaTime;

        // From 13 s on, this steps toward points[currentIndex1] every frame; the scream starts once,
        // on the frame that passes 13 s. MoveNext1 advances the shared index.
        if (timer >= 13f)
        {
			if (timer - Time.deltaTime < 13f)
				asource.PlayOneShot (screamStartFX, 0.8f);
			CharacterWalk.SetBool ("Run", true);
			transform.LookAt (points [currentIndex1]);
			transform.position =
				Vector3.MoveTowards (transform.position, points [currentIndex1].position,
					speed * Time.deltaTime);
        }

        // From 16 s on, Stop is called every frame.
        if (timer >= 16f)
        {
			asource.Stop ();
        }
	}
}
