/*
 * Writes the labels of the options canvas in GameControllerScript._currentLang.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The labels keep whatever they show until SetText runs, so a new language appears only after it
/// is called again.
/// </summary>
public class LangOptionsMenuScript : MonoBehaviour {

	public Text titleText;
	public Text languageText;
	public Text deleteGameText;
	public Text backText;

	// { English, Russian, Spanish }
	static string[] title = { "Options", "Настройки", "Opciones" };
	static string[] language = { "Language", "Язык", "Idioma" };
	static string[] deleteGame = { "Delete game", "Удалить игру", "Borrar partida" };
	static string[] back = { "Back", "Назад", "Atrás" };

	public void SetText () {
		// An index outside 0 to 2 throws at the title, before any label is written, so all four
		// keep their old text.
		int lang = GameControllerScript._currentLang;
		titleText.text = title [lang];
		languageText.text = language [lang];
		deleteGameText.text = deleteGame [lang];
		backText.text = back [lang];
	}
}
