using UnityEngine;

public class Run_Sit : MonoBehaviour 
{
    public Animator CharacterSit;
    public float timer = 0;

    public Transform[] points;
    public static int currentIndex;
    public float speed;

    public AudioClip scream;
    //These are for the NPC that sits
    [HideInInspector]
    public AudioSource asource;

	// Use this for initialization
	void Start () 
    {
        asource = GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update () 
    {
        timer += Time.deltaTime;

        // From 9 s on, this branch runs every frame, each time scheduling NowYouGo one second
        // later, so movement begins near 10 s. The scream starts once, on the frame that passes 9 s.
        if (timer >= 9f)
        {
            if (timer - Time.deltaTime < 9f)
                asource.PlayOneShot(scream, 0.7f);
            Invoke("NowYouGo", 1f);
        }

        if (timer >= 13f)
        {
  
            asource.Stop();
        }
	}

    /// <summary>
    /// Each call moves only one frame's step. Continuous movement comes from the repeated Invoke
    /// calls.
    /// </summary>
    void NowYouGo()
    {
        CharacterSit.SetBool("Run", true);
        transform.LookAt(points[currentIndex]);
        transform.position = Vector3.MoveTowards(transform.position, points[currentIndex].position, speed * Time.deltaTime);
    }
}
