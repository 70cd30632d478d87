/*
 * Writes the labels of the pizza offer canvas in GameControllerScript._currentLang.
 */
using UnityEngine;

public class LangPizzaYesNoScript : LangYesNoMenuScript {

	// { English, Russian, Spanish }
	static string[] question = { "Pizza: +10 health?", "Пицца: +10 к здоровью?", "Pizza: ¿+10 de salud?" };

	protected override string[] Question () {
		return question;
	}
}
