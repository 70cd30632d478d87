/*
 * Writes the labels of the pizza offer canvas in GameControllerScript._currentLang.
 */
using UnityEngine;
using UnityEngine.UI;

public class LangPizzaYesNoScript : MonoBehaviour {

	public Text questionText;
	public Text yesText;
	public Text noText;

	// { English, Russian, Spanish }
	static string[] question = { "Pizza: +10 health?", "Пицца: +10 к здоровью?", "Pizza: ¿+10 de salud?" };
	static string[] yes = { "Yes", "Да", "Sí" };
	static string[] no = { "No", "Нет", "No" };

	public void SetText () {
		int lang = GameControllerScript._currentLang;
		questionText.text = question [lang];
		yesText.text = yes [lang];
		noText.text = no [lang];
	}
}
