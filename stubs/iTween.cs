// A small working replacement of iTween, not the original: MoveTo and RotateTo ease an object to
// the given x, y and z over "time" seconds, then send "oncomplete" to "oncompletetarget".
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { easeOutSine }

	private bool rotate;
	private Vector3 from, to;
	private float duration, elapsed;
	private string oncomplete;
	private GameObject oncompletetarget;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args) => Launch(target, args, false);

	public static void RotateTo(GameObject target, Hashtable args) => Launch(target, args, true);

	private static void Launch(GameObject target, Hashtable args, bool rotate)
	{
		// A new tween replaces a running one of the same kind on the object.
		foreach (iTween old in target.GetComponents<iTween>()) if (old.rotate == rotate) Destroy(old);
		iTween tween = target.AddComponent<iTween>();
		tween.rotate = rotate;
		tween.from = tween.Current;
		// Axes not given stay as they are.
		tween.to = new Vector3(Get(args, "x", tween.from.x), Get(args, "y", tween.from.y), Get(args, "z", tween.from.z));
		tween.duration = Get(args, "time", 1f);
		tween.oncomplete = args["oncomplete"] as string;
		tween.oncompletetarget = args["oncompletetarget"] as GameObject ?? target;
	}

	private static float Get(Hashtable args, string key, float fallback) => args.ContainsKey(key) ? Convert.ToSingle(args[key]) : fallback;

	private Vector3 Current
	{
		get { return rotate ? transform.eulerAngles : transform.position; }
		set { if (rotate) transform.eulerAngles = value; else transform.position = value; }
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		float t = Math.Min(elapsed / duration, 1f);
		// easeOutSine
		Current = from + (to - from) * (float)Math.Sin(t * Math.PI / 2);
		if (t < 1f) return;
		Destroy(this);
		if (!string.IsNullOrEmpty(oncomplete)) oncompletetarget.SendMessage(oncomplete);
	}
}
