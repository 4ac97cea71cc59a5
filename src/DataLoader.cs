/*
 * Reads tab-separated recipe lines from the Resources asset Data/CraftData and fills recipes in
 * stages spread across frames. After about ten frames of waiting, k counts Update calls: the array
 * is allocated at 10, ingredient arrays are sized at 50, results are parsed at 100 and ingredient
 * pairs at 200.
 */
using UnityEngine;

public class DataLoader : MonoBehaviour {

	public CraftingRecipe[] recipes;

	private string[] strLines;
	private string[] strLine;
	private int k;
	private int waitFrames;
	private bool waited;
	void Awake () {
	}

	/// <summary>
	/// Each line is a result name followed by type/count pairs. A five-field line R, T1, 3, T2, 1
	/// gives result R and (5-1)/2 = 2 ingredients, T1 x3 and T2 x1. Enum.Parse and int.Parse throw
	/// on names or numbers they cannot read.
	/// </summary>
	void Update()
	{
		if (!waited) {
			waitFrames++;
			if (waitFrames > 10) {
				waited = true;
			}
		}
		if (waited) {
			k++;
			if (k == 10) {
				strLines = (Resources.Load ("Data/CraftData") as TextAsset).text.Split ('\n');
				recipes = new CraftingRecipe[strLines.Length];
				for (int i = 0; i < recipes.Length; i++) {
					strLine = strLines [i].Split ('\t');
					recipes [i] = new CraftingRecipe ();
				}
			}
			if (k == 50) {
				for (int i = 0; i < strLines.Length; i++) {
					strLine = strLines [i].Split ('\t');
					recipes [i].ingredients = new CraftingIngredient[(strLine.Length - 1) / 2];
					for (int l = 0; l < recipes [i].ingredients.Length; l++) recipes [i].ingredients [l] = new CraftingIngredient ();
				}
			}
			if (k == 100) {
				for (int j = 0; j < strLines.Length; j++) {
					strLine = strLines [j].Split ('\t');
					recipes [j].result = (ItemType)System.Enum.Parse (typeof(ItemType), strLine [0]);
				}
			}
			if (k == 200) {
				for (int j = 0; j < strLines.Length; j++) {
					strLine = strLines [j].Split ('\t');	
					for (int l = 0; l < (strLine.Length - 1) / 2; l++) {
						recipes [j].ingredients [l].type = (ItemType)System.Enum.Parse (typeof(ItemType), strLine [l * 2 + 1]);
						recipes [j].ingredients [l].count = int.Parse (strLine [l * 2 + 2]);
					}
				}
			}
		
		}
	}
}
