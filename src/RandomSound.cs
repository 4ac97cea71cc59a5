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
        int l = sounds.Length;
        int r = Random.Range(0, l);    
        snd.clip = sounds[r];
        yield return new WaitForSeconds(1);
        snd.Play();
    }
}
