/*
 * Dialogue and message texts on the GameController object. The talkN arrays hold the lines of
 * each dialogue per language; the static arrays are indexed by GameControllerScript._currentLang
 * (0 English, 1 Russian, 2 Spanish). The texts are placeholders that name each line.
 */
using UnityEngine;

/// <summary>
/// Two layouts live side by side. A dialogue picks one of three instance arrays by language, then
/// indexes it by line. A message is one static array indexed by language. Because the talkN arrays
/// are public instance fields on a component, Unity serializes them, so values saved on the
/// GameController object in the scene win over the initializers written here. The static arrays are
/// not serialized and always hold the text below.
/// </summary>
public class TalkigsScript : MonoBehaviour {

	// dialogue 1, 6 lines
	public string[] talk1Rus = { "Разговор 1 реплика 1", "Разговор 1 реплика 2", "Разговор 1 реплика 3", "Разговор 1 реплика 4", "Разговор 1 реплика 5", "Разговор 1 реплика 6" };
	/// <summary>
	/// The three arrays of one dialogue must keep the same length and order, so that a line number
	/// points at the same line in every language; an array shorter than the others throws
	/// IndexOutOfRangeException only when that language is picked.
	/// </summary>
	public string[] talk1Esp = { "Charla 1 línea 1", "Charla 1 línea 2", "Charla 1 línea 3", "Charla 1 línea 4", "Charla 1 línea 5", "Charla 1 línea 6" };
	/// <summary>
	/// The fields are declared Russian, Spanish, English, unlike the English, Russian, Spanish
	/// order of the static arrays; field order does not matter, only which array is picked.
	/// </summary>
	public string[] talk1Eng = { "Talk 1 line 1", "Talk 1 line 2", "Talk 1 line 3", "Talk 1 line 4", "Talk 1 line 5", "Talk 1 line 6" };

	// dialogue 2, 6 lines
	public string[] talk2Rus = { "Разговор 2 реплика 1", "Разговор 2 реплика 2", "Разговор 2 реплика 3", "Разговор 2 реплика 4", "Разговор 2 реплика 5", "Разговор 2 реплика 6" };
	/// <summary>
	/// Six lines, like dialogue 1; lines are numbered from 0 in the array, so the last one is index
	/// 5.
	/// </summary>
	public string[] talk2Esp = { "Charla 2 línea 1", "Charla 2 línea 2", "Charla 2 línea 3", "Charla 2 línea 4", "Charla 2 línea 5", "Charla 2 línea 6" };
	public string[] talk2Eng = { "Talk 2 line 1", "Talk 2 line 2", "Talk 2 line 3", "Talk 2 line 4", "Talk 2 line 5", "Talk 2 line 6" };

	// dialogue 3, 4 lines
	public string[] talk3Rus = { "Разговор 3 реплика 1", "Разговор 3 реплика 2", "Разговор 3 реплика 3", "Разговор 3 реплика 4" };
	public string[] talk3Esp = { "Charla 3 línea 1", "Charla 3 línea 2", "Charla 3 línea 3", "Charla 3 línea 4" };
	public string[] talk3Eng = { "Talk 3 line 1", "Talk 3 line 2", "Talk 3 line 3", "Talk 3 line 4" };

	// dialogue 4, 4 lines
	public string[] talk4Rus = { "Разговор 4 реплика 1", "Разговор 4 реплика 2", "Разговор 4 реплика 3", "Разговор 4 реплика 4" };
	public string[] talk4Esp = { "Charla 4 línea 1", "Charla 4 línea 2", "Charla 4 línea 3", "Charla 4 línea 4" };
	public string[] talk4Eng = { "Talk 4 line 1", "Talk 4 line 2", "Talk 4 line 3", "Talk 4 line 4" };

	// dialogue 5, 4 lines
	public string[] talk5Rus = { "Разговор 5 реплика 1", "Разговор 5 реплика 2", "Разговор 5 реплика 3", "Разговор 5 реплика 4" };
	public string[] talk5Esp = { "Charla 5 línea 1", "Charla 5 línea 2", "Charla 5 línea 3", "Charla 5 línea 4" };
	public string[] talk5Eng = { "Talk 5 line 1", "Talk 5 line 2", "Talk 5 line 3", "Talk 5 line 4" };

	// dialogue 6, 6 lines (line 6 replaces line 1 when the mission car was wrecked)
	public string[] talk6Rus = { "Разговор 6 реплика 1", "Разговор 6 реплика 2", "Разговор 6 реплика 3", "Разговор 6 реплика 4", "Разговор 6 реплика 5", "Разговор 6 реплика 6" };
	public string[] talk6Esp = { "Charla 6 línea 1", "Charla 6 línea 2", "Charla 6 línea 3", "Charla 6 línea 4", "Charla 6 línea 5", "Charla 6 línea 6" };
	public string[] talk6Eng = { "Talk 6 line 1", "Talk 6 line 2", "Talk 6 line 3", "Talk 6 line 4", "Talk 6 line 5", "Talk 6 line 6" };

	// dialogue 7, 5 lines
	public string[] talk7Rus = { "Разговор 7 реплика 1", "Разговор 7 реплика 2", "Разговор 7 реплика 3", "Разговор 7 реплика 4", "Разговор 7 реплика 5" };
	/// <summary>
	/// Five lines, indexes 0 to 4, in each of the three languages.
	/// </summary>
	public string[] talk7Esp = { "Charla 7 línea 1", "Charla 7 línea 2", "Charla 7 línea 3", "Charla 7 línea 4", "Charla 7 línea 5" };
	public string[] talk7Eng = { "Talk 7 line 1", "Talk 7 line 2", "Talk 7 line 3", "Talk 7 line 4", "Talk 7 line 5" };

	// dialogue 8, 5 lines
	public string[] talk8Rus = { "Разговор 8 реплика 1", "Разговор 8 реплика 2", "Разговор 8 реплика 3", "Разговор 8 реплика 4", "Разговор 8 реплика 5" };
	public string[] talk8Esp = { "Charla 8 línea 1", "Charla 8 línea 2", "Charla 8 línea 3", "Charla 8 línea 4", "Charla 8 línea 5" };
	public string[] talk8Eng = { "Talk 8 line 1", "Talk 8 line 2", "Talk 8 line 3", "Talk 8 line 4", "Talk 8 line 5" };

	// dialogue 9, 3 lines
	public string[] talk9Rus = { "Разговор 9 реплика 1", "Разговор 9 реплика 2", "Разговор 9 реплика 3" };
	public string[] talk9Esp = { "Charla 9 línea 1", "Charla 9 línea 2", "Charla 9 línea 3" };
	/// <summary>
	/// Three lines; with index 0 first, the final line is index 2.
	/// </summary>
	public string[] talk9Eng = { "Talk 9 line 1", "Talk 9 line 2", "Talk 9 line 3" };

	// dialogue 10, 2 lines
	public string[] talk10Rus = { "Разговор 10 реплика 1", "Разговор 10 реплика 2" };
	public string[] talk10Esp = { "Charla 10 línea 1", "Charla 10 línea 2" };
	/// <summary>
	/// The shortest dialogue: two lines, indexes 0 and 1.
	/// </summary>
	public string[] talk10Eng = { "Talk 10 line 1", "Talk 10 line 2" };

	// dialogue 11, 5 lines
	public string[] talk11Rus = { "Разговор 11 реплика 1", "Разговор 11 реплика 2", "Разговор 11 реплика 3", "Разговор 11 реплика 4", "Разговор 11 реплика 5" };
	public string[] talk11Esp = { "Charla 11 línea 1", "Charla 11 línea 2", "Charla 11 línea 3", "Charla 11 línea 4", "Charla 11 línea 5" };
	public string[] talk11Eng = { "Talk 11 line 1", "Talk 11 line 2", "Talk 11 line 3", "Talk 11 line 4", "Talk 11 line 5" };

	// dialogue 12, 4 lines
	public string[] talk12Rus = { "Разговор 12 реплика 1", "Разговор 12 реплика 2", "Разговор 12 реплика 3", "Разговор 12 реплика 4" };
	public string[] talk12Esp = { "Charla 12 línea 1", "Charla 12 línea 2", "Charla 12 línea 3", "Charla 12 línea 4" };
	public string[] talk12Eng = { "Talk 12 line 1", "Talk 12 line 2", "Talk 12 line 3", "Talk 12 line 4" };

	// dialogue 13, 6 lines (line 6 replaces line 1 when the mission car was wrecked)
	public string[] talk13Rus = { "Разговор 13 реплика 1", "Разговор 13 реплика 2", "Разговор 13 реплика 3", "Разговор 13 реплика 4", "Разговор 13 реплика 5", "Разговор 13 реплика 6" };
	/// <summary>
	/// As in dialogue 6, the replacement line is index 5 and must exist in the Rus, Esp and Eng
	/// arrays alike.
	/// </summary>
	public string[] talk13Esp = { "Charla 13 línea 1", "Charla 13 línea 2", "Charla 13 línea 3", "Charla 13 línea 4", "Charla 13 línea 5", "Charla 13 línea 6" };
	public string[] talk13Eng = { "Talk 13 line 1", "Talk 13 line 2", "Talk 13 line 3", "Talk 13 line 4", "Talk 13 line 5", "Talk 13 line 6" };

	// dialogue 14, 4 lines
	public string[] talk14Rus = { "Разговор 14 реплика 1", "Разговор 14 реплика 2", "Разговор 14 реплика 3", "Разговор 14 реплика 4" };
	public string[] talk14Esp = { "Charla 14 línea 1", "Charla 14 línea 2", "Charla 14 línea 3", "Charla 14 línea 4" };
	public string[] talk14Eng = { "Talk 14 line 1", "Talk 14 line 2", "Talk 14 line 3", "Talk 14 line 4" };

	// dialogue 15, 6 lines
	public string[] talk15Rus = { "Разговор 15 реплика 1", "Разговор 15 реплика 2", "Разговор 15 реплика 3", "Разговор 15 реплика 4", "Разговор 15 реплика 5", "Разговор 15 реплика 6" };
	public string[] talk15Esp = { "Charla 15 línea 1", "Charla 15 línea 2", "Charla 15 línea 3", "Charla 15 línea 4", "Charla 15 línea 5", "Charla 15 línea 6" };
	/// <summary>
	/// Fifteen dialogues in all, each with three language arrays, so adding a dialogue means adding
	/// all three fields.
	/// </summary>
	public string[] talk15Eng = { "Talk 15 line 1", "Talk 15 line 2", "Talk 15 line 3", "Talk 15 line 4", "Talk 15 line 5", "Talk 15 line 6" };

	// messages: { English, Russian, Spanish }
	public static string[] TakeMoneyString = { "Take money", "Взять деньги", "Coger el dinero" };
	/// <summary>
	/// Unlike the talkN arrays, these are shared by every instance and can be read without a
	/// component, as TalkigsScript.TakeMoneyString[GameControllerScript._currentLang]; changing an
	/// entry at run time changes that text everywhere it is read.
	/// </summary>
	public static string[] Office1String = { "Office 1", "Офис 1", "Oficina 1" };
	/// <summary>
	/// Each message array needs exactly three entries; a fourth language would need a fourth entry
	/// in every one of them and in the menu arrays, or that index throws.
	/// </summary>
	public static string[] Office2String = { "Office 2", "Офис 2", "Oficina 2" };
	public static string[] PoliceBuildinfString = { "Police building", "Здание полиции", "Edificio de policía" };
	public static string[] HelicopterMessage = { "Helicopter message", "Сообщение о вертолёте", "Mensaje del helicóptero" };
	public static string[] HospitalMessage = { "Hospital message", "Сообщение о больнице", "Mensaje del hospital" };
	public static string[] ExitMenuMessage = { "Exit menu message", "Сообщение о меню выхода", "Mensaje del menú de salida" };

	// mission goals shown by PlayerScript.SetMessageForMission
	public static string[] Mission1String = { "Mission 1", "Миссия 1", "Misión 1" };
	/// <summary>
	/// One goal per mission, fifteen in all, the same number as the dialogues; each is picked by
	/// language index like the messages above.
	/// </summary>
	public static string[] Mission2String = { "Mission 2", "Миссия 2", "Misión 2" };
	public static string[] Mission3String = { "Mission 3", "Миссия 3", "Misión 3" };
	public static string[] Mission4String = { "Mission 4", "Миссия 4", "Misión 4" };
	public static string[] Mission5String = { "Mission 5", "Миссия 5", "Misión 5" };
	public static string[] Mission6String = { "Mission 6", "Миссия 6", "Misión 6" };
	public static string[] Mission7String = { "Mission 7", "Миссия 7", "Misión 7" };
	public static string[] Mission8String = { "Mission 8", "Миссия 8", "Misión 8" };
	public static string[] Mission9String = { "Mission 9", "Миссия 9", "Misión 9" };
	public static string[] Mission10String = { "Mission 10", "Миссия 10", "Misión 10" };
	public static string[] Mission11String = { "Mission 11", "Миссия 11", "Misión 11" };
	public static string[] Mission12String = { "Mission 12", "Миссия 12", "Misión 12" };
	public static string[] Mission13String = { "Mission 13", "Миссия 13", "Misión 13" };
	public static string[] Mission14String = { "Mission 14", "Миссия 14", "Misión 14" };
	/// <summary>
	/// The goals follow the same English, Russian, Spanish order, so index 1 of Mission15String is
	/// the Russian text.
	/// </summary>
	public static string[] Mission15String = { "Mission 15", "Миссия 15", "Misión 15" };
}
