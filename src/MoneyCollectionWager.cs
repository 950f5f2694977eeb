/*
 * Sets up a run challenge to collect a number of cash bundles. The constructor sets a target from
 * the level and subscribes to the loot-collision event. While IsActive is set, each collision
 * message containing "Cash" counts one bundle. Meeting the target marks the wager complete,
 * deactivates it and dispatches the wager-complete event.
 */
using System;
using UnityEngine;

public class MoneyCollectionWager : IWager
{
    #region IWager Implementation
    string IWager.Title
    {
        get
        {
            return "Collect " + collectionTarget + " money bundles";
        }
    }

    string IWager.Description
    {
        get
        {
            return "collect " + collectionTarget + " money bundles";
        }
    }

    int IWager.BaseWagerAmount
    {
        get
        {
            // Ten per bundle, so a target of 5 stakes 50.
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
            if (isComplete)
            {
                return "Money collection challenge complete!";
            }
            int difference = collectionTarget - currentCollection;
            // Any difference of 1 or less takes the singular wording, for example "1 bundle to
            // go!".
            if (difference > 1)
            {
                return difference + " bundles to go!";
            }
            else
            {
                return difference + " bundle to go!";
            }
        }
    }
    
    string IWager.RecommendedHat
    {
        get
        {
            string[] possibleItems = new string[] { "deathcap", "fedora", "xray", "viking" };
            return possibleItems[UnityEngine.Random.Range(0,possibleItems.Length)];
        }
    }
    #endregion Implementation

    ~MoneyCollectionWager()
    {
        DeRegisterListeners();
    }

    public MoneyCollectionWager()
    {
        // Level 3 gives 1 + (int)4.5 = 5 because the cast truncates; level 0 still gives a target
        // of 1.
        collectionTarget = 1 + (int)(ScoreManager.Instance.Level * 1.5f);
        // Subscribes at construction; counting waits until IsActive is set.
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
        if( isActive == true)
        {
            if (info.message.Contains("Cash") == true)
            {
                // Each cash message counts as one bundle, whatever its value or the multiplier.
                currentCollection++;
                if ( currentCollection >= collectionTarget)
                {
                    isComplete = true;
                    isActive = false;
                    EventManager.DispatchEvent(WagerManager.EVENT.WAGER_COMPLETE);
                }
            }
        }
    }
    
    /// <summary>
    /// isComplete latches true when the target is reached and is never cleared here.
    /// </summary>
    private bool isActive = false;
    private bool isComplete = false;
    private int collectionTarget;
    private int currentCollection;
}
