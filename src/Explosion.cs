/*
 * On spawn, flashes the level background and shakes the main camera for half a second. Each frame
 * it removes the last random offset of up to 0.2 units before adding a new one, so the camera ends
 * where it began.
 */
using UnityEngine;
using System.Collections;

public class Explosion : MonoBehaviour 
{
    IEnumerator Start()
    {
        Transform cameraTransform = Camera.main.transform;
        Vector3 shakeOffset = Vector3.zero;
        float shakeTime = 0.5f;
        float shakeAmount = 0.2f;
        
        LevelBackground.instance.PlayFlashEffect();

		while(shakeTime > 0)
		{
            cameraTransform.position -= shakeOffset;
            shakeOffset = Random.insideUnitSphere * shakeAmount;
            shakeTime -= Time.deltaTime;
            cameraTransform.position += shakeOffset;
			
			yield return 0;
		}
		
		cameraTransform.position -= shakeOffset;
        shakeOffset = Vector3.zero;
    }
}
