/*
 * Defines plain data holders for credits, stats and scores, and a component that fills five
 * ArrayLists with fixed sample content in Awake. Other UI components read these lists in their
 * Start, so filling them in Awake has them ready first for objects active at load. The lists are
 * untyped, so readers cast each item back to CreditEntry or PlayerScore.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// A title and name pair read by UICredits, one pair per crawl entry.
/// </summary>
public class CreditEntry : Object
{
	private string creditName;
	private string creditTitle;

	public string CreditName {get {return creditName;} set {creditName = value;}}
	public string CreditTitle {get {return creditTitle;} set {creditTitle = value;}}

}

public class GenericStat : Object
{
	private string statName;
	private int statValue;
	/// <summary>
	/// Defaults to "normal"; only two sample stats override it with "time".
	/// </summary>
	private string statFormat = "normal";

	public string StatName {get {return statName;} set {statName = value;}}
	public int StatValue {get {return statValue;} set {statValue = value;}}
	public string StatFormat {get {return statFormat;} set {statFormat = value;}}
}

/// <summary>
/// Name and value pair used for the kill breakdown list.
/// </summary>
public class PieStat : Object
{
	private string statName;
	private int statValue;
	
	public string StatName {get {return statName;} set {statName = value;}}
	public int StatValue {get {return statValue;} set {statValue = value;}}
}

/// <summary>
/// One leaderboard row; time is a count of seconds, as UILeaderBoardListing formats it.
/// </summary>
public class PlayerScore : Object
{
	private int _position;
	private string _playerName;
	private int _multiplier;
	private int _time;
	private int _score;
	
	public int playerPosition {get {return _position;} 	set  {_position = value;}}
	public string playerName {get {return _playerName;} set  {_playerName = value;}}
	public int playerMultiplier {get {return _multiplier;} 	set  {_multiplier = value;}}
	public int playerTime {get {return _time;} 	set  {_time = value;}}
	public int playerScore {get {return _score;} 	set  {_score = value;}}
}

/// <summary>
/// Its Awake builds every list, and each run replaces them with new ArrayLists.
/// </summary>
public class UISampleData : MonoBehaviour {
	public ArrayList tickerData;
	public ArrayList leaderboardsData;
	public ArrayList creditsData;
	public ArrayList killStats;
	public ArrayList scoreStats;

	// Use this for initialization
	void Awake () {
		tickerData = new ArrayList();
		// Only this first ticker line is added to tickerData, and it is looked up through
		// Localization with the text as its key.
		string ticker01 = Localization.Get ("Welcome Commander");
		string ticker02 = "This is Your Command Interface.";
		string ticker03 = "You have been chosen for a very important mission";
		string ticker04 = "Let's start with the basics..";
		string ticker05 = "Health is good";
		string ticker06 = "Shields are high";
		string ticker07 = "We are ready to engage the enemy!";

		tickerData.Add( ticker01);

		leaderboardsData = new ArrayList();

		// Forty rows where every value scales with x: row 3 gets multiplier 30, time 102
		// (00:01:42) and score 3000.
		for (int x=0; x < 40; x++)
		{
			PlayerScore tempScore = new PlayerScore();
			tempScore.playerPosition = x;
			tempScore.playerName = "PlayerName: " +x;
			tempScore.playerMultiplier = x * 10;
			tempScore.playerTime = x * 34;
			tempScore.playerScore = x * 1000;
			leaderboardsData.Add(tempScore);
		}

		CreditEntry tempEntry01 = new CreditEntry();
		tempEntry01.CreditName = "Sam Rivera";
		tempEntry01.CreditTitle = "Development Director";

		CreditEntry tempEntry02 = new CreditEntry();
		tempEntry02.CreditName = "Kim Delacroix";
		tempEntry02.CreditTitle = "Quality Assurance";

		CreditEntry tempEntry03 = new CreditEntry();
		tempEntry03.CreditName = "Random Person";
		tempEntry03.CreditTitle = "Art Director";

		CreditEntry tempEntry04 = new CreditEntry();
		tempEntry04.CreditName = "Random Person";
		tempEntry04.CreditTitle = "Animation";

		CreditEntry tempEntry05 = new CreditEntry();
		tempEntry05.CreditName = "Random Person";
		tempEntry05.CreditTitle = "Principle Photography";

		CreditEntry tempEntry06 = new CreditEntry();
		tempEntry06.CreditName = "Random Person";
		tempEntry06.CreditTitle = "Translation";

		// The order here is the crawl order in UICredits, which shows index 0 first and ends after
		// index 5.
		creditsData = new ArrayList ();
		creditsData.Add(tempEntry01);
		creditsData.Add(tempEntry02);
		creditsData.Add(tempEntry03);
		creditsData.Add(tempEntry04);
		creditsData.Add(tempEntry05);
		creditsData.Add(tempEntry06);

		PieStat tempPieStat01 = new PieStat();
		tempPieStat01.StatName = "Aliens killed with Slashes";
		tempPieStat01.StatValue = 550;
		
		PieStat tempPieStat02 = new PieStat();
		tempPieStat02.StatName = "Aliens killed with Taps";
		tempPieStat02.StatValue = 275;
		
		PieStat tempPieStat03 = new PieStat();
		tempPieStat03.StatName = "Aliens killed with Circles";
		tempPieStat03.StatValue = 75;
		
		PieStat tempPieStat04 = new PieStat();
		tempPieStat04.StatName = "Aliens killed with Drones";
		tempPieStat04.StatValue = 420;

		// Four kill counts whose values sum to 1320, slashes being 550 of that.
		killStats = new ArrayList();
		killStats.Add(tempPieStat01);
		killStats.Add(tempPieStat02);
		killStats.Add(tempPieStat03);
		killStats.Add(tempPieStat04);



		// StatValue is an int, so 250000000 fits below int's maximum of about 2.1 billion.
		GenericStat tempStat01 = new GenericStat();
		tempStat01.StatName = "BEST SCORE";
		tempStat01.StatValue = 250000000;

		GenericStat tempStat02 = new GenericStat();
		tempStat02.StatName = "BEST MULTIPLIER";
		tempStat02.StatValue = 500;
		
		GenericStat tempStat03 = new GenericStat();
		tempStat03.StatName = "LONGEST RUN";
		tempStat03.StatValue = 26542;
		tempStat03.StatFormat = "time";
		
		GenericStat tempStat04 = new GenericStat();
		tempStat04.StatName = "GAMES PLAYED";
		tempStat04.StatValue = 72;
		
		GenericStat tempStat05 = new GenericStat();
		tempStat05.StatName = "TOTAL TIME PLAYED";
		tempStat05.StatValue = 254025;
		tempStat05.StatFormat = "time";


		// Five summary stats, kept in the order they were built.
		scoreStats = new ArrayList ();
		scoreStats.Add(tempStat01);
		scoreStats.Add(tempStat02);
		scoreStats.Add(tempStat03);
		scoreStats.Add(tempStat04);
		scoreStats.Add(tempStat05);
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
