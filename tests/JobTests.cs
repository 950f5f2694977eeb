/*
 * Game tests written with xUnit. Each test drives the game through a Session using text commands
 * such as click, press, release, wait and show, and asserts on the output lines that Do and Until
 * return. Save data is read back with Session.SaveData from the session's SaveFolder. Tests that
 * check persistence dispose the first Session, then open a second one on the same folder. The
 * online-data test runs a small HTTP proxy on loopback in a background thread, and it passes that
 * proxy's address in when it builds the Session.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Xunit;

/// <summary>One test a job of the game, each through the example as the program joins it.</summary>
public class JobTests
{
	[Fact]
	public void StartShowsTitleWithCoinsLastScoreAnAdAndTheUpgradeNoticeOnce()
	{
		string folder;
		using (Session game = new Session())
		{
			folder = game.SaveFolder;
			// Until returns the output up to the first line containing the given text, so the
			// title's lines can be checked here.
			string shown = game.Until("Screen: Title Screen");
			Assert.Contains("Coins: 0", shown.Split('\n'));
			Assert.Contains("Last Score: 0", shown.Split('\n'));
			Assert.Contains("Dialog: Upgrade Dialog", shown);
			Assert.Contains("Advertising: interstitial loaded", game.All.ToString());
		}
		// Reopening on the first session's folder starts from its saved data, and the upgrade
		// dialog must not come back.
		using (Session again = new Session(folder))
		{
			Assert.DoesNotContain("Dialog: Upgrade Dialog", again.Until("Screen: Title Screen"));
		}
	}

	[Fact]
	public void HoldingTheTouchAreaRunsAndReleasingStops()
	{
		using (Session game = new Session())
		{
			game.Do("click Play Button");
			Assert.Contains("Screen: Game Screen", game.Do("show"));
			// Holding the touch area for 13 waited seconds has to get the runner far enough to
			// spawn the room at x = 80.
			string run = game.Do("press Touch Area") + game.Do("wait 13");
			Assert.Contains("Spawning room at: (80.0, 0.0, 0.0)", run);
			// After the release, 10 more seconds must pass without any room spawning, and the stop
			// sound must play.
			string stopped = game.Do("release Touch Area") + game.Do("wait 10");
			Assert.Contains("AudioSource Stopped Audio: play stopped", stopped);
			Assert.DoesNotContain("Spawning room", stopped);
		}
	}

	[Fact]
	public void RoomsAreSpawnedAheadAndObstaclesAreSpawnedClearedAndReused()
	{
		using (Session game = new Session(a_events: "Obstacle Clear Increment", a_sceneOn: "Player Killed"))
		{
			string run = game.PlayUntilKilled();
			Assert.Contains("Spawning room at: (40.0, 0.0, 0.0)", run);
			Assert.Contains("Spawning room at: (80.0, 0.0, 0.0)", run);
			// A laser mount that is cleared more often than its clone is put into the scene must
			// have been cleared, taken back and placed again.
			int sewerClears = Session.Count(run, "event Obstacle Clear Increment: ObstacleCleared in SewerLaserMount(Clone)");
			int sewerLasers = Session.Count(run, "scene SewerLaserMount(Clone)");
			Assert.True(sewerLasers > 0 && sewerClears > sewerLasers, run);
		}
	}

	[Fact]
	public void ClearsSpawnLootByStreakRaiseXPAndTheSixthBringsABomb()
	{
		using (Session game = new Session(a_events: "Obstacle Cleared;Loot Collision With Player;Bomb Collision With Player"))
		{
			string run = game.PlayUntilKilled();
			string[] events = run.Split('\n').Where(l => l.StartsWith("event ")).ToArray();
			// The first loot picked up is always a gem; the other kinds only need to turn up at
			// some point in the run.
			Assert.Equal("event Loot Collision With Player: Gem(Clone)", events.First(l => l.Contains("Loot")));
			foreach (string loot in new[] { "Cash", "Piggy", "Egg" })
				Assert.Contains("event Loot Collision With Player: " + loot + "(Clone)", run);
			int bomb = Array.FindIndex(events, l => l.Contains("Bomb Collision"));
			// FindIndex gives -1 when no bomb hit happened, and bomb > 0 fails in that case; at
			// least six Obstacle Cleared events must come before the first bomb.
			Assert.True(bomb > 0 && events.Take(bomb).Count(l => l.StartsWith("event Obstacle Cleared")) >= 6, run);
			game.EndRun();
			Assert.True((int)Session.SaveData(game.SaveFolder)["TotalXP"] > 500 + 12);
		}
	}

	[Fact]
	public void LootRaisesTheScoreByItsValueAndTheBestIsSaved()
	{
		using (Session game = new Session(a_events: "Score Changed"))
		{
			game.Do("click Play Button");
			game.Do("press Touch Area");
			// The second argument widens the wait, here to 15 seconds, for the first loot to bring
			// the score to 5.
			string run = game.Until("Score: 5", 15f);
			Assert.Contains("event Score Changed: 5", run);
			run += game.Until("Screen: Kill Screen");
			// The saved best score has to equal the highest value that any Score Changed event
			// reported in this run.
			int score = Session.Scores(run).Max();
			Assert.Equal(score, (int)Session.SaveData(game.SaveFolder)["bestScore"]);
		}
	}

	[Fact]
	public void ABombKillsTheRunnerClearsTheRunAndTheLastScoreShowsOnTheTitle()
	{
		using (Session game = new Session(a_events: "Score Changed", a_sceneOn: "Game Ended"))
		{
			string run = game.PlayUntilKilled();
			Assert.Contains("Analytics: Game / Ended", run);
			int score = Session.Scores(run).Last();
			string ended = game.EndRun();
			// After the run ends, no scene line other than a room may still be reported as active.
			Assert.Empty(ActiveClones(ended));
			Assert.Equal(score, (int)Session.SaveData(game.SaveFolder)["lastScore"]);
			game.Until("Screen: Title Screen", 10f);
			game.Do("wait 0.1");
			// "#,0" groups thousands, so 1234 shows as "1,234" and 225 as "225".
			Assert.Contains("Last Score: " + score.ToString("#,0"), game.Do("show"));
		}
	}

	[Fact]
	public void KillScreenShowsTheLinesThenCountsDownFromTenAndEndsAtZero()
	{
		using (Session game = new Session())
		{
			game.PlayUntilKilled();
			Assert.Contains("Caught Line: Caught!", game.Until("Caught Line"));
			Assert.Contains("Loot Line: The loot is dropped", game.Until("Loot Line", 4f));
			string panel = game.Until("Continue Button", 4f);
			Assert.Contains("Continue for   <color=black>10</color>", panel);
			// The countdown starts at 10, and this run always ends with a score of 225.
			Assert.Contains("Current Score: Your score is 225", panel);
			string rest = game.Until("Screen: Reward Screen", 11f);
			Assert.Contains("Continue for   <color=black>10</color> 1", game.All.ToString());
			// Exactly one score submission has to happen between the kill screen and the reward
			// screen.
			Assert.Equal(1, Session.Count(rest, "PlayGameServices: submit score"));
		}
	}

	[Fact]
	public void ContinueForCoinsTakesTenOrOpensTheCoinsDialog()
	{
		using (Session game = new Session())
		{
			game.PlayUntilKilled();
			game.Until("Continue Button");
			game.Do("click Continue Button");
			string shown = game.Do("show");
			Assert.Contains("Dialog: Coins Dialog", shown);
			// The countdown line is kept as it reads when the Coins dialog opens; 2 seconds later
			// the same text must still be shown, so the countdown does not run behind the dialog.
			string frozen = shown.Split('\n').First(l => l.StartsWith("Continue Button:"));
			game.Do("wait 2");
			Assert.Contains(frozen, game.Do("show"));
			game.Do("click Close Button");
			game.Do("wait 0.03");
			// Closing the dialog with no coins restarts the countdown from 10.
			Assert.Contains("Continue Button: Continue for   <color=black>10</color> 10", game.Do("show"));
		}
		using (Session game = new Session(a_paid: true, a_events: "Player Hit Points Changed"))
		{
			game.Do("click Get Coins Button");
			game.Do("click Coins Pack 1");
			game.PlayUntilKilled();
			game.Until("Continue Button");
			Assert.Contains("event Player Hit Points Changed: 0", game.Do("click Continue Button"));
			// Pack 1 is described as 100 coins, and a continue costs 10, so 100 - 10 = 90 coins
			// are saved.
			Assert.Equal(90, (int)Session.SaveData(game.SaveFolder)["coins"]);
			Assert.Contains("Screen: Game Screen", game.Do("show"));
			game.Do("press Touch Area");
			// The continued run carries on from where it stopped, and its next room lies at x =
			// 120.
			Assert.Contains("Spawning room at: (120.0, 0.0, 0.0)", game.Do("wait 12"));
		}
	}

	[Fact]
	public void VideoContinueShowsTheBlockerPlaysTheAdAndTheRunGoesOn()
	{
		using (Session game = new Session())
		{
			game.PlayUntilKilled();
			game.Until("Continue Button");
			string video = game.Do("click Video Continue Button");
			Assert.Contains("Analytics: Dialog / Blocker Dialog", video);
			Assert.Contains("Advertising: rewarded video played to the end", video);
			Assert.Contains("Screen: Game Screen", game.Do("show"));
		}
	}

	[Fact]
	public void EndingAwardsCoinsOnceShowsTheRewardAndReturnsToTheTitleEveryRun()
	{
		using (Session game = new Session(a_events: "Score Changed"))
		{
			int coins = 0;
			int firstScore = 0;
			int firstLootShows = 0;
			for (int run = 1; run <= 2; run++)
			{
				string played = game.PlayUntilKilled();
				int score = Session.Scores(played).Last();
				// Shows are half a second apart: a later run meets its first loot as soon as the first run did.
				string[] lines = played.Split('\n');
				// Counts "Screen: " lines before the first nonzero score event; if there is none,
				// FindIndex gives -1 and Take(-1) yields nothing, so the count is 0.
				int lootShows = lines.Take(Array.FindIndex(lines, l => l.StartsWith("event Score Changed: ") && l != "event Score Changed: 0")).Count(l => l.StartsWith("Screen: "));
				if (run == 1)
				{
					firstScore = score;
					firstLootShows = lootShows;
				}
				Assert.Equal(firstScore, score);
				// The first loot may come up to four shows earlier or later than it did in the
				// first run.
				Assert.InRange(lootShows, firstLootShows - 4, firstLootShows + 4);
				game.EndRun();
				string reward = game.Do("show");
				Assert.Contains("Screen: Reward Screen", reward);
				// Integer division: a score of 225 gives 225 / 100 = 2 reward coins.
				Assert.Contains("Reward Coins: " + score / 100, reward);
				// "0,0" keeps at least two digits, so 7 would read "07", unlike the "#,0" used on
				// the title.
				Assert.Contains("Reward Loot: from " + score.ToString("0,0") + " loot", reward);
				// Coins add up over both runs, and the saved total must match after each one.
				coins += score / 100;
				Assert.Equal(coins, (int)Session.SaveData(game.SaveFolder)["coins"]);
				// The reward screen is still shown after 4.5 seconds and has given way to the
				// title one second later.
				game.Do("wait 4.5");
				Assert.Contains("Screen: Reward Screen", game.Do("show"));
				game.Do("wait 1");
				Assert.Contains("Screen: Title Screen", game.Do("show"));
			}
		}
	}

	[Fact]
	public void BuyingCoinsListsThePacksAndOnlyAPaidPurchaseAddsCoins()
	{
		using (Session game = new Session())
		{
			game.Do("click Get Coins Button");
			string dialog = game.Do("show");
			Assert.Contains("Coins Pack 6 Description: *DEBUG* 100 Coins", dialog);
			Assert.Contains("Coins Pack 1 Description: 100", dialog);
			Assert.Contains("Coins Pack 1 Price: Not Available", dialog);
			Assert.Contains("IAP: purchase coins_250 unpaid", game.Do("click Coins Pack 2"));
			string after = game.Do("show");
			Assert.Contains("Dialog: Coins Dialog", after);
			Assert.Contains("Coins: 0", after.Split('\n'));
		}
		using (Session game = new Session(a_paid: true))
		{
			game.Do("click Get Coins Button");
			game.Do("click Coins Pack 2");
			game.Do("wait 0.1");
			string after = game.Do("show");
			Assert.DoesNotContain("Dialog: Coins Dialog", after);
			Assert.Contains("Coins: 250", after);
		}
	}

	[Fact]
	public void PauseFreezesTimeResumeGoesOnAndQuitAbortsToTheTitle()
	{
		using (Session game = new Session(a_events: "Player Distance Changed", a_sceneOn: "Modal Dismissed;Game Started"))
		{
			game.Do("click Play Button");
			game.Do("press Touch Area");
			game.Do("wait 6");
			game.Do("click Pause Button");
			string quit = game.Do("click Quit Button");
			// Quitting from the pause dialog has to deactivate every laser mount that was placed
			// during the run.
			Assert.Contains("scene SewerLaserMount(Clone) inactive", quit);
			Assert.Empty(ActiveClones(quit).Where(l => l.Contains("Mount")));
			Assert.Contains("Screen: Title Screen", game.Do("show"));
			game.Do("wait 0.1");
			// Starting a new game right after quitting must not place a gem straight away.
			Assert.DoesNotContain("scene Gem", game.Do("click Play Button"));
			game.Do("press Touch Area");
			game.Do("wait 2");
			game.Do("click Pause Button");
			Assert.Contains("Dialog: Pause Dialog", game.Do("show"));
			// While the pause dialog is open, 3 waited seconds bring no distance events; after
			// Resume, one second is enough to bring them back.
			Assert.DoesNotContain("event Player Distance Changed", game.Do("wait 3"));
			game.Do("click Resume Button");
			Assert.DoesNotContain("Dialog: Pause Dialog", game.Do("show"));
			Assert.Contains("event Player Distance Changed", game.Do("wait 1"));
		}
	}

	[Fact]
	public void TheSoundButtonTurnsSoundOffAndOnAndTheSettingIsKept()
	{
		string folder;
		using (Session game = new Session())
		{
			folder = game.SaveFolder;
			// Muted while the music still fades in.
			game.Do("click Sound Button");
			Assert.Contains("AudioSource Background Audio: stop", game.Do("wait 1.5"));
			game.Do("click Play Button");
			game.Do("press Touch Area");
			Assert.DoesNotContain("AudioSource Effects Audio", game.Until("Screen: Kill Screen"));
		}
		using (Session game = new Session(folder))
		{
			game.Until("Screen: Title Screen");
			// The second session reads the muted setting from the folder, so the background track
			// does not start until the Sound button is clicked again.
			Assert.DoesNotContain("AudioSource Background Audio: play", game.All.ToString());
			Assert.Contains("AudioSource Background Audio: play background track", game.Do("click Sound Button"));
		}
	}

	[Fact]
	public void AWagerSetAtTheTitleCompletesInARunAndIsWonAtTheReward()
	{
		using (Session game = new Session(a_events: "Current Wager Complete;Score Changed"))
		{
			string run = game.PlayUntilKilled();
			// Keeps continuing by video, at most eight times, until the wager completes.
			for (int life = 0; life < 8 && !run.Contains("event Current Wager Complete"); life++)
			{
				game.Until("Continue Button");
				game.Do("click Video Continue Button");
				run += game.Do("press Touch Area") + game.Until("Screen: Kill Screen");
			}
			Assert.Contains("event Current Wager Complete", run);
			Assert.Contains("ParticleSystem Confetti: emit 1", run);
			int score = Session.Scores(run).Last();
			game.EndRun();
			Assert.True((int)Session.SaveData(game.SaveFolder)["currency"] > 500 + score);
		}
	}

	[Fact]
	public void SignInFallsBackToAFullSignInAndTheLeaderboardOpens()
	{
		using (Session game = new Session())
		{
			game.Until("Screen: Title Screen");
			string start = game.All.ToString();
			// The failed silent sign-in must be logged before the successful sign-in.
			Assert.True(start.IndexOf("silent sign-in failed") < start.IndexOf("PlayGameServices: signed in"));
			Assert.Contains("PlayGameServices: show leaderboard", game.Do("click Leaderboard Button"));
			game.PlayUntilKilled();
			Assert.Contains("PlayGameServices: submit score", game.EndRun());
		}
	}

	[Fact]
	public void MoreGamesOpensTheStorePage()
	{
		using (Session game = new Session())
		{
			game.Until("Screen: Title Screen");
			Assert.Contains("Application: open http://play.google.com/store/apps/details?id=", game.Do("click More Games Button"));
		}
	}

	[Fact]
	public void OnlineDataServedOnLoopbackIsUsedAndSavedAndDefaultsHoldWithoutIt()
	{
		// Port 0 lets the system pick a free port, which is read back from LocalEndpoint to build
		// the proxy address.
		using (TcpListener proxy = new TcpListener(IPAddress.Loopback, 0))
		{
			proxy.Start();
			// A background thread does not keep the test process alive if Serve is still blocked
			// in AcceptTcpClient.
			Thread server = new Thread(() => Serve(proxy)) { IsBackground = true };
			server.Start();
			using (Session game = new Session(a_proxy: "http://127.0.0.1:" + ((IPEndPoint)proxy.LocalEndpoint).Port, a_events: "Score Changed"))
			{
				game.Do("click Play Button");
				game.Do("press Touch Area");
				// Gems are worth 7 when the served loot file is used, and 5 by default in the
				// session below.
				Assert.Contains("event Score Changed: 7", game.Until("Score: 7", 15f));
				Hashtable saved = Session.SaveData(game.SaveFolder);
				Assert.Equal(7, (int)saved["gem_value"]);
				Assert.True(saved.ContainsKey("poker_price"), game.All.ToString());
				// The hat prices from the served file must also have reached the save data.
				Assert.Equal(1234, (int)saved["poker_price"]);
			}
		}
		using (Session game = new Session(a_events: "Score Changed"))
		{
			// With no proxy the download fails, and the error is logged while play goes on.
			Assert.Contains("Online Game Data Download Error", game.All.ToString());
			game.Do("click Play Button");
			game.Do("press Touch Area");
			Assert.Contains("event Score Changed: 5", game.Until("Score: 5", 15f));
		}
	}

	static string[] ActiveClones(string a_output)
	{
		// Keeps the "scene " lines that end in " active", leaving out rooms.
		return a_output.Split('\n').Where(l => l.StartsWith("scene ") && l.EndsWith(" active") && !l.Contains("Room")).ToArray();
	}

	/// <summary>An HTTP proxy on loopback that serves the two data files by the end of the address.</summary>
	static void Serve(TcpListener a_listener)
	{
		// One element a line, as the files are written: the parsers skip an element that follows another directly.
		const string hats = "<hats>\n<deathcap_price>1</deathcap_price>\n<bulletproof_price>2</bulletproof_price>\n<fedora_price>3</fedora_price>\n<safety_price>4</safety_price>\n<xray_price>5</xray_price>\n<viking_price>6</viking_price>\n<tophat_price>7</tophat_price>\n<irish_price>8</irish_price>\n<crown_price>9</crown_price>\n<poker_price>1234</poker_price>\n</hats>";
		// Each value differs from the game's defaults, so a test can tell that the downloaded data
		// was used.
		const string loot = "<loot>\n<gem_value>7</gem_value>\n<money_value>11</money_value>\n<piggy_value>51</piggy_value>\n<egg_value>151</egg_value>\n<loot_pack_one_value>1</loot_pack_one_value>\n<loot_pack_two_value>2</loot_pack_two_value>\n<loot_pack_three_value>3</loot_pack_three_value>\n</loot>";
		try
		{
			// Serves one connection at a time until disposing the listener makes AcceptTcpClient
			// throw.
			while (true)
			{
				using (TcpClient client = a_listener.AcceptTcpClient())
				using (NetworkStream stream = client.GetStream())
				{
					StreamReader reader = new StreamReader(stream);
					// As a proxy, the request line carries the whole address, so the file name can
					// be found in it.
					string request = reader.ReadLine() ?? string.Empty;
					// Skips the headers up to the blank line; the end of the stream gives null and
					// also stops the loop.
					while (!string.IsNullOrEmpty(reader.ReadLine()))
					{
					}
					// Any other address gets a 404 with an empty body.
					string body = request.Contains("hats.xml") ? hats : request.Contains("loot.xml") ? loot : null;
					string status = body == null ? "404 Not Found" : "200 OK";
					byte[] bytes = Encoding.UTF8.GetBytes(body ?? string.Empty);
					// Content-Length counts the UTF-8 bytes, and Connection: close tells the
					// client not to reuse the socket.
					byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Length: " + bytes.Length + "\r\nConnection: close\r\n\r\n");
					stream.Write(head, 0, head.Length);
					stream.Write(bytes, 0, bytes.Length);
				}
			}
		}
		catch (Exception)
		{
			// The listener was stopped.
		}
	}

	[Fact]
	public void CoinsBestAndLastScoreSurviveARestart()
	{
		string folder;
		int coins;
		using (Session game = new Session())
		{
			folder = game.SaveFolder;
			game.PlayUntilKilled();
			game.EndRun();
			coins = (int)Session.SaveData(folder)["coins"];
		}
		// The save is read once the first session has been disposed and before the restart, so the
		// restart can be compared against it.
		Hashtable saved = Session.SaveData(folder);
		using (Session game = new Session(folder))
		{
			string shown = game.Until("Screen: Title Screen");
			Assert.Contains("Coins: " + coins.ToString("#,0"), shown);
			game.Do("wait 0.1");
			Assert.Contains("Last Score: " + ((int)saved["lastScore"]).ToString("#,0"), game.Do("show"));
			// The best score must not change when the game is simply started again.
			Assert.Equal(saved["bestScore"], Session.SaveData(folder)["bestScore"]);
		}
	}
}
