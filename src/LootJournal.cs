/*
 * Shows a short-lived list of loot messages in a child Text. Each message starts with baseTime
 * seconds, and SlowUpdate, run every slowUpdateRate seconds, ages them, drops expired ones and
 * redraws; when none remain, Hide clears the list and deactivates the object.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class LootJournal : MonoBehaviour {

    private List<LootMessage> _messages;
    private Text _text;
    public float baseTime = 5f;
    public float slowUpdateRate = 1f;

	void Start () {
	    if (messages.Count > 0)
	        messages.Clear();

	    foreach (var message in messages)
	    {
	        message.time = baseTime;
	    }

       InvokeRepeating("SlowUpdate", slowUpdateRate, slowUpdateRate);
    }

    void SlowUpdate()
    {
        // Inactive journals neither age nor redraw messages, so text added while hidden waits
        // until the object is active.
        if (gameObject.activeInHierarchy)
        {
            var stringBuilder = new StringBuilder();
            for (var i = 0; i < messages.Count; i++)
            {
                messages[i].time -= slowUpdateRate;
                if (messages[i].time > 0)
                {
                    stringBuilder.AppendLine(messages[i].text);
                }
                else
                {
                    messages.RemoveAt(i);
                    // Steps back after RemoveAt so the element that shifted into slot i is not
                    // skipped.
                    i--;
                }
                    
            }

            if (messages.Count > 0)
            {
                text.text = stringBuilder.ToString();
            }
            else
                Hide();
        }
    }

    public List<LootMessage> messages
    {
        get
        {
            if (_messages == null)
            {
                _messages = new List<LootMessage>();
            }
            return _messages;
        }
    }

    public Text text
    {
        get
        {
            if (_text == null)
            {
                _text = GetComponentInChildren<Text>();
            }
            return _text;
        }
    }

    public void Hide()
    {
        messages.Clear();
        gameObject.SetActive(false);
    }

    public void AddText(string str, bool on)
    {
        gameObject.SetActive(on);
        AddText(str);
    }


    public void AddText(string str)
    {
        messages.Add(new LootMessage(str, baseTime));
        // The immediate refresh also ages every message once: with baseTime 5 and rate 1 a new
        // message drops to 4 now and is removed on the fourth scheduled tick.
        SlowUpdate();
    }
}

public class LootMessage
{
    public string text;
    public float time;

    public LootMessage()
    {       
    }

    public LootMessage(string txt, float tm)
    {
        text = txt;
        time = tm;
    }
}
