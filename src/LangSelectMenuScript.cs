/*
 * Writes the labels of the language selection canvas in GameControllerScript._currentLang; the
 * language buttons keep their own names. SetCurrentLang calls it again after a choice.
 */
using UnityEngine;
using UnityEngine.UI;

public class LangSelectMenuScript : MonoBehaviour {

	public Text titleText;
	public Text backText;

	// { English, Russian, Spanish }
	static string[] title = { "Select language", "Выберите язык", "Elige el idioma" };
	static string[] back = { "Back", "Назад", "Atrás" };

	public void SetText () {
		int lang = GameControllerScript._currentLang;
		titleText.text = title [lang];
		backText.text = back [lang];
	}
}
