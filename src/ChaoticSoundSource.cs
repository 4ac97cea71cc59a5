/*
 * When the player enters the trigger, plays audioClip once after a random delay. The timer is then
 * pushed far into the future so the clip stays silent until the next entry, and re-entering
 * reschedules it.
 */
using UnityEngine;

public class ChaoticSoundSource : MonoBehaviour
{
	AudioSource audioSource;

	public AudioClip audioClip;

	private float timer = 9999999f;

	void Start()
	{
		audioSource = GetComponent<AudioSource>();
	}
	void Update()
	{

		if (Time.time > timer)
		{
			SoundEnable();
			timer = 9999999f;
		}
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.CompareTag("Player"))
		{
			// The integer range gives a delay of 10 to 99 whole seconds.
			timer = Time.time + Random.Range(10, 100);
		}
	}

	void SoundEnable()
	{
		audioSource.PlayOneShot(audioClip);
	}
}
