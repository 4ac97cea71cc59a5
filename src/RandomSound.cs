/*
 * On start, picks a random clip from sounds and plays it on snd one second later.
 */
using UnityEngine;
using System.Collections;

public class RandomSound : MonoBehaviour {
    public AudioSource snd;
    public AudioClip[] sounds;

    // Use this for initialization
    void Start () {
        StartCoroutine("Play");
    }
	
	IEnumerator Play () {
        snd.clip = sounds[Random.Range(0, sounds.Length)];
        yield return new WaitForSeconds(1);
        snd.Play();
    }
}
