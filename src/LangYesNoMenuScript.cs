/*
 * Writes the labels of the delete game question canvas in GameControllerScript._currentLang.
 */
using UnityEngine;
using UnityEngine.UI;

public class LangYesNoMenuScript : MonoBehaviour {

	public Text questionText;
	public Text yesText;
	public Text noText;

	// { English, Russian, Spanish }
	static string[] question = { "Delete the saved game?", "Удалить сохранённую игру?", "¿Borrar la partida guardada?" };
	static string[] yes = { "Yes", "Да", "Sí" };
	static string[] no = { "No", "Нет", "No" };

	public void SetText () {
		int lang = GameControllerScript._currentLang;
		questionText.text = Question () [lang];
		yesText.text = yes [lang];
		noText.text = no [lang];
	}

	// The offer canvases ask their own question
	protected virtual string[] Question () {
		return question;
	}
}
