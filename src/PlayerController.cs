/*
 * Handles the human player's money, hit response, ammo text and end-of-round screens. Start reads
 * the saved money, which defaults to 300. GetHit plays a sound and passes negative damage to
 * playerData. Death and Win both freeze the game by setting timeScale to 0, after showing a screen
 * and hiding the joystick through GameController.Instance.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class PlayerController : MonoBehaviour
{
    public AudioSource getHitSound;
    public bool isActive;
    public int money;
    public Text[] wtxt;

    private WeaponController wc;
    public PlayerData playerData;

    // Use this for initialization
    void Start()
    {
        isActive = true;
        wc = GetComponent<WeaponController>(); ;
        // A saved "money" value replaces the default of 300 whenever one exists.
        money = 300; if (PlayerPrefs.HasKey("money")) 				
            money = PlayerPrefs.GetInt("money");
        UpdateScore(); 
    }






    public void GetHit(int damage)
    {
        getHitSound.Play();
        playerData.ChangeHealth(-damage);
    }



    public void UpdMissionGUI()
    {
    }

    public void UpdateScore()
    {
    }

    public void UpdateWeaponBullet()
    {
    }

    /// <summary>
    /// Started by name from the shop after saving; it waits 0.25 seconds before refreshing. It
    /// needs at least seven entries in both wtxt and weapons.
    /// </summary>
    IEnumerator UpdateWGUIALL()
    {
        yield return new WaitForSeconds(0.25f);
        for (int i = 0; i < 7;i++ )
        wtxt[i].text = wc.weapons[i].bulletsInMag.ToString() + "/" + (wc.weapons[i].bulletsMag * wc.weapons[i].bulletsMagSize);
    }

    public void UpdateWGUI()
    {
        // Refreshes only the current weapon's text, in the same format as UpdateWGUIALL.
        wtxt[wc.currentWeaponId].text = wc.weapons[wc.currentWeaponId].bulletsInMag.ToString() + "/" + (wc.weapons[wc.currentWeaponId].bulletsMag * wc.weapons[wc.currentWeaponId].bulletsMagSize);

    }

    // Update is called once per frame
    void Update()
    {
        if (Time.frameCount % 20 == 0)
            UpdateMissionGUI();

    }

    public void UpdateMissionGUI()
    {
    }

    public void Death()
    {
        isActive = false;
        // The cast truncates, so scores 450 gives 450/200 = 2.25, then 2, and 350 + 400 = 750.
        GameController.Instance.scoresToNewLife = 350 + 200 * (int)(GameController.Instance.scores / 200.0f);
        GameController.Instance.textToNewLife.text = GameController.Instance.scoresToNewLife.ToString();
        Debug.LogWarning("YOU DIE!");
        GameObject.Find("sndDie").GetComponent<AudioSource>().Play();
        // A death always ends the round through the lose screen.
        Lose();
    }

    public void HideGameGUI()
    {
        GameObject.Find("Game").SetActive(false);
    }

    public void Win()
    {
        isActive = false;
        Debug.LogWarning("YOU WIN!");
        GameController.Instance.ScreenWin.SetActive(true);
        GameController.Instance.HideJOY();

        // A timeScale of 0 halts time-scaled updates and physics; nothing in this class sets it
        // back.
        Time.timeScale = 0;
    }

    public void Lose()
    {
        isActive = false;
        Debug.LogWarning("YOU LOSE!");
        GameController.Instance.ScreenLose.SetActive(true);
        GameController.Instance.HideJOY();

        Time.timeScale = 0;
    }

    public void StopAll()
    {
    }

    public void StartAll()
    {
    }
}
