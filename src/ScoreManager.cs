/*
 * Singleton that keeps the per-run score and XP and reads and writes persistent totals through
 * Data keys ("currency", "TotalXP", "bestScore", "lastScore"). Loot pickups add the item value
 * times the hat multiplier, and clears and wagers add run XP. On the reward screen, score and run
 * XP are banked into the totals and the wager is paid out or deducted. The total properties
 * re-read save data on every access. Awake also tries silent Play Games sign-in and falls back
 * once to interactive sign-in.
 */
using UnityEngine;
using Prime31;
using System.Collections.Generic;

public class ScoreManager : MonoBehaviour 
{

	// Helpful Accessors
	public int CurrentXP
	{
		get
		{
			return currentXP;
		}
	}
	public int TotalLoot
	{
		get
		{
			// Re-read on each get. The first read on a save without currency also creates it at
			// 500.
			GetTotal();
	
			return totalLoot;
		}
	}
	public int TotalXP
	{
		get
		{
			GetXP();			
			return totalXP;
		}
	}
	public int Level
	{
		get
		{
			GetXP();

			// Integer division, so 1250 XP gives level 2, and a fresh save (default 500) gives
			// level 1.
			return totalXP / LEVEL_SIZE;
		}
	}
	public float PercentageToNextLevel
	{
		get
		{
			// Fraction of the current level still to earn, for example 0.5 earned leaves 0.5.
			return 1-PercentageEarntThisLevel;
		}
	}
	public class EVENT
	{
		public const string SCORE_CHANGED		= "Score Changed";
	}
	public float PercentageEarntThisLevel
	{
		get
		{
			GetXP();
			float rem = totalXP % LEVEL_SIZE;
			// 1250 XP leaves 250, giving 0.5.
			return rem/LEVEL_SIZE;
		}
	}
	public float UpdatedPercentageEarntThisLevel
	{
		get
		{
			GetXP();
			// Includes the run's unbanked XP. For example, 1250 + 300 = 1550 leaves 50, giving
			// 0.1.
			float rem = (totalXP + currentXP) % LEVEL_SIZE;
			return rem/LEVEL_SIZE;
		}
	}
	public int CurrentScore
	{
		get
		{
			return currentScore;
		}
	}

	public int LastScore
	{
		get
		{
			// The unboxing cast throws if the stored value is not a boxed int.
			return (int)Data.GetSaveDataForKey("lastScore",0);
		}
	}

	public bool WagerProtection
	{
		get
		{
			return _wagerProtection;
		}
	}

	// Score Multiplier
	private int _currentMultiplier = 1;
	private int _cardgameMultiplier = 1;

	public int CardGameMultiplier
	{
		get
		{
			return _cardgameMultiplier;
		}
		set
		{
			_cardgameMultiplier = value;
			// Clamps to 1–5, so 7 becomes 5 and 0 becomes 1.
			_cardgameMultiplier = Mathf.Clamp(_cardgameMultiplier,1,5);
		}
	}

	public bool IsBestScore
	{
		get
		{	
			// The getter has a side effect: a score equal to or above the best is saved as the new
			// best.
			int bestScore = (int)Data.GetSaveDataForKey("bestScore",0);
			
			if(currentScore >= bestScore)
			{
				Data.AddSaveData("bestScore",currentScore);
				
				return true;
			}
			return false;
		}
	}

	public int BestScore
	{
		get
		{	
			return (int)Data.GetSaveDataForKey("bestScore",0);
		}
	}

	public int CurrentMultiplier
	{
		get
		{
			return _currentMultiplier;
		}
	}




	#region Singleton Instance
	private static ScoreManager instance;
	public static ScoreManager Instance
	{
		get{return instance;}
	}

	#endregion

	private const int LEVEL_SIZE = 500;

	// Private variables
	private int currentScore;
	private int currentXP;
	private int lastScore;
	private int currentLevel;
	private int totalLoot;
	private int totalXP;
	private int costOfCurrentHat;
	private bool _wagerProtection;

	#region Analytics Related

	private Dictionary<string,int> obstaclesCleared;
	private Dictionary<string,int> lootCollected;

	#endregion

	// Use this for google play
	bool m_gpgsSilentAuthenticationAttempted = false;

	void Awake()
	{
		// Set in Awake, so another instance's Awake would replace it.
		instance = this;

		EventManager.AddListener("Game Started", HandleGameStart);
		EventManager.AddListener("Loot Collision With Player", HandleGemPlayerCollision);
		EventManager.AddListener("Player Killed", HandlePlayerKilled);
		EventManager.AddListener("Game Ended", HandleGameEnded);
		EventManager.AddListener("Game Continued", HandleGameContinued);
		EventManager.AddListener("Current Wager Complete", HandleWagerComplete);
		EventManager.AddListener("Obstacle Clear Increment", HandleObstacleCleared);
		EventManager.AddListener("Double Selected", HandleCardMultiplier);
		EventManager.AddListener("HatChanged_HatManager", HandleHatSelected);
		EventManager.AddListener("Hat Purchased", HandleHatPurchased);
		EventManager.AddListener(ScreenManager.EVENT.PRESENT_SCREEN, HandlePresentScreen);
		EventManager.AddListener("Facebook Post Complete", HandleFacebookPost);

		GetXP();

		#region Game Services
		
		// listen for the authentication events so we can log them
		GPGManager.authenticationSucceededEvent += ( s ) => Debug.Log( "Player Authenticated." );
		GPGManager.authenticationFailedEvent += ( s ) =>
		{
			// The flag tells a silent failure from an interactive one. The first failure clears it
			// and tries interactive sign-in, and a second failure only logs, so there is no retry
			// loop.
			if( m_gpgsSilentAuthenticationAttempted )
			{
				m_gpgsSilentAuthenticationAttempted = false;
				PlayGameServices.authenticate();
			}
			else
			{
				Debug.Log( "Player Authentication Failed." );
			}
		};

		
		// attempt silent authentication right away.
		m_gpgsSilentAuthenticationAttempted = true;
		PlayGameServices.attemptSilentAuthentication();
		
		#endregion
	}

	void Update()
	{
		
	}


	void HandleGameStart ()
	{
		// Go to point 0
		SetCurrentScore(0);
		currentXP = 0;
		// Only the card multiplier resets here, because the hat multiplier follows hat selection.
		_cardgameMultiplier = 1;
		// These must exist before any pickup, clear or count lookup, since those methods
		// dereference them.
		lootCollected = new Dictionary<string, int>();
		obstaclesCleared = new Dictionary<string, int>();
	}

	void HandleGameContinued ()
	{
	
	}

	
	void SetCurrentScore(int score)
	{
		currentScore = score;
		
		// Score never drops below 0.
		if(currentScore < 0)
		{
			currentScore = 0;
		}
		
		EventManager.DispatchEvent(EVENT.SCORE_CHANGED, new GameEventInfo(currentScore.ToString()));
	}
	void AddToCurrentScore(int addAmount)
	{
		SetCurrentScore(currentScore + addAmount);
	}
	void SubtractFromCurrentScore(int subAmount)
	{	
		SetCurrentScore(currentScore - subAmount);
	}

	#region Event Handlers
	void HandleGemPlayerCollision (GameEventInfo info)
	{
		// Strips the clone suffix so "Gem(Clone)" is counted under "Gem".
		string lootName = info.message.Replace("(Clone)",string.Empty);

		if(lootCollected.ContainsKey(lootName))
		{
			lootCollected[lootName]++;
		}
		else
		{
			lootCollected.Add(lootName,1);
		}

		// The first matching word wins and grants XP of 1, 2, 3 or 4. For example, a value of 10
		// with a top hat multiplier of 2 adds 20.
		if(info.message.Contains("Gem"))
		{
			AddToCurrentScore(OnlineLootData.gem_value * _currentMultiplier);
			currentXP++;
		}
		else if(info.message.Contains("Cash"))
		{
			AddToCurrentScore(OnlineLootData.money_value * _currentMultiplier);
			currentXP+=2;
		}
		else if(info.message.Contains("Piggy"))
		{
			AddToCurrentScore(OnlineLootData.piggy_value * _currentMultiplier);
			currentXP+=3;
		}
		else if(info.message.Contains("Egg"))
		{
			AddToCurrentScore(OnlineLootData.egg_value * _currentMultiplier);
			currentXP+=4;
		}
		
		// Check if is best
		if(currentScore >= (int)Data.GetSaveDataForKey("bestScore",0))
		{
			// Best score is saved during the run, so it stands even if the run ends abruptly.
			Data.AddSaveData("bestScore",currentScore);
		}
	}

	
	void HandlePlayerKilled ()
	{
		Data.AddSaveData("lastScore",currentScore);
		Analytics.LogEvent("Game","Ended",CurrentScore);
	}

	void HandleGameEnded ()
	{
		PlayGameServices.submitScore("YOUR_LEADERBOARD_ID",CurrentScore,string.Empty);
		// Coins are 1% of score, truncated, so 1299 gives 12.
		Inventory.UpdateCoins((int)(CurrentScore * 0.01f));
	}
	#endregion

	#region Total Cash And Managing
	void SaveTotal()
	{
		Data.AddSaveData("currency",totalLoot);
		PlayerPrefs.SetInt("firstSave",1);
	}

	void GetTotal()
	{
		// Get total gems
		if(Data.IsDataForKey("currency"))
		{
			try
			{
				// Currency may be stored as an int or as a string, and a failed cast falls back to
				// parsing the string.
				totalLoot = (int)Data.GetSaveDataForKey("currency");
			}
			catch
			{
				totalLoot = int.Parse((string)Data.GetSaveDataForKey("currency"));
			}
		}
		else
		{
			// Initialise at 500
			totalLoot = 500;
			// Saving the default means later reads find the key.
			SaveTotal();
		}
	}

	public void AddMoreLoot(int amount)
	{
		AmendTotalLoot(amount);
	}

	void AmendTotalLoot(int amount)
	{
		GetTotal();
		totalLoot += amount;
		
		// A deduction larger than the balance leaves 0.
		if(totalLoot < 0)
			totalLoot = 0;
	
		SaveTotal();
	}

	#endregion

	#region XP
	void SaveXP()
	{
		Data.AddSaveData("TotalXP",totalXP);
	}

	void GetXP()
	{
		// Defaults to LEVEL_SIZE when no key exists.
		totalXP = (int)Data.GetSaveDataForKey("TotalXP",LEVEL_SIZE);
	}

	void IncreaseXP(int amount)
	{
		GetXP();

		totalXP += amount;

		SaveXP();
	}
	#endregion

	void HandleCardMultiplier ()
	{
		// Writes the field directly, bypassing SetCurrentScore, so no score-changed event is
		// dispatched for this change.
		currentScore *= _cardgameMultiplier;
	}

	void HandlePresentScreen (GameEventInfo info)
	{
		if(info.message.Contains("EquipScreen"))
		{
			obstaclesCleared = new Dictionary<string, int>();
			lootCollected = new Dictionary<string, int>();
		}
		else if(info.message.Contains("Reward Screen"))
		{
			// The run score is banked before XP and before the wager outcome.
			AmendTotalLoot(currentScore);

			IncreaseXP(currentXP);
			// An incomplete wager costs its amount unless the hat gives protection or bets are
			// disabled.
			if(WagerManager.Instance.CurrentWager.IsComplete)
			{
				AmendTotalLoot(WagerManager.Instance.WagerAmount);
			}
			else if(!_wagerProtection && Settings.Instance.BetsEnabled)
			{
				// Took a hit
				AmendTotalLoot(-WagerManager.Instance.WagerAmount);
			}
		}
	}

	void HandleObstacleCleared (GameEventInfo info)
	{
		currentXP++;

		// Keys by the parent's name minus "Mount(Clone)", so "SpikeMount(Clone)" counts as
		// "Spike". The parent must exist.
		string obstacleName = info.gameObject.transform.parent.name.Replace("Mount(Clone)",string.Empty);

		if(obstaclesCleared.ContainsKey(obstacleName))
		{
			obstaclesCleared[obstacleName]++;
		}
		else
		{
			obstaclesCleared.Add(obstacleName,1);
		}
	}

	public int GetObstacleClearedCount(string obstacleName)
	{
		if(obstaclesCleared.ContainsKey(obstacleName))
		{
			return obstaclesCleared[obstacleName];
		}

		return 0;
	}

	public int GetLootCollectedCount(string lootName)
	{
		if(lootCollected.ContainsKey(lootName))
		{
			return lootCollected[lootName];
		}

		return 0;
	}

	void HandleWagerComplete ()
	{
		currentXP+=20;
	}

	void HandleHatPurchased ()
	{
		// Deducts the cost recorded at the last hat selection, so a hat-changed event must precede
		// the purchase.
		AmendTotalLoot(-costOfCurrentHat);
	}


	void HandleHatSelected (GameEventInfo info)
	{
		costOfCurrentHat = HatManager.Instance.CurrentHat.Cost;


		// The top hat is checked first, so an ID containing both "tophat" and "irish" gets 2.
		if(HatManager.Instance.CurrentHat.ID.Contains("tophat"))
		{
			_currentMultiplier = 2;
		}
		else if(HatManager.Instance.CurrentHat.ID.Contains("irish"))
		{
			_currentMultiplier = 5;
		}
		else
		{
			_currentMultiplier = 1;
		}

		// Wager protection is set independently of the multiplier.
		if(HatManager.Instance.CurrentHat.ID.Contains("fedora"))
		{
			_wagerProtection = true;
		}
		else
		{
			_wagerProtection = false;
		}
	}
	
	void HandleFacebookPost()
	{
		// Gift 100 gems
		AmendTotalLoot(100);
	}
}
