/*
 * Two self-hiding UI helpers: one shows a bar for a set time after being enabled, and the other
 * deactivates its object when a countdown runs out.
 */
using UnityEngine;
using UnityEngine.UI;

public class HealthBarResources : MonoBehaviour
{
	public GameObject bar;
	public Image ind;
	public TreeController res;

	public Text text;
    public float t;
   
	public float timer = 4;
	private void Update() {
		if (t > 0) {
			t -= Time.deltaTime;
		} else {
			t = 0;
			if (bar.activeSelf) {
				
				bar.SetActive (false);
				this.gameObject.SetActive (false);
			}
		}
	}
	public void OnEnable()
	{
		bar.SetActive(true);
		t = timer;

	}
}

public class HistoryPhraseRemove : MonoBehaviour {

    private float _time;

    public float time = 5;

    void OnEnable()
    {
        // _time remembers the largest duration, so re-enabling after a countdown restores it: 5
        // runs down to -0.01, then OnEnable sets time back to 5.
        if (time > _time)
        {
            _time = time;
        }
        else
        {
            time = _time;
        }
    }

    // Update is called once per frame
	void Update () {
        time -= Time.deltaTime;
        if (time <= 0)
        {
            Hide();
        }
	}

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
