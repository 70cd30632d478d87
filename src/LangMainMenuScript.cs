/*
 * Writes the labels of the main menu canvas in GameControllerScript._currentLang.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Nothing here updates on its own: the labels change only when SetText is called, so it has to run
/// again after GameControllerScript._currentLang changes.
/// </summary>
public class LangMainMenuScript : MonoBehaviour {

	public Text playText;
	public Text optionsText;
	public Text shopText;
	public Text mapText;
	public Text exitText;

	// { English, Russian, Spanish }
	static string[] play = { "Play", "Играть", "Jugar" };
	static string[] options = { "Options", "Настройки", "Opciones" };
	static string[] shop = { "Shop", "Магазин", "Tienda" };
	static string[] map = { "Map", "Карта", "Mapa" };
	static string[] exit = { "Exit", "Выход", "Salir" };

	public void SetText () {
		// Every array holds three entries, so an index outside 0 to 2 throws
		// IndexOutOfRangeException at the first label and leaves all five labels as they were.
		int lang = GameControllerScript._currentLang;
		playText.text = play [lang];
		optionsText.text = options [lang];
		shopText.text = shop [lang];
		mapText.text = map [lang];
		exitText.text = exit [lang];
	}
}
