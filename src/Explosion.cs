using UnityEngine;
using System.Collections;

public class Explosion : MonoBehaviour 
{
    IEnumerator Start()
    {
        Transform thisTransform = Camera.main.transform;
        Vector3 shakeOffset = Vector3.zero;
        float shakeTime = 0.5f;
        float shakeAmount = 0.2f;
        
        LevelBackground.instance.PlayFlashEffect();

		while(shakeTime > 0)
		{
            thisTransform.position -= shakeOffset;
            shakeOffset = Random.insideUnitSphere * shakeAmount;
            shakeTime -= Time.deltaTime;
            thisTransform.position += shakeOffset;
			
			yield return 0;
		}
		
		thisTransform.position -= shakeOffset;
        shakeOffset = Vector3.zero;
    }
}
