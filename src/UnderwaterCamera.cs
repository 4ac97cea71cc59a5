/*
 * Each frame, compares the camera height with WaterUp and switches the scene state once per
 * crossing of the water surface. Going down turns on underwater fog, a solid background, a short
 * far clip, the oxygen bar, the water loop, the corals and optional bloom and blur, and stops the
 * surface sounds. Going up reverses all of this. isUnder records the current state so each switch
 * fires only on a crossing.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public class UnderwaterCamera : MonoBehaviour
{
	public GameObject[] barOxygenObjects;

	public Color fogColorUnder;
	public Color fogColorOver;
	public bool isUnder;

	public GameObject WaterUp;
	public GameObject WaterDown;

	Camera cam;

	[Header("Audio")]
	AudioSource waterSound;

	public AudioClip splash;
	public AudioSource seagull;
	public AudioSource[] waterBreeze;
	public GameObject underwaterobject;

	public bool NeedEffects;
	// Use this for initialization
	void Start()
	{
		waterSound = GetComponent<AudioSource>();
		if (cam == null)
		{
			cam = GetComponent<Camera>();
		}
		// An object named "corals" must exist at start, because it is hidden straight away.
		underwaterobject = GameObject.Find("corals");
		underwaterobject.SetActive(false);
	}

	// Update is called once per frame
	void Update()
	{
		Vector3 playerPosition = transform.position;

		// Sitting exactly at water level counts as being under water.
		if (playerPosition.y <= WaterUp.transform.position.y && isUnder == false)
		{
			underwaterobject.SetActive(true);

			WaterDown.SetActive(true);
			RenderSettings.fogColor = fogColorUnder;
			RenderSettings.fogStartDistance = 0;
			RenderSettings.fogEndDistance = 20f;
			cam.clearFlags = CameraClearFlags.SolidColor;
			isUnder = true;

			waterSound.Play();
			waterSound.PlayOneShot(splash, 0.6f);
			foreach (GameObject bar in barOxygenObjects)
			{
				bar.SetActive(true);
			}
			foreach (AudioSource ws in waterBreeze)
			{
				ws.Stop();
			}
			seagull.Stop();
			// This changes Camera.main, which may not be the cam found on this object.
			Camera.main.farClipPlane = 25;
			// NeedEffects requires BloomOptimized and BlurOptimized components on this same
			// object.
			if (NeedEffects)
			{
				GetComponent<BloomOptimized>().enabled = true;
				GetComponent<BlurOptimized>().enabled = true;
			}
		}
		if (playerPosition.y > WaterUp.transform.position.y && isUnder == true)
		{
			underwaterobject.SetActive(false);
			Camera.main.farClipPlane = 85f;
			WaterDown.SetActive(false);
			RenderSettings.fogColor = fogColorOver;
			RenderSettings.fogStartDistance = 60f;
			RenderSettings.fogEndDistance = 90f;
			cam.clearFlags = CameraClearFlags.Skybox;
			isUnder = false;

			waterSound.Stop();
			waterSound.PlayOneShot(splash, 0.3f);
			foreach (GameObject bar in barOxygenObjects)
			{
				bar.SetActive(false);
			}

			foreach (AudioSource ws in waterBreeze)
			{
				ws.Play();
			}
			seagull.Play();
			if (NeedEffects)
			{
				GetComponent<BloomOptimized>().enabled = false;
				GetComponent<BlurOptimized>().enabled = false;
			}
		}


	}
}
