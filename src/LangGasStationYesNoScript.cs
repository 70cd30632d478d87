/*
 * Writes the labels of the gas station offer canvas in GameControllerScript._currentLang.
 */
using UnityEngine;
using UnityEngine.UI;

public class LangGasStationYesNoScript : MonoBehaviour {

	public Text questionText;
	public Text yesText;
	public Text noText;

	// { English, Russian, Spanish }
	static string[] question = { "Gas station: fill the tank?", "Заправка: залить полный бак?", "Gasolinera: ¿llenar el depósito?" };
	static string[] yes = { "Yes", "Да", "Sí" };
	static string[] no = { "No", "Нет", "No" };

	public void SetText () {
		int lang = GameControllerScript._currentLang;
		questionText.text = question [lang];
		yesText.text = yes [lang];
		noText.text = no [lang];
	}
}
