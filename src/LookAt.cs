/*
 * Each frame, turns this object toward the main camera around the vertical axis only. When a
 * Bus-tagged collider enters its trigger, it plays its sound, calls WaterLevel.waterlevel and
 * removes itself.
 */
using UnityEngine;
using System.Collections;

public class LookAt : MonoBehaviour
{
    public Transform target;
	private RaycastHit hit;
    public float damping = 1f;

    void Start()
    {
        target = GameObject.FindGameObjectWithTag("MainCamera").transform;
    }

    void Update()
    {
        var faceTarget = target.position - transform.position;
        // Zeroing y keeps the turn level, and damping scales how much of the gap the Slerp closes
        // each frame.
        faceTarget.y = 0;

        var rot = Quaternion.LookRotation(faceTarget);

        transform.rotation = Quaternion.Slerp(transform.rotation, rot, Time.deltaTime * damping);
    }


    void OnTriggerEnter(Collider col)
    {
        if(col.gameObject.tag == "Bus")
        {
            audio.Play();
            WaterLevel.waterlevel();
            StartCoroutine("Destroy");
            
        }
    }

    IEnumerator Destroy()
    {
        // Removal waits 0.1 seconds. Destroy(gameObject) here resolves to Object.Destroy, not to
        // this coroutine.
        yield return new WaitForSeconds(0.1f);
        Destroy(gameObject);
    }

    void OnParticleCollision(GameObject other)
    {
        Debug.Log(other.gameObject.name);
    }
}
