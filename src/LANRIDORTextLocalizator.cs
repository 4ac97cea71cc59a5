/*
 * Holds a serialized text key for a UI text element; assigning TextKey through the property stores
 * the new key and then calls Refresh straight away.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Класс LANRIDORTextLocalizator реализует
/// функционал автоматической локализации
/// текста.
/// </summary>
public class LANRIDORTextLocalizator : MonoBehaviour 
{
	[SerializeField]
	private string textKey;

	private Text text;

	/// <summary>
	/// Текстовый ключ.
	/// </summary>
	public string TextKey
	{
		set 
		{ 
			textKey = value;
			Refresh();
		}
		get { return textKey; }
	}

	/// <summary>
	/// Обновить текст.
	/// </summary>
	private void Refresh()
	{

	}
}
