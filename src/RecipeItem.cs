/*
 * Button for one recipe in a list. A click shows its recipe in RecipeDetails and, when one exists
 * in the scene, in RecipeDetailsBuildings. UpdateText writes the label at the end of the current
 * frame through a coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RecipeItem : MonoBehaviour {

	public CraftingRecipe craftingRecipe;
	[SerializeField]Button _button;
	public Button button {
		get {
			if (_button == null) {
				_button = GetComponent <Button> ();
			}
			return _button;
		}
	}

	Text _text;
	public Text text {
		get {
			if (_text == null) {
				_text = GetComponentInChildren<Text> ();
			}
			return _text;
		}
	}

	public void ItemClick () {
		RecipeDetails.Instance.Set (craftingRecipe);
		if (RecipeDetailsBuildings.Instance != null) {
			RecipeDetailsBuildings.Instance.Set (craftingRecipe);
		}
	}

	public void UpdateText (string str) {
		StartCoroutine (UpdateTextAfterAFrame (str));
	}

	IEnumerator UpdateTextAfterAFrame (string str) {
		yield return new WaitForEndOfFrame ();
		text.text = str;
	}

}
