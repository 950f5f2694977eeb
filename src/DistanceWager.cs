/*
 * A wager to run a target distance. The constructor picks the target from a random roll plus the
 * player level and subscribes to distance events. While IsActive is true, each event records the
 * reported distance. Reaching the target marks it complete, deactivates it and dispatches "Current
 * Wager Complete", after which StatusString reports success.
 */
using UnityEngine;

public class DistanceWager : IWager {

	private int distance;

	private bool isActive = false;
	private bool isComplete = false;

	string IWager.Title 
	{
		get
		{
			return distance + " m run"; 
		}
	}

	string IWager.Description 
	{
		get
		{
			return "travel " + distance + " meters"; 
		}
	}
	
	int IWager.BaseWagerAmount
	{
		get
		{
			// Ten per metre: a 70 m run gives 700.
			return distance * 10;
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
				return "Distance challenge complete!";
			}
			else
			{
				// Progress only moves while active, so an inactive wager reports the whole
				// distance.
				int remaining = (distance - currentDistance);
				// Any remainder of 1 or less, including 0, takes the singular form.
				if(remaining > 1)
				{
					return remaining + " m's to go";
				}
				else
				{
					return remaining + " m to go";
				}
			}
		}
	}

	string IWager.RecommendedHat
	{
		get
		{
			string[] hatList = {"xray", "viking"};
			return hatList[UnityEngine.Random.Range(0, hatList.Length)];
		}
	}

	public DistanceWager()
	{
		// Random.Range on ints excludes the top value, so the roll is 4 to 8; at level 2 a roll of
		// 5 gives 50 + 20 = 70 m.
		distance = UnityEngine.Random.Range(4, 9) * 10 + ScoreManager.Instance.Level * 10;
		RegisterListeners();
	}

	/// <summary>
	/// The wager manager removes the listeners when it replaces this wager.
	/// </summary>
	~DistanceWager()
	{
		DeRegisterListeners();
	}

	private void RegisterListeners()
	{
		EventManager.AddListener("Player Distance Changed", HandleDistanceChanged);
	}

	public void DeRegisterListeners()
	{
		EventManager.RemoveListener("Player Distance Changed", HandleDistanceChanged);
	}

	public bool Evaluate()
	{
		return true;
	}

	private int currentDistance = 0;
	private void HandleDistanceChanged(GameEventInfo info)
	{
		if (isActive)
		{
			// The message must be a whole number; int.Parse throws otherwise.
			currentDistance = int.Parse(info.message);

			if (currentDistance >= distance)
			{
				isActive = false;
				isComplete = true;
				EventManager.DispatchEvent("Current Wager Complete");
			}
		}
	}
}
