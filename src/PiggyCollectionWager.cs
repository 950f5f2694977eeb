/*
 * Sets up a run challenge to collect piggys, with a target one above the current level. The
 * constructor subscribes to the loot-collision event. While IsActive is set, each message
 * containing "Piggy" counts one. Reaching the target marks the wager complete, deactivates it and
 * dispatches the wager-complete event.
 */
using System;
using UnityEngine;

public class PiggyCollectionWager : IWager
{
    #region IWager Implementation
    string IWager.Title
    {
        get
        {
            return "Collect " + collectionTarget + " piggys";
        }
    }

    string IWager.Description
    {
        get
        {
            return "collect " + collectionTarget + " piggys";
        }
    }

    int IWager.BaseWagerAmount
    {
        get
        {
            // Ten per piggy, so a target of 5 stakes 50.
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

    string IWager.RecommendedHat
    {
        get
        {
            string[] possibleItems = new string[] { "deathcap", "fedora", "xray", "viking" };
            return possibleItems[UnityEngine.Random.Range(0, possibleItems.Length)];
        }
    }

    string IWager.StatusString
    {
        get
        {
            if (isComplete)
            {
                return "Piggy collection challenge complete!";
            }
            int difference = collectionTarget - currentCollection;
            // Differences of 1 or less use the singular wording, for example "1 piggy to go!".
            if(difference > 1)
            {
                return difference + " piggys to go!";
            }
            else
            {
                return difference + " piggy to go!";
            }
        }
    }
    #endregion Implementation

    ~PiggyCollectionWager()
    {
        DeRegisterListeners();
    }

    public PiggyCollectionWager()
    {
        // Level 4 needs 5 piggys; level 0 still needs 1.
        collectionTarget = 1 + ScoreManager.Instance.Level;
        RegisterListeners();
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
        if (isActive == true)
        {
            if (info.message.Contains("Piggy") == true)
            {
                // Each piggy counts one, whatever its value or the multiplier.
                currentCollection++;
                if (currentCollection >= collectionTarget)
                {
                    isComplete = true;
                    isActive = false;
                    EventManager.DispatchEvent(WagerManager.EVENT.WAGER_COMPLETE);
                }
            }
        }
    }
    
    /// <summary>
    /// isComplete latches true once reached and is never reset in this class.
    /// </summary>
    private bool isActive = false;
    private bool isComplete = false;
    private int collectionTarget;
    private int currentCollection;
}
