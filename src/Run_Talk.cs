/*
 * Once timer reaches 11 s, sets Run and each frame faces and steps toward points[currentIndex].
 * MoveNext increments the shared static index on a "Farmer" trigger; it must stay below
 * points.Length.
 */
using UnityEngine;

public class Run_Talk : MonoBehaviour 
{
    public Animator CharacterTalk;
    public float timer = 0;


    public Transform[] points;
    public static int currentIndex;
    public float speed;

	// Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
        timer += Time.deltaTime;

        if (timer >= 11)
        {
         
            CharacterTalk.SetBool("Run", true);
            transform.LookAt(points[currentIndex]);
            transform.position = Vector3.MoveTowards(transform.position, points[currentIndex].position, speed * Time.deltaTime);

        }
	}
}
