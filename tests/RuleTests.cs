/*
 * Checks the game's rules inside the test process, against static state that every test shares.
 * The static constructor runs once: it points the save folder at a fresh temporary directory and
 * the proxy at loopback. It then adds one each of OnlineHatData, ScoreManager, HatManager and
 * Inventory on their own GameObjects. Each test drives the game through EventManager dispatches,
 * saved data, reflection on private fields and Engine.Run, then checks scores, status strings,
 * costs or listener counts. Helpers set the level, count wager completions and send loot
 * collisions.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The rules the jobs rest on, in this process: each test sets the saved values it reads, so what
/// another left in the static state does not change its result.
/// </summary>
public class RuleTests
{
	/// <summary>
	/// These hold the same instances the static constructor made, so tests can read the score and
	/// set the worn hat on them.
	/// </summary>
	static readonly ScoreManager s_score;
	static readonly HatManager s_hats;

	/// <summary>
	/// The environment variables are set before any component is added, so a component that reads
	/// them when it is created sees the temporary folder and proxy.
	/// </summary>
	static RuleTests()
	{
		Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Session.NewSaveFolder());
		// Both spellings are set because HTTP clients differ in which case of the proxy variable
		// they read.
		Environment.SetEnvironmentVariable("http_proxy", Session.NoProxy);
		Environment.SetEnvironmentVariable("HTTP_PROXY", Session.NoProxy);
		new GameObject("OnlineHatData").AddComponent<OnlineHatData>();
		s_score = new GameObject("ScoreManager").AddComponent<ScoreManager>();
		s_hats = new GameObject("HatManager").AddComponent<HatManager>();
		new GameObject("Inventory").AddComponent<Inventory>();
	}

	/// <summary>
	/// Level is stored as total XP at 500 per level, so level 2 saves 1000. Dispatching "Game
	/// Started" afterwards starts a round at that level.
	/// </summary>
	static void SetLevel(int a_level)
	{
		Data.AddSaveData("TotalXP", a_level * 500);
		EventManager.DispatchEvent("Game Started");
	}

	/// <summary>
	/// The closure counts each "Current Wager Complete" dispatch made while the action runs. The
	/// listener is removed afterwards so later calls do not add to the count.
	/// </summary>
	static int Completions(Action a_action)
	{
		int count = 0;
		CoreEvent counter = () => count++;
		EventManager.AddListener("Current Wager Complete", counter);
		a_action();
		EventManager.RemoveListener("Current Wager Complete", counter);
		return count;
	}

	/// <summary>A private field, as the inspector and the tests' checks reach it.</summary>
	static System.Reflection.FieldInfo Field(Type a_type, string a_name)
	{
		// Static is included so the same helper can read EventManager's private listeners table by
		// passing null as the instance.
		return a_type.GetField(a_name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic);
	}

	/// <summary>
	/// "(Clone)" is appended to match the names of instantiated loot. Each dispatch counts as one
	/// collision.
	/// </summary>
	static void Collect(string a_loot, int a_times)
	{
		for (int i = 0; i < a_times; i++)
			EventManager.DispatchEvent("Loot Collision With Player", new GameEventInfo(a_loot + "(Clone)"));
	}

	[Fact]
	public void CollectionWagersTargetTheLevelCountOnlyWhileActiveAndCompleteOnce()
	{
		// At level 2 the targets are 11 gems, 2 eggs, 3 piggys and 4 cash bundles, and each base
		// wager is ten times its target, e.g. 110 for gems.
		SetLevel(2);
		var cases = new (IWager wager, string loot, int target, string plural, string singular, string done)[]
		{
			(new GemCollectionWager(), "Gem", 11, "11 gems to go!", "1 gem to go!", "Gem collection challenege complete!"),
			(new EggCollectionWager(), "Egg", 2, "2 eggs to go!", "1 egg to go!", "Egg collection challenge complete!"),
			(new PiggyCollectionWager(), "Piggy", 3, "3 piggys to go!", "1 piggy to go!", "Piggy collection challenge complete!"),
			(new MoneyCollectionWager(), "Cash", 4, "4 bundles to go!", "1 bundle to go!", "Money collection challenge complete!"),
		};
		foreach (var c in cases)
		{
			Assert.Equal(c.target * 10, c.wager.BaseWagerAmount);
			// Collecting the full target while the wager is inactive completes nothing. The status
			// that follows still shows the full target, so nothing counted.
			Assert.Equal(0, Completions(() => Collect(c.loot, c.target)));
			c.wager.IsActive = true;
			Assert.Equal(c.plural, c.wager.StatusString);
			Collect(c.loot, c.target - 1);
			Assert.Equal(c.singular, c.wager.StatusString);
			// Two more collisions after target - 1 overshoots by one, yet completion fires exactly
			// once and the wager turns itself inactive.
			Assert.Equal(1, Completions(() => Collect(c.loot, 2)));
			Assert.True(c.wager.IsComplete);
			Assert.False(c.wager.IsActive);
			Assert.Equal(c.done, c.wager.StatusString);
		}
	}

	[Fact]
	public void DistanceAndLootWagersCompleteAtTheirTargets()
	{
		SetLevel(2);
		IWager distance = new DistanceWager();
		// The distance target is the first word of the title and must lie between 60 and 100 at
		// level 2. The event message carries the distance as text: 2 short reads "2 m's to go", 1
		// short reads "1 m to go".
		int metres = int.Parse(distance.Title.Split(' ')[0]);
		Assert.InRange(metres, 60, 100);
		distance.IsActive = true;
		EventManager.DispatchEvent("Player Distance Changed", new GameEventInfo((metres - 2).ToString()));
		Assert.Equal("2 m's to go", distance.StatusString);
		EventManager.DispatchEvent("Player Distance Changed", new GameEventInfo((metres - 1).ToString()));
		Assert.Equal("1 m to go", distance.StatusString);
		Assert.Equal(1, Completions(() => EventManager.DispatchEvent("Player Distance Changed", new GameEventInfo(metres.ToString()))));
		Assert.Equal("Distance challenge complete!", distance.StatusString);

		// With eggs worth 150 and a target between 101 and 199, two eggs (300) always pass the
		// target. The single completion shows it fires once even when the first egg already
		// reaches it.
		OnlineLootData.egg_value = 150;
		IWager loot = new LootCollectionWager();
		int target = int.Parse(loot.Title.Split(' ')[3]);
		Assert.InRange(target, 101, 199);
		loot.IsActive = true;
		Assert.Equal(target + " loot to go!", loot.StatusString);
		Assert.Equal(1, Completions(() => Collect("Egg", 2)));
		Assert.True(loot.IsComplete);
	}

	[Fact]
	public void ScoreCountsEachLootByValueTimesTheHatMultiplierAndCurrencyStopsAtZero()
	{
		// One of each loot is worth 5 + 10 + 50 + 150 = 215, so "irish" at 5× must score 1075 and
		// "irish_tophat" at 2× 430.
		OnlineLootData.gem_value = 5;
		OnlineLootData.money_value = 10;
		OnlineLootData.piggy_value = 50;
		OnlineLootData.egg_value = 150;
		var hats = new (string id, int multiplier)[] { ("normal", 1), ("tophat", 2), ("irish", 5), ("irish_tophat", 2) };
		foreach (var hat in hats)
		{
			WearHat(hat.id);
			// The exact 215 × multiplier per hat requires "Game Started" to reset the current
			// score.
			EventManager.DispatchEvent("Game Started");
			Collect("Gem", 1);
			Collect("Cash", 1);
			Collect("Piggy", 1);
			Collect("Egg", 1);
			Assert.Equal(215 * hat.multiplier, s_score.CurrentScore);
		}

		// 1250 XP is level 2 with 250 of the next 500 earned, so 0.5.
		Data.AddSaveData("TotalXP", 1250);
		Assert.Equal(2, s_score.Level);
		Assert.Equal(0.5f, s_score.PercentageEarntThisLevel);

		// A loss far larger than the balance leaves total loot at zero, not negative.
		s_score.AddMoreLoot(-1000000000);
		Assert.Equal(0, s_score.TotalLoot);
	}

	static void WearHat(string a_id)
	{
		// The hat is written straight into the private field. The event that follows lets
		// listeners take up the change.
		Field(typeof(HatManager), "currentHat")
			.SetValue(s_hats, new HatItemData(a_id, a_id, 0, string.Empty, "NONE", 0));
		EventManager.DispatchEvent("HatChanged_HatManager");
	}

	[Fact]
	public void TheRewardAddsTheRunAndTheStakeWonOrLostUnlessAFedoraProtectsIt()
	{
		SetLevel(1);
		// An existing WagerManager is reused, so wager state can carry over from other tests.
		WagerManager wagers = WagerManager.Instance ?? new GameObject("WagerManager").AddComponent<WagerManager>();
		var cases = new (string hat, bool win, int change)[] { ("normal", false, -100), ("fedora", false, 0), ("normal", true, 100) };
		foreach (var c in cases)
		{
			WearHat(c.hat);
			// Each case walks the screens in play order: title, then game, then reward. Currency
			// and stake are set before "Game Started".
			EventManager.DispatchEvent("Present Screen", new GameEventInfo("Title Screen"));
			Data.AddSaveData("currency", 1000);
			wagers.WagerAmount = 100;
			EventManager.DispatchEvent("Game Started");
			EventManager.DispatchEvent("Present Screen", new GameEventInfo("Game Screen"));
			// One gem makes the run's score non-zero, so the score is visibly added on top of the
			// stake result.
			Collect("Gem", 1);
			if (c.win)
			{
				foreach (string loot in new[] { "Gem", "Cash", "Piggy", "Egg" })
					Collect(loot, 10);
				EventManager.DispatchEvent("Player Distance Changed", new GameEventInfo("1000"));
				Assert.True(wagers.CurrentWager.IsComplete);
			}
			// The score is read before the reward screen because it is part of the expected total.
			// For example, a loss with "normal" expects 1000 + score - 100.
			int score = s_score.CurrentScore;
			EventManager.DispatchEvent("Present Screen", new GameEventInfo("Reward Screen"));
			Assert.Equal(1000 + score + c.change, s_score.TotalLoot);
		}
	}

	[Fact]
	public void CoinsNeverGoBelowZeroAndTheDeltaTextIsSigned()
	{
		GameObject label = new GameObject("Coins Change");
		Text text = label.AddComponent<Text>();
		CoinText coinText = label.AddComponent<CoinText>();
		// With the delta flag set, the label shows the signed change rather than the balance.
		Field(typeof(CoinText), "m_isDeltaText").SetValue(coinText, true);

		List<string> deltas = new List<string>();
		GameEvent listener = info => deltas.Add(info.message);
		EventManager.AddListener("Inventory Updated", listener);
		// Adding the negated balance plus 30 leaves exactly 30 whatever the balance was, so the
		// delta is "+30".
		Inventory.UpdateCoins(-Inventory.Coins.Value + 30);
		Assert.Equal("+30", text.text);
		Inventory.UpdateCoins(-50);
		EventManager.RemoveListener("Inventory Updated", listener);
		Assert.Equal(0, Inventory.Coins);
		// Taking 50 from 30 stops the balance at 0, but the dispatched message and the label still
		// carry the full "-50".
		Assert.Equal("-50", deltas[deltas.Count - 1]);
		Assert.Equal("-50", text.text);
		EventManager.DispatchEvent("Inventory Updated", new GameEventInfo("0"));
		Assert.Equal(string.Empty, text.text);

		// A label without the delta flag shows the total with a thousands separator, here 0 +
		// 1234.
		Text total = new GameObject("Coins").AddComponent<Text>();
		total.gameObject.AddComponent<CoinText>();
		Inventory.UpdateCoins(1234);
		EventManager.DispatchEvent("Inventory Updated");
		Assert.Equal("1,234", total.text);
	}

	[Fact]
	public void HatCostIsZeroWhenFreeOrBoughtHalvedOnceAndHalvedAgainInABonusRound()
	{
		// Every flag is cleared first and again at the end because saved data outlives each test.
		string[] flags = { "freeHats", "halfPriceHats", "BonusRound", "SSBJ01IAP13_purchased" };
		// A factory is used because a new item reads the free and purchased flags when it is made.
		Func<HatItemData> fedora = () => new HatItemData("fedora", "the dons fedora", 5000, string.Empty, "SSBJ01IAP13", 5);
		foreach (string flag in flags)
			Data.AddSaveData(flag, false);
		Assert.Equal(5000, fedora().Cost);

		Data.AddSaveData("halfPriceHats", true);
		HatItemData half = fedora();
		half.UpdateCostForDiscount();
		Assert.Equal(2500, half.Cost);
		var prices = (Dictionary<string, int>)Field(typeof(OnlineHatData), "_hatPrices").GetValue(OnlineHatData.Instance);
		prices["fedora_price"] = 4000;
		// The downloaded price of 4000 replaces the base before halving, giving 2000. The entry is
		// removed straight away, and the 2000 that follows shows the price was taken up when the
		// event fired.
		EventManager.DispatchEvent("Hat Data Downloaded");
		prices.Remove("fedora_price");
		Assert.Equal(2000, half.Cost);
		Data.AddSaveData("BonusRound", true);
		// No event comes between setting BonusRound and reading Cost, so Cost applies the second
		// halving when it is read: 2000 becomes 1000.
		Assert.Equal(1000, half.Cost);

		foreach (string free in new[] { "freeHats", "SSBJ01IAP13_purchased" })
		{
			Data.AddSaveData(free, true);
			Assert.Equal(0, fedora().Cost);
			Data.AddSaveData(free, false);
		}
		foreach (string flag in flags)
			Data.AddSaveData(flag, false);
	}

	[Fact]
	public void ANewWagerReleasesTheWagersItReplaces()
	{
		WagerManager wagers = WagerManager.Instance ?? new GameObject("WagerManager").AddComponent<WagerManager>();
		var listeners = (Dictionary<string, List<Delegate>>)Field(typeof(EventManager), "listeners").GetValue(null);
		// The distance key may be absent, so it is looked up with TryGetValue. The collision key
		// is read directly after a wager has been set.
		Func<int> count = () => listeners["Loot Collision With Player"].Count + (listeners.TryGetValue("Player Distance Changed", out var distance) ? distance.Count : 0);
		wagers.SetNewWager();
		int before = count();
		for (int i = 0; i < 10; i++)
			wagers.SetNewWager();
		// Ten replacements leave the count unchanged, so each new wager removes the listeners of
		// the one before.
		Assert.Equal(before, count());
	}

	[Fact]
	public void LootPacksAreValuedByTheFirstCodeTheyContain()
	{
		OnlineLootData.lootPackOneValue = 1;
		OnlineLootData.lootPackTwoValue = 2;
		OnlineLootData.lootPackThreeValue = 3;
		// The expected values are 1, 2 and 3 for the three packs, and 0 for a code that matches
		// none of them.
		Assert.Equal(1, OnlineLootData.GetValueForPack("SSBJ01IAP0807"));
		Assert.Equal(2, OnlineLootData.GetValueForPack("SSBJ01IAP0908"));
		Assert.Equal(3, OnlineLootData.GetValueForPack("SSBJ01IAP09"));
		Assert.Equal(0, OnlineLootData.GetValueForPack("SSBJ01IAP10"));
	}

	[Fact]
	public void AHazardInTheRunnersPathKillsHimWhileTheGameIsActiveOnly()
	{
		GameObject runner = new GameObject("Character");
		runner.tag = "Player";
		runner.AddComponent<CharacterMovement>();
		runner.AddComponent<CharacterHealth>().characterRenderer = new[] { runner.AddComponent<Renderer>() };
		runner.AddComponent<Animation>();
		runner.AddComponent<Collider>();
		GameObject hazard = new GameObject("Hazard");
		// The hazard starts 3 units along x from the runner.
		hazard.transform.position = new Vector3(3f, 0f, 0f);
		hazard.AddComponent<ObstacleCollision>();
		hazard.AddComponent<Collider>();
		GameButton touch = new GameObject("Touch Area").AddComponent<GameButton>();

		List<string> calls = new List<string>();
		CoreEvent hit = () => calls.Add("hit");
		CoreEvent killed = () => calls.Add("killed");
		EventManager.AddListener("Obstacle Collision With Player", hit);
		EventManager.AddListener("Player Killed", killed);
		EventManager.DispatchEvent("Game Started");
		((IPointerDownHandler)touch).OnPointerDown(new PointerEventData());
		Engine.Run(1f);
		// Sorting drops the order of the two events, which the test does not check.
		calls.Sort();
		Assert.Equal(new[] { "hit", "killed" }, calls);

		calls.Clear();
		EventManager.DispatchEvent("Game Started");
		((IPointerUpHandler)touch).OnPointerUp(new PointerEventData());
		// With the touch released and the runner placed on the hazard, half a second passes
		// without a hit or a kill.
		runner.transform.position = hazard.transform.position;
		Engine.Run(0.5f);
		EventManager.RemoveListener("Obstacle Collision With Player", hit);
		EventManager.RemoveListener("Player Killed", killed);
		Assert.Empty(calls);
	}

	[Fact]
	public void MusicFadesToTheLastToggleOfTheSoundSetting()
	{
		SoundManager sound = new GameObject("SoundManager").AddComponent<SoundManager>();
		sound.backGroundAudio = sound.gameObject.AddComponent<AudioSource>();
		sound.soundEffects = sound.stoppedEffects = new GameObject("Effects").AddComponent<AudioSource>();
		sound.stoppedSounds = new AudioClip[1];
		Settings.Instance.SoundEnabled = true;
		Engine.Run(1.5f);
		// Sound is off for only half a second before it comes back on, and after 1.5 s the volume
		// must be back at 1.
		Settings.Instance.SoundEnabled = false;
		Engine.Run(0.5f);
		Settings.Instance.SoundEnabled = true;
		Engine.Run(1.5f);
		Assert.Equal(1f, sound.backGroundAudio.volume);
		// Sound is turned off at the end because Settings.Instance is shared with later tests.
		Settings.Instance.SoundEnabled = false;
	}

	[Fact]
	public void RoomsShowTheChosenLadderAndSpikePolesPlayAtTheirRandomSpeed()
	{
		GameObject room = new GameObject("Room");
		GameObject ladder = new GameObject("LADDER");
		GameObject normal = new GameObject("NORMAL");
		ladder.transform.parent = normal.transform.parent = room.transform;
		room.AddComponent<Room>().ShowLadder = true;

		// The spike pole is given a runner, and one is created only when no character instance
		// exists yet.
		if (CharacterMovement.characterInstance == null)
			new GameObject("Runner").AddComponent<CharacterMovement>();
		UpperSpikePole pole = new GameObject("Spike Pole").AddComponent<UpperSpikePole>();
		pole.childAnimation = pole.gameObject.AddComponent<Animation>();
		Engine.Run(0.1f);
		Assert.True(ladder.activeSelf);
		Assert.False(normal.activeSelf);
		// The "active" clip must play at the pole's rail speed.
		Assert.Equal(pole.railSpeed, pole.childAnimation["active"].speed);
		UnityEngine.Object.Destroy(room);
		UnityEngine.Object.Destroy(pole.gameObject);
	}

	[Fact]
	public void ADestroyedContinuePanelNoLongerShowsTheScore()
	{
		GameObject panel = new GameObject("Continue Panel");
		// The object stays inactive while the private fields are set. Unity defers Awake and
		// OnEnable until activation, so the panel sees its text and button when it wakes.
		panel.SetActive(false);
		ContinuePanel continuePanel = panel.AddComponent<ContinuePanel>();
		Text score = panel.AddComponent<Text>();
		Field(typeof(ContinuePanel), "m_currentScoreText").SetValue(continuePanel, score);
		Field(typeof(ContinuePanel), "m_endGameButton").SetValue(continuePanel, panel.AddComponent<Button>());
		panel.SetActive(true);
		EventManager.DispatchEvent("Modal Dismissed");
		Assert.Equal("Your score is " + s_score.CurrentScore, score.text);
		UnityEngine.Object.Destroy(panel);
		// Destroy takes effect only after a frame, so engine time runs before the events that must
		// no longer reach the panel.
		Engine.Run(0.1f);
		score.text = string.Empty;
		EventManager.DispatchEvent("Modal Dismissed");
		EventManager.DispatchEvent("Present Screen", new GameEventInfo("Kill Screen"));
		Assert.Empty(score.text);
	}

	[Fact]
	public void EventsPassNullWithoutInfoAndChangesDuringADispatchCountFromTheNext()
	{
		List<string> calls = new List<string>();
		// second is still null when first's lambda is made. The closure reads the variable only
		// when it runs, after second is assigned.
		GameEvent second = null;
		CoreEvent first = null;
		first = () =>
		{
			calls.Add("first");
			EventManager.RemoveListener("Rule Event", second);
			EventManager.AddListener("Rule Event", (GameEvent)(info => calls.Add("added")));
		};
		second = info => calls.Add(info == null ? "null" : info.message);
		EventManager.AddListener("Rule Event", first);
		EventManager.AddListener("Rule Event", second);
		EventManager.DispatchEvent("Rule Event");
		// second still runs in the dispatch that removed it and gets null, since no info was
		// passed. The listener added during that dispatch does not run until the next one.
		Assert.Equal(new[] { "first", "null" }, calls);
		calls.Clear();
		EventManager.RemoveListener("Rule Event", first);
		EventManager.DispatchEvent("Rule Event", new GameEventInfo("x"));
		// In the next dispatch only the added listener runs, because second was removed and first
		// was removed before it.
		Assert.Equal(new[] { "added" }, calls);
	}
}
