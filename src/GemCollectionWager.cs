/*
 * A wager to collect gems, sized by player level. The constructor sets the target and subscribes
 * to loot collisions. While active, each collision whose message contains "Gem" counts one.
 * Reaching the target marks it complete, deactivates it and dispatches "Current Wager Complete".
 */
using UnityEngine;

public class GemCollectionWager : IWager {
	
	private bool isActive = false;
	private bool isComplete = false;
	private int collectionTarget;
	private int currentCollection = 0;

	string IWager.Title 
	{
		get
		{
			return "Collect " + collectionTarget + " gems";
		}
	}

	string IWager.Description 
	{
		get
		{
			return "collect " + collectionTarget + " gems";
		}
	}
	
	int IWager.BaseWagerAmount
	{
		get
		{
			// Ten per gem: level 2 gives 11 gems and 110.
			return collectionTarget * 10;
		}
	}

	bool IWager.IsComplete 
	{
		get
		{
			return isComplete;
		}
	}

	bool IWager.IsActive 
	{
		get
		{
			return isActive;
		}
		set
		{
			isActive = value;			
		}
	}

	string IWager.StatusString 
	{
		get
		{
			if(isComplete)
			{
				return "Gem collection challenege complete!";
			}
			else
			{
				// A remainder of 1 or less, including 0, takes the singular form.
				int remaining = collectionTarget - currentCollection;
				if(remaining > 1)
				{
					return remaining + " gems to go!";
				}
				else
				{
					return remaining + " gem to go!";
				}
			}
		}
	}

	string IWager.RecommendedHat
	{
		get
		{
			string[] hatList = {"deathcap", "fedora", "xray", "viking"};
			return hatList[UnityEngine.Random.Range(0, hatList.Length)];
		}
	}

	public GemCollectionWager()
	{
		// Five gems per level plus one: level 0 gives 1, level 2 gives 11.
		collectionTarget = 1 + (ScoreManager.Instance.Level * 5);
		RegisterListeners();
	}

	~GemCollectionWager()
	{
		DeRegisterListeners();
	}

	private void RegisterListeners()
	{
		EventManager.AddListener("Loot Collision With Player", HandleLootCollision);
	}

	public void DeRegisterListeners()
	{
		EventManager.RemoveListener("Loot Collision With Player", HandleLootCollision);
	}
	
	public bool Evaluate()
	{
		return true;
	}

	private void HandleLootCollision(GameEventInfo info)
	{
		if(isActive)
		{
			// A substring test, so any loot message containing "Gem" counts.
			if(info.message.Contains("Gem"))
			{
				currentCollection ++;
				if(currentCollection >= collectionTarget)
				{
					isComplete = true;
					isActive = false;
					EventManager.DispatchEvent("Current Wager Complete");
				}
			}
		}
	}
}
