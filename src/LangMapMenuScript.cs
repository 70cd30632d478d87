/*
 * Writes the labels of the map canvas in GameControllerScript._currentLang.
 */
using UnityEngine;
using UnityEngine.UI;

public class LangMapMenuScript : MonoBehaviour {

	public Text titleText;
	public Text backText;

	// { English, Russian, Spanish }
	static string[] title = { "Map", "Карта", "Mapa" };
	static string[] back = { "Back", "Назад", "Atrás" };

	public void SetText () {
		int lang = GameControllerScript._currentLang;
		titleText.text = title [lang];
		backText.text = back [lang];
	}
}
