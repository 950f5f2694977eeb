/*
 * Sets up a run challenge to gather a loot total that scales with level. The constructor picks the
 * target and subscribes to the player's loot-collision event. WagerManager switches IsActive on
 * the game screen and off on other screens. While the wager is active, each collected item adds
 * its online value times the score multiplier. Reaching the target marks the wager complete,
 * deactivates it and dispatches the manager's wager-complete event.
 */
using System;
using UnityEngine;

public class LootCollectionWager : IWager
{
    #region IWager Implementation
    string IWager.Title
    {
        get
        {
            return "Collect at least " + collectionTarget + " loot";
        }
    }

    string IWager.Description
    {
        get
        {
            return "Collect at least " + collectionTarget + " loot";
        }
    }

    int IWager.BaseWagerAmount
    {
        get
        {
            // The stake is ten per loot point of target, so a target of 211 stakes 2110.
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
                return "Loot collection challenge complete!";
            }
            // Counts down from the target; for example, a target of 211 with 150 collected reads
            // "61 loot to go!".
            return (collectionTarget - currentCollection).ToString() + " loot to go!";
        }
    }

    string IWager.RecommendedHat
    {
        get
        {
            string[] possibleItems = new string[] { "deathcap", "irish", "bulletproof", "viking" };
            // The integer form of Range excludes its upper bound, so the index runs from 0 to 3,
            // and a new hat is picked on each read.
            return possibleItems[UnityEngine.Random.Range(0, possibleItems.Length)];
        }
    }
    #endregion Implementation

    /// <summary>
    /// The wager manager removes the listeners when it replaces this wager.
    /// </summary>
    ~LootCollectionWager()
    {
        DeRegisterListeners();
    }

    public LootCollectionWager()
    {
        // Range(50, 100) gives 50 to 99; at level 3 a roll of 70 makes the target 1 + 210 = 211,
        // and level 0 always gives 1.
        collectionTarget = 1 + (ScoreManager.Instance.Level * UnityEngine.Random.Range(50, 100));
        // Subscribes at construction, but the isActive check in the handler keeps an inactive
        // wager from counting.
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
        // Always true; completion is tracked by the collision handler instead.
        return true;
    }
    
    private void HandleLootCollision(GameEventInfo info)
    {
        if (isActive == true)
        {
            // The four checks are separate ifs, so a message containing several keywords adds each
            // matching value.
            if (info.message.Contains("Egg") == true)
            {
                // An egg adds its value times the multiplier; for example, a value of 5 at
                // multiplier 2 adds 10.
                currentCollection += OnlineLootData.egg_value * ScoreManager.Instance.CurrentMultiplier;
                if (currentCollection >= collectionTarget)
                {
                    isComplete = true;
                    isActive = false;
                    EventManager.DispatchEvent(WagerManager.EVENT.WAGER_COMPLETE);
                }
            }
            if (info.message.Contains("Gem") == true)
            {
                currentCollection += OnlineLootData.gem_value * ScoreManager.Instance.CurrentMultiplier;
                if (currentCollection >= collectionTarget)
                {
                    isComplete = true;
                    isActive = false;
                    EventManager.DispatchEvent(WagerManager.EVENT.WAGER_COMPLETE);
                }
            }
            if (info.message.Contains("Piggy") == true)
            {
                currentCollection += OnlineLootData.piggy_value * ScoreManager.Instance.CurrentMultiplier;
                if (currentCollection >= collectionTarget)
                {
                    isComplete = true;
                    isActive = false;
                    EventManager.DispatchEvent(WagerManager.EVENT.WAGER_COMPLETE);
                }
            }
            if (info.message.Contains("Cash") == true)
            {
                currentCollection += OnlineLootData.money_value * ScoreManager.Instance.CurrentMultiplier;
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
    /// isComplete latches once the target is met and is never reset in this class.
    /// </summary>
    private bool isActive = false;
    private bool isComplete = false;
    private int collectionTarget;
    private int currentCollection;
}
