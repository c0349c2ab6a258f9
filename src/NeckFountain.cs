/*
 * Switches the attached ParticleEmitter on for 1.5 seconds each time PlayParticleEffect is called;
 * Awake caches the emitter.
 */
using System.Collections;
using UnityEngine;

public class NeckFountain : MonoBehaviour
{
	private ParticleEmitter pe;

	private void Awake()
	{
		pe = GetComponent<ParticleEmitter>();
	}

	public void PlayParticleEffect()
	{
		StartCoroutine(DoPlay());
	}

	private IEnumerator DoPlay()
	{
		pe.emit = true;
		yield return new WaitForSeconds(1.5f);
		pe.emit = false;
	}
}
