/*
 * Moves a laser barrier up and down for as long as the object stays active. Enabling it starts an
 * upward coroutine that runs for two seconds, then hands off to a downward one, which hands back
 * in turn. Both coroutines move the transform and the collider center to the same Y value.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BarierMovable : MonoBehaviour
{
	public Transform laserTransform;

	public BoxCollider laserCollider;


	private float lowLimit;
	private float highLimit;

	private void Start()
	{
		lowLimit = 0.7f;
		highLimit = 3.2f;
	}

	private void OnEnable()
	{
		StartCoroutine(MoveUpLaser());
	}

	IEnumerator MoveUpLaser()
	{
		float t = 0.0f;
		while (t < 2.0f)
		{
			t += Time.deltaTime;

			// The laser moves at up to 2 units per second. Crossing 0.7 to 3.2 takes 1.25 s, so
			// the laser rests at the limit for the rest of the two-second window.
			float newYPos = Mathf.MoveTowards(laserTransform.localPosition.y, highLimit, Time.deltaTime * 2f);

			laserTransform.localPosition = new Vector3(laserTransform.localPosition.x, newYPos, laserTransform.localPosition.z);
			laserCollider.center = new Vector3(laserCollider.center.x, newYPos, laserCollider.center.z);

			yield return null;
		}
		// Disabling the object stops this chain, and OnEnable restarts it going up.
		StartCoroutine(MoveDownLaser());
	}

	IEnumerator MoveDownLaser()
	{
		float t = 0.0f;
		while (t < 2.0f)
		{
			t += Time.deltaTime;


			float newYPos = Mathf.MoveTowards(laserTransform.localPosition.y, lowLimit, Time.deltaTime * 2f);
		
			laserTransform.localPosition = new Vector3(laserTransform.localPosition.x, newYPos, laserTransform.localPosition.z);
			laserCollider.center = new Vector3(laserCollider.center.x, newYPos, laserCollider.center.z);

			yield return null;
		}
		StartCoroutine(MoveUpLaser());
	}
}
