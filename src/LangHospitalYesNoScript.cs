/*
 * Writes the labels of the hospital offer canvas in GameControllerScript._currentLang.
 */
using UnityEngine;

public class LangHospitalYesNoScript : LangYesNoMenuScript {

	// { English, Russian, Spanish }
	static string[] question = { "Hospital: restore health?", "Больница: восстановить здоровье?", "Hospital: ¿recuperar la salud?" };

	protected override string[] Question () {
		return question;
	}
}
