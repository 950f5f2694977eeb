using System;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// Wager manager. Central class for handling logic around wagers. Wagers are objects that allow the player to select bonus objectives to complete in each run
/// </summary>
public class WagerManager : MonoBehaviour
{
    public static WagerManager Instance
    {
        get
        {
            return instance;
        }
    }
    /// <summary>
    /// False when no wager exists, which happens when the class list is empty.
    /// </summary>
    public bool IsCurrentWagerActive
    {
        get
        {
            if (currentWager != null)
            {
                return currentWager.IsActive;
            }

            return false;
        }
    }

    public IWager CurrentWager
    {
        get
        {
            return currentWager;
        }
    }

    /// <summary>
    /// The amount of money the player wagers on the current challenge
    /// </summary>
    /// <value>The wager amount.</value>
    public int WagerAmount
    {
        get
        {
            return currentWagerAmount;
        }
        set
        {
            // Clamps the stake to between zero and the player's total loot, so a bet never exceeds
            // what the player holds.
            if (value < 0)
            {
                value = 0;
            }
            else if(value >  ScoreManager.Instance.TotalLoot)
            {
                value = ScoreManager.Instance.TotalLoot;
            }
            currentWagerAmount = value;
        }
    }

    void Awake()
    {
        instance = this;
        wagerClasses = new List<Type>();
        // With no wager types, currentWager stays null and every null check below guards that
        // state.
        if (PopulateWagerClassesList() < 1)
        {
            Debug.LogError("Game Contains No Wagers");
        }
        else
        {
            currentWager = GetNewWager();
        }
        EventManager.AddListener("Present Screen", HandleScreenPresented);
    }

    IWager GetNewWager()
    {
        // Random.Range with int arguments excludes the upper bound, so any listed type can be
        // chosen; each type needs a public parameterless constructor.
        return (IWager)Activator.CreateInstance(wagerClasses[UnityEngine.Random.Range(0, wagerClasses.Count)]);
    }

    private void HandleScreenPresented(GameEventInfo info)
    {
        // The title screen always swaps in a new challenge, and only the in-game screen activates
        // the current one.
        if (info.message == "Title Screen")
        {
            SetNewWager();
        }
        else if (currentWager != null)
        {
            if (info.message == "Game Screen")
            {
                currentWager.IsActive = true;
            }
            else
            {
                currentWager.IsActive = false;
            }
        }
    }

    public void SetNewWager()
    {
        if (currentWager != null)
        {
            IWager newWager = currentWager;
            // Rerolls until the type differs from the previous wager, so the same challenge never
            // appears twice in a row; with only one listed type this loop would not end. Each wager
            // left behind stops listening.
            while (newWager.GetType().Equals(currentWager.GetType()))
            {
                currentWager.DeRegisterListeners();
                currentWager = GetNewWager();
            }
        }
        else
        {
            currentWager = GetNewWager();
        }

        // Assigning through the property clamps the base stake to the player's loot.
        WagerAmount = currentWager.BaseWagerAmount;
    }

    private int PopulateWagerClassesList()
    {
        wagerClasses.Add(typeof(DistanceWager));
        wagerClasses.Add(typeof(EggCollectionWager));
        wagerClasses.Add(typeof(PiggyCollectionWager));
        wagerClasses.Add(typeof(MoneyCollectionWager));
        wagerClasses.Add(typeof(GemCollectionWager));
        wagerClasses.Add(typeof(LootCollectionWager));

        return wagerClasses.Count;
    }

    private static WagerManager instance;
    private IWager currentWager;
    private List<Type> wagerClasses;
    private int currentWagerAmount;


    public class EVENT
    {
        public const string WAGER_COMPLETE = "Current Wager Complete";
    }
}
