/*
 * Once timer reaches 14 s, plays the Run animation and each frame turns toward
 * points[currentIndex], stepping at most speed × deltaTime toward it. MoveNext2 increments the
 * static index when a "Farmer" enters its trigger.
 */
using UnityEngine;

public class Run : MonoBehaviour 
{
    public Animator CharacterIdle;
    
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
        
        

        if (timer >= 14)
        {
            
            CharacterIdle.SetBool("Run", true);
            transform.LookAt(points[currentIndex]);
            transform.position = Vector3.MoveTowards(transform.position, points[currentIndex].position, speed * Time.deltaTime);

        }




	}
  

    
}
