/*
 * Once timer reaches 11 s, sets Sprint and each frame faces and steps toward points[currentIndex].
 * NextPointOldDoc increments the shared static index on a "DocOld" trigger; it must stay below
 * points.Length.
 */
using UnityEngine;

public class RunOldDoc : MonoBehaviour 
{
    public Transform[] points;
    public static int currentIndex;
    public float speed;

    public float timer = 0;
    public Animator DoctorAnimator;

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
            DoctorAnimator.SetBool("Sprint", true);
            transform.LookAt(points[currentIndex]);
            transform.position = Vector3.MoveTowards(transform.position, points[currentIndex].position, speed * Time.deltaTime);

        }

	}
}
