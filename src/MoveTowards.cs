using UnityEngine;

public class MoveTowards : MonoBehaviour
{

	public float step;
	public float speed;
	public Transform towards;

	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
		// The target is re-read every frame, so changing GameConstants.MoveTowards redirects every
		// mover at once.
		towards = GameConstants.MoveTowards;
		// Speed is in units per second.
		step = speed * Time.deltaTime;
		transform.position = Vector3.MoveTowards (transform.position , towards.position  , step);
		transform.LookAt (towards);
        
	}
}
