/*
 * Writes the labels of the hospital offer canvas in GameControllerScript._currentLang.
 */
using UnityEngine;
using UnityEngine.UI;

public class LangHospitalYesNoScript : MonoBehaviour {

	public Text questionText;
	public Text yesText;
	public Text noText;

	// { English, Russian, Spanish }
	static string[] question = { "Hospital: restore health?", "Больница: восстановить здоровье?", "Hospital: ¿recuperar la salud?" };
	static string[] yes = { "Yes", "Да", "Sí" };
	static string[] no = { "No", "Нет", "No" };

	public void SetText () {
		int lang = GameControllerScript._currentLang;
		questionText.text = question [lang];
		yesText.text = yes [lang];
		noText.text = no [lang];
	}
}
