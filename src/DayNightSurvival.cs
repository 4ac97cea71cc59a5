/*
 * Runs a day cycle by spinning this object around z from its saved start angles and fading the
 * sun, ambient light and skybox exposure with that angle. It adds one to the day counter each time
 * the angle wraps past 360.
 */
using UnityEngine;
using UnityEngine.UI;
public class DayNightSurvival : MonoBehaviour {

	float stime;
    public Light sun;
    public Color colorDay=Color.white;
    public Color colorNight=Color.black;
    Color sunColor;
    public Color colorAmbDay=Color.white;
    public Color colorAmbNight=Color.black;
    public int day = 1;
    float rx, ry;
    public float speed = 10;
    public float time = 1;
    Color ambColor;
    public Material skybox;
    public Text txt;
    public bool canDay;

    private void Awake() {

        //save start angles
        rx=transform.rotation.eulerAngles.x;
        ry=transform.rotation.eulerAngles.y;

    }

	private void Update() {

        //change day time
        stime+=Time.deltaTime*speed;
        // stime is exactly 0 only on the frame it wraps, so canDay is true for that one frame.
        if (stime > 360) stime=0;
        if (stime == 0) { 
            canDay=true;
        }
        else { canDay = false; }
        if (canDay) { day++;txt.text=string.Empty+day; }
        transform.rotation=Quaternion.Euler(rx,ry,stime);
        //rotate sun
        time = Mathf.Abs((stime-180)/180);
        //sun intensity
        sun.intensity=time;        
        sunColor=colorDay*time+colorNight*(1-time);
        sun.color=sunColor;        
        ambColor=colorAmbDay*time+colorAmbNight*(1-time);
        RenderSettings.ambientLight=ambColor;
        skybox.SetFloat("_Exposure", 0.1f+0.5f*time);
    }
}
