// A small working replacement for the iTween tweening library, written from its caller
// (LevelSelectionScript): Hash, and MoveTo along y, frame by frame, at an even pace.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	float fromY, toY, time, elapsed;
	bool local;

	public static Hashtable Hash (params object[] args)
	{
		Hashtable hash = new Hashtable ();
		for (int i = 0; i < args.Length; i += 2)
			hash[args[i]] = args[i + 1];
		return hash;
	}

	// Moves the object to the hashed "y" (its local position when "islocal" is true) over "time" seconds.
	public static void MoveTo (GameObject target, Hashtable args)
	{
		iTween tween = target.AddComponent<iTween> ();
		tween.toY = (float)args["y"];
		tween.time = (float)args["time"];
		tween.local = args["islocal"] is true;
	}

	void Start ()
	{
		fromY = (local ? transform.localPosition : transform.position).y;
	}

	void Update ()
	{
		if (elapsed >= time) return;
		elapsed = Math.Min (elapsed + Time.deltaTime, time);
		Vector3 p = local ? transform.localPosition : transform.position;
		p.y = fromY + (toY - fromY) * elapsed / time;
		if (local) transform.localPosition = p;
		else transform.position = p;
	}
}
