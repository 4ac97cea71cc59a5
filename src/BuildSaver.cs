/*
 * Keeps a fixed-size ring of placed-structure records and mirrors them to PlayerPrefs under keys
 * made of "bd", the slot index and a field suffix. AddBuild overwrites the next slot and wraps to
 * zero when the array is full, so the oldest record is replaced. ClearBuild marks a removed
 * structure's slot as Fists, and loading skips those slots. Loading runs once from Update and
 * passes each rebuilt object back through AddBuild, so it is saved again.
 */
using UnityEngine;

/// <summary>
/// One saved structure: it is the item type, x/y/z the position, a/b/c the Euler angles in degrees,
/// and G_O the live scene object.
/// </summary>
[System.Serializable]
public class Build
{
	public  ItemType it;
	public float x;
	public float y;
	public float z;
	public float a;
	public float b;
	public float c;
	public LootItem lootM;
	public ItemType[] typeM;
	public int[] countM;
	public int Length;
	public GameObject G_O;
	public Build()
	{
	}
}
public class BuildSaver : MonoBehaviour {

	public Build[] builds;

	private int frames;
	private GameObject g;
	public int currentNum;
	/// <summary>
	/// Advances the index before writing. With 5 slots and currentNum 4, the index becomes 5, wraps
	/// to 0, and slot 0 is overwritten. typeM and countM must be at least as long as the loot list.
	/// </summary>
	public void AddBuild(ItemType it, Transform tr)
	{
		currentNum++;
		if (currentNum >= builds.Length) {currentNum = 0;}
		builds [currentNum].it = it;
		builds [currentNum].x = tr.position.x;
		builds [currentNum].y = tr.position.y;
		builds [currentNum].z = tr.position.z;
		builds [currentNum].a = tr.rotation.eulerAngles.x;
		builds [currentNum].b = tr.rotation.eulerAngles.y;
		builds [currentNum].c = tr.rotation.eulerAngles.z;
		builds [currentNum].G_O = tr.gameObject;
		if(tr.GetComponent<LootItem>())
		{
			builds [currentNum].lootM = tr.GetComponent<LootItem>();
		if(!builds [currentNum].lootM.doDestroyObject){
				for (int m = 0; m < builds [currentNum].lootM.whatToLoot.Length; m++) {
					builds [currentNum].typeM [m] = builds [currentNum].lootM.whatToLoot [m].type;
					builds [currentNum].countM [m] = builds [currentNum].lootM.whatToLoot [m].count;
				}
			}
		}
	}

	/// <summary>
	/// Matches by object reference and marks every matching slot Fists instead of removing it, so
	/// slot positions stay stable.
	/// </summary>
	public void ClearBuild(GameObject target2destroy)
	{
		for (int a = 0; a < builds.Length; a++) {
			if (builds [a].G_O == target2destroy) {
				builds [a].it = ItemType.Fists;
			}
		}
	}

	/// <summary>
	/// Writes every slot, including Fists ones. Loot length and entries are written only when the
	/// slot holds a LootItem.
	/// </summary>
	public void SaveAllBuilds()
	{
		Debug.Log ("START SAVE ALL BUILDINGS");
		for (int a = 0; a < builds.Length;a++) {
			PlayerPrefs.SetString ("bd"+a+"t",builds [a].it.ToString());
			PlayerPrefs.SetFloat ("bd"+a+"x",builds [a].x);
			PlayerPrefs.SetFloat ("bd"+a+"y",builds [a].y);
			PlayerPrefs.SetFloat ("bd"+a+"z",builds [a].z);
			PlayerPrefs.SetFloat ("bd"+a+"a",builds [a].a);
			PlayerPrefs.SetFloat ("bd"+a+"b",builds [a].b);
			PlayerPrefs.SetFloat ("bd"+a+"c",builds [a].c);
			if(builds [a].lootM != null)
			{
				PlayerPrefs.SetInt ("bd"+a+"Lenght",builds [a].lootM.whatToLoot.Length);
				for (int kk = 0; kk < builds [a].lootM.whatToLoot.Length; kk++) {
					PlayerPrefs.SetString ("bd" + a + "type" + kk, builds [a].lootM.whatToLoot [kk].type.ToString ());
					PlayerPrefs.SetInt ("bd" + a + "count" + kk, builds [a].lootM.whatToLoot [kk].count);
				}
			}
		}
		GameController.Instance.save.enabled = true;
		StartCoroutine(GameController.Instance.offsave ());
		PlayerPrefs.SetInt ("currentNum",currentNum);
		Debug.Log ("SAVE ALL BUILDINGS");
	}
	public void LoadAllBuilds()
	{
		currentNum = (!PlayerPrefs.HasKey("currentNum")) ? 0 : PlayerPrefs.GetInt ("currentNum");
		int savedNum = currentNum;
		// A slot is rebuilt only when its type key exists and is not Fists. The prefab is looked
		// up by the stored type name and placed at the saved position and Euler rotation.
		for (int aa = 0; aa < builds.Length;aa++) {
			if(PlayerPrefs.HasKey("bd"+aa+"t"))
			{
				if (PlayerPrefs.GetString ("bd" + aa + "t") != ItemType.Fists.ToString ()) {
					GameObject gg = Instantiate (ItemsSetup.Instance.GetPrefab(PlayerPrefs.GetString ("bd" + aa + "t")), new Vector3 (PlayerPrefs.GetFloat ("bd" + aa + "x"), PlayerPrefs.GetFloat ("bd" + aa + "y"), PlayerPrefs.GetFloat ("bd" + aa + "z")), Quaternion.Euler (PlayerPrefs.GetFloat ("bd" + aa + "a"), PlayerPrefs.GetFloat ("bd" + aa + "b"), PlayerPrefs.GetFloat ("bd" + aa + "c")));
					currentNum = aa - 1;
					AddBuild (ItemsSetup.Instance.GetType(PlayerPrefs.GetString ("bd" + aa + "t")), gg.transform);
						// Missing loot keys fall back to zero entries, the type name None and a
						// count of 0.
						if (gg.GetComponent<LootItem> ()) {
							int l = PlayerPrefs.GetInt ("bd" + aa + "Lenght", 0);
							LootItem loot = gg.GetComponent<LootItem> ();
							loot.whatToLoot = new CraftingIngredient[l];
							loot.own = true;
							for (int i = 0; i < l; i++) {
								loot.whatToLoot [i] = new CraftingIngredient ();
								loot.whatToLoot [i].type = ItemsSetup.Instance.GetType(PlayerPrefs.GetString ("bd" + aa + "type" + i, "None"));
								loot.whatToLoot [i].count = PlayerPrefs.GetInt ("bd" + aa + "count" + i, 0);

							} 
						}
					}
			}
		}
		currentNum = savedNum;
	}

	/// <summary>
	/// frames reaches 10 on the tenth Update. The eleventh Update sets it to 20 and loads, so loading
	/// happens exactly once.
	/// </summary>
	void Update()
	{
		if (frames < 10) {
			frames += 1;
		} else {
			if(frames==10){frames = 20;LoadAllBuilds();}
		}
	}
}
