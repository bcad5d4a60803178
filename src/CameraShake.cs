/*
 * Jitters the object's position and rotation around the pose it had when Shake was called. The
 * amplitude falls linearly to zero over the duration. The component disables itself when idle, so
 * Update runs only during a shake.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour {
	
	private float shakeTimer;
	private float shakeDuration;
	private Quaternion originRotation;
	private Vector3 originPosition;
	private const float standardDuration = 0.75F; // default duration
	private const float shake_intensity = 0.05f; // intensity of shakes

	private bool activated = true; // determines if camera shake is activated
	
	void Awake()
	{
		enabled = false; // don't need component until we want to enable it
	}

	void Update()
	{
		if (activated)
		{
			// begin shaking
			shakeTimer -= Time.deltaTime;
			if(shakeTimer < 0)
			{
				shakeTimer = 0;
			}
			
			// With a duration of 0.75 at the halfway point, 0.375 / 0.75 * 0.05 gives an offset of
			// up to 0.025 units, and at the end the offset is 0.
			float percentCompletion = shakeTimer / shakeDuration * shake_intensity;
		
			transform.position = originPosition + Random.insideUnitSphere * percentCompletion;
			// Each quaternion component is nudged by up to a fifth of that amount.
			transform.rotation = new Quaternion(originRotation.x + Random.Range(-percentCompletion,percentCompletion)*.2f,
			                                    originRotation.y + Random.Range(-percentCompletion,percentCompletion)*.2f,
			                                    originRotation.z + Random.Range(-percentCompletion,percentCompletion)*.2f,
			                                    originRotation.w + Random.Range(-percentCompletion,percentCompletion)*.2f);
			
			if (shakeTimer == 0)
				activated = false;
			if (shakeTimer == 0F)
			{
				enabled = false;
			}
		}
	}
	
	public void Shake(float duration)
	{
		// The origin is captured on every call, so a shake started during another shake begins
		// from the current jittered pose.
		originPosition = transform.position;
		originRotation = transform.rotation;
		shakeTimer = duration;
		shakeDuration = duration;
		enabled = true;
		activated = true;
	}

	public void Shake()
	{
		Shake(standardDuration);
	}	
}
