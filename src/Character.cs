/*
 * The save record: where the player is in the story, money, ammo, health, wanted stars, play time,
 * weapons owned, language and whether ads are off.
 */

[System.Serializable]
public class Character {

	public string name;
	public int _levelNumber;
	public int _moneyCount;
	public int _bulletCount;
	public int _bulletCountRifle;
	public int _health;
	public int _currentStar;
	public int _currentLang;
	public float _additionalTime;
	public bool _isGameOver;
	public bool _IsGotBat;
	public bool _IsGotPistol;
	public bool _IsAdsDisabled;
}
