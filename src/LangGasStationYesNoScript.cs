/*
 * Writes the labels of the gas station offer canvas in GameControllerScript._currentLang.
 */
using UnityEngine;

public class LangGasStationYesNoScript : LangYesNoMenuScript {

	// { English, Russian, Spanish }
	static string[] question = { "Gas station: fill the tank?", "Заправка: залить полный бак?", "Gasolinera: ¿llenar el depósito?" };

	protected override string[] Question () {
		return question;
	}
}
