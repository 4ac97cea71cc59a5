/*
 * Shop panel for the seven weapons on the FPSController object. Open copies the player's money and
 * each weapon's spare magazine count into mags, then redraws every button. Buy spends the local
 * money copy, writes it back to PlayerController, and pushes the new magazine count to the weapon.
 * SaveShopPrefs stores mags under w1 to w7, reloads empty weapons and refreshes the ammo text.
 * GetShopPrefs only reads those keys back into mags.
 */
using UnityEngine;

public class Shop : MonoBehaviour {
    public string[] weaponName;
    public UnityEngine.UI.Image[] btnImg;
    public UnityEngine.UI.Text[] btnTxt;
    public UnityEngine.UI.Text[] btnTxt2;
    /// <summary>
    /// mags, price, weaponName, btnTxt and btnTxt2 are indexed by weapon id from 0 to 6 and need at
    /// least seven entries.
    /// </summary>
    public int[] mags;
    public int[] price;
    /// <summary>
    /// A local copy of PlayerController.money; Buy writes it back after each purchase.
    /// </summary>
    public int money;
    
    public void Open () {
        WeaponController WCC = GameObject.Find("FPSController").GetComponent<WeaponController>();

        money = GameObject.Find("FPSController").GetComponent<PlayerController>().money;

        mags[0] = WCC.weapons[0].bulletsMag;
        mags[1] = WCC.weapons[1].bulletsMag;
        mags[2] = WCC.weapons[2].bulletsMag;
        mags[3] = WCC.weapons[3].bulletsMag;
        mags[4] = WCC.weapons[4].bulletsMag;
        mags[5] = WCC.weapons[5].bulletsMag;
        mags[6] = WCC.weapons[6].bulletsMag;


        UpdateBtn(0);
        UpdateBtn(1);
        UpdateBtn(2);
        UpdateBtn(3);
        UpdateBtn(4);
        UpdateBtn(5);
        UpdateBtn(6);
    }

    public void GetShopPrefs()
    {
        // A missing key reads as 0. The values are not passed on to the weapons here.
        mags[0] = PlayerPrefs.GetInt("w1");
        mags[1] = PlayerPrefs.GetInt("w2");
        mags[2] = PlayerPrefs.GetInt("w3");
        mags[3] = PlayerPrefs.GetInt("w4");
        mags[4] = PlayerPrefs.GetInt("w5");
        mags[5] = PlayerPrefs.GetInt("w6");
        mags[6] = PlayerPrefs.GetInt("w7");
    }

    public void SaveShopPrefs()
    {
        // The keys are one-based: w1 holds mags[0].
        PlayerPrefs.SetInt("w1", mags[0]);
        PlayerPrefs.SetInt("w2", mags[1]);
        PlayerPrefs.SetInt("w3", mags[2]);
        PlayerPrefs.SetInt("w4", mags[3]);
        PlayerPrefs.SetInt("w5", mags[4]);
        PlayerPrefs.SetInt("w6", mags[5]);
        PlayerPrefs.SetInt("w7", mags[6]);
        WeaponController WCC = GameObject.Find("FPSController").GetComponent<WeaponController>();
        for (int i = 0; i < 7; i++)
        {
            // Only weapons with an empty current magazine are reloaded.
            if (WCC.weapons[i].bulletsInMag == 0)
                if (WCC.weapons[i])
                    WCC.weapons[i].WeaponRechargeNow();
        }
       // The coroutine is started by name, so it waits 0.25 seconds before the ammo text updates.
       GameObject.Find("FPSController").GetComponent<PlayerController>().StartCoroutine("UpdateWGUIALL");
       GameObject.Find("FPSController").GetComponent<PlayerController>().UpdateScore();
    }

    public void Buy(int id)
    {
        if (money >= price[id])
        {
            WeaponController WCC = GameObject.Find("FPSController").GetComponent<WeaponController>();
            // A purchase also refills the current magazine, so 12 of 30 becomes 30.
            if (WCC.weapons[id].bulletsInMag < WCC.weapons[id].bulletsMagSize)
            {
                WCC.weapons[id].bulletsInMag = WCC.weapons[id].bulletsMagSize;
            }

            mags[id]++;
            money -= price[id];
            GameObject.Find("FPSController").GetComponent<PlayerController>().money = money;
            UpdateBtn(id);
            // The shop's count, not the weapon's own, becomes bulletsMag: buying with mags[id] at
            // 2 sets the weapon to 3.
            WCC.weapons[id].bulletsMag = mags[id];
            WCC.weapons[id].canFire = true;
        }
        

    }

    private void UpdateBtn(int id)
    {
        btnTxt[id].text = weaponName[id];
        btnTxt2[id].text = mags[id].ToString();
        
        // The name turns white when the item is affordable and dull red when it is not.
        if (money >= price[id])
        {
            btnTxt[id].color = new Vector4(255 / 255f, 255 / 255f, 255 / 255f, 1);
        }
        else
        {
            btnTxt[id].color = new Vector4(0.75f, 0.25f, 0.25f, 1);
        }
    }

}
