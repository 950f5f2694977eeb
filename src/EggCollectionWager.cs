/*
 * A wager to collect a number of eggs, sized by player level. The constructor sets the target and
 * subscribes to loot collisions. While active, each collision whose message contains "Egg" counts
 * one. Reaching the target marks it complete, deactivates it and dispatches "Current Wager
 * Complete". Title and Description give the same text, and StatusString counts down what is left.
 */
using UnityEngine;

public class EggCollectionWager : IWager {
	
	private bool isActive = false;
	private bool isComplete = false;
	private int collectionTarget;
	private int currentCollection = 0;

	string IWager.Title 
	{
		get
		{
			if(collectionTarget == 1)
			{
				return "Collect " + collectionTarget + " egg";
			}
			else
			{
				return "Collect " + collectionTarget + " eggs";
			}
		}
	}

	string IWager.Description 
	{
		get
		{
			if(collectionTarget == 1)
			{
				return "Collect " + collectionTarget + " egg";
			}
			else
			{
				return "Collect " + collectionTarget + " eggs";
			}
		}
	}
	
	int IWager.BaseWagerAmount
	{
		get
		{
			// Ten per egg: a target of 2 gives 20.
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
				return "Egg collection challenge complete!";
			}
			else
			{
				int remaining = collectionTarget - currentCollection;
				// Any remainder of 1 or less takes the singular form.
				if(remaining > 1)
				{
					return remaining.ToString() + " eggs to go!";
				}
				else
				{
					return remaining.ToString() + " egg to go!";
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

	public EggCollectionWager()
	{
		// The cast truncates toward zero, so level 3 gives 1 + 1 = 2 eggs and level 1 gives 1.
		collectionTarget = 1 + (int)(ScoreManager.Instance.Level * 0.5f);

		// Only a negative level can push the target below 1, as at level -4: 1 + (-2) = -1, raised
		// back to 1.
		if(collectionTarget < 1)
		{
			collectionTarget = 1;
		}

		RegisterListeners();
	}

	~EggCollectionWager()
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
			// A substring test, so any loot message containing "Egg" counts.
			if(info.message.Contains("Egg"))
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
