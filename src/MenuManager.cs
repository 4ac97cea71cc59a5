/*
 * Runs the main and level-select menus from progress kept in PlayerPrefs. Start may open the level
 * list straight away, then loads the saved progress into playerInfo, then sets each level button's
 * sprite from it. LoadLevel and LoadSurvival write playerInfo back before switching to the "game"
 * scene, so the chosen level survives the scene change.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class MenuManager : MonoBehaviour {

        /// <summary>
        /// Each field except LevelMax is stored under a PlayerPrefs key of the same name; LevelMax
        /// is never loaded or saved here, so its value comes only from the serialized component.
        /// </summary>
        [Serializable]
        public struct PlayerData
        {           
             public Int32 LevelCurrent;            
             public Int32 LevelEnded;   
             public Int32 LevelMax;  
             public Int32 Score;
             public int GAMEMODE;
        }

        public RectTransform MainMenu;               
        public RectTransform LevelMenu;
        public Sprite blocked;
        public Sprite[] star;        
        public GameObject[] lvlButton;
        public GameObject textLoading;
        public PlayerData playerInfo;

         void Start()
         {            
            HidePanel(LevelMenu);
             // A stored param_level of 1 opens the level list instead of the main menu; writing 0
             // back makes it a one-time request, so the next visit starts at the main menu again.
             if (PlayerPrefs.HasKey("param_level") && PlayerPrefs.GetInt("param_level") == 1)
             {
                 ShowPanel(LevelMenu);
                 HidePanel(MainMenu);
                 PlayerPrefs.SetInt("param_level", 0);
             }
            // Loading must come before UpdateStars, because the sprite choice reads LevelEnded and
            // LevelMax.
            LoadPlayerData();
             UpdateStars(lvlButton.Length);
         }

        void LoadPlayerData()
        {
	        // A missing key keeps the serialized value, except LevelEnded, which falls back to 0
	        // so that on a first launch only the first level is open.
	        if (PlayerPrefs.HasKey("LevelCurrent")){ playerInfo.LevelCurrent = PlayerPrefs.GetInt("LevelCurrent");}
	        if (PlayerPrefs.HasKey("LevelEnded")){playerInfo.LevelEnded = PlayerPrefs.GetInt("LevelEnded");}else{playerInfo.LevelEnded = 0;}
	        if (PlayerPrefs.HasKey("Score")){playerInfo.Score = PlayerPrefs.GetInt("Score");}
            if (PlayerPrefs.HasKey("GAMEMODE")) { playerInfo.GAMEMODE = PlayerPrefs.GetInt("GAMEMODE"); }
        }
        public void SetGameMode(int a)
        {
            playerInfo.GAMEMODE = a;
        }
        /// <summary>
        /// Writes every field except LevelMax.
        /// </summary>
        void SavePlayerData()
        {
          PlayerPrefs.SetInt("LevelCurrent",playerInfo.LevelCurrent);
          PlayerPrefs.SetInt("LevelEnded",playerInfo.LevelEnded);
          PlayerPrefs.SetInt("Score",playerInfo.Score);
            PlayerPrefs.SetInt("GAMEMODE", playerInfo.GAMEMODE);
        }





        public void ShowPanel(RectTransform panelRect)
        {
            panelRect.anchoredPosition = new Vector2(0, 0);
        }


        public void HidePanel(RectTransform panelRect)
        {
        }

        public void LoadLevel(int levelID)                														
        {
            // Level IDs are one-based: with LevelEnded 2 and LevelMax 5, IDs 1 to 3 load and 4 is
            // ignored. LevelMax caps the ID even when more levels have been finished.
            if(levelID <= playerInfo.LevelEnded + 1 && levelID <= playerInfo.LevelMax)
            {                               
                playerInfo.LevelCurrent = levelID;          
                SavePlayerData();
                textLoading.GetComponent<Text>().enabled = true;				
                Debug.Log("Level " + levelID + " loaded");
                Application.LoadLevel("game");
            }
        }


        public void LoadSurvival()                                                                               
        {
            Debug.Log("SURVIVAL MODE ACTIVATED");
            // Survival is marked by LevelCurrent 10, not by GAMEMODE.
            playerInfo.LevelCurrent = 10;
            SavePlayerData();
            textLoading.GetComponent<Text>().enabled = true;
            Application.LoadLevel("game");
        }

    

        /// <summary>
        /// Button index i stands for level i+1, and n is the button count. The star array needs at
        /// least five sprites, because index 4 is used for locked levels.
        /// </summary>
        void UpdateStars(int n)
        {
                for(int i = 0; i < n ; i++)
                {
                    // With LevelEnded 2, indices 3 and up are locked (levels 4 and higher), as is
                    // every index at or beyond LevelMax. Index 2 is the next playable level and
                    // gets star[0]. Indices 0 and 1 read their "lvl1" and "lvl2" star counts.
                    if (i > playerInfo.LevelEnded || playerInfo.LevelMax <= i) // check this level for blocked sprite
                     {
                        lvlButton[i].transform.Find("Image").GetComponent<UnityEngine.UI.Image>().sprite = star[4];                    
                        lvlButton[i].transform.Find("Number").gameObject.SetActive(false);
                        lvlButton[i].GetComponent<UnityEngine.UI.Image>().sprite = blocked;
                    }
                    else if (i == playerInfo.LevelEnded)
                    {
                        lvlButton[i].transform.Find("Image").GetComponent<UnityEngine.UI.Image>().sprite = star[0];
                    }
                    else
                    {
						int c = 0;
						string key = "lvl" + (i+1);
						if (PlayerPrefs.HasKey(key) ){ c = PlayerPrefs.GetInt(key); }
						// Only star counts 0 to 3 change the sprite; any other stored value leaves
						// the button's sprite as it was.
						if (c >= 0 && c < 4)								
							{lvlButton[i].transform.Find("Image").GetComponent<UnityEngine.UI.Image>().sprite = star[c];}
                    }                    
                } 
        }

    public void OpenGameURL(string sURL)                                            
    {
        Application.OpenURL(sURL);
    }











}
