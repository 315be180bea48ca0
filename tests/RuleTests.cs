/*
 * These tests drive the game through the GameTest helpers. Load seeds saved values and reloads,
 * ShowScoreBoard ends a round with a score and a target, and Tap and Wait feed input and time.
 * Order and ServeOrder read and complete the current tray. Asserts then read the Manager or the
 * scene. Where sounds are checked, an Output call whose result is thrown away comes just before
 * the action, so the next Output holds only that action's lines.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Mode = GameManager.GameMode;
using Level = GameManager.DifficultyLevel;

/// <summary>The rules and error paths that the parts of the game rest on.</summary>
public class RuleTests : GameTest
{
    [Fact]
    public void WinSkipsEverySeventhDayIndexAndRollsTheMonthOver()
    {
        // A win from day index 6 is expected to land on 8, so index 7 is never reached.
        Load(("CurrentDayIndex", 6));
        ShowScoreBoard(Mode.CareerMode, 30, 30);
        Assert.Equal((8, 1), (Manager.CurrentDayIndex, Manager.CurrentMonth));
        // Day 28 is the month's last, so a win wraps to day 1 and month 2 becomes 3.
        Load(("CurrentDayIndex", 28), ("CurrentMonth", 2));
        ShowScoreBoard(Mode.CareerMode, 30, 30);
        Assert.Equal((1, 3), (Manager.CurrentDayIndex, Manager.CurrentMonth));
    }

    [Fact]
    public void WinSetsTheDifficultyFromTheNewTotalAtEachThreshold()
    {
        // Each pair is the saved total before the win and the level expected after it: 3 stays
        // Training, 4 to 10 give Beginner, 11 to 15 give Mid, and 16 gives Advanced.
        var cases = new[] { (3, Level.Training), (4, Level.BeginnerLevel), (10, Level.BeginnerLevel), (11, Level.MidLevel), (15, Level.MidLevel), (16, Level.AdvancedLevel) };
        foreach (var (total, level) in cases)
        {
            Load(("TotalDaysCount", total));
            ShowScoreBoard(Mode.CareerMode, 30, 30);
            Assert.Equal(level, Manager.currDifficultyLevel);
        }
    }

    [Fact]
    public void TargetsRiseAfterWinsAndTheTenthDayGivesTheCareerRoundFiveSecondsMore()
    {
        // A win from total 9 makes the tenth day, so the career target goes from 40 to 42 and the
        // timer is expected at 65.
        Load(("TotalDaysCount", 9), ("CareerModeTarget", 40));
        ShowScoreBoard(Mode.CareerMode, 40, 40);
        Assert.Equal((42, 65), (Manager.CareerModeTarget, Manager.CareerModeTimer));
        Load();
        // Score 49 under target 50 is a loss and leaves the target at 50, while 50 meets it and
        // raises it to 73.
        ShowScoreBoard(Mode.TimerMode, 49, 50);
        Assert.Equal(50, Manager.TimerModeTarget);
        ShowScoreBoard(Mode.TimerMode, 50, 50);
        Assert.Equal(73, Manager.TimerModeTarget);
    }

    [Fact]
    public void AWinUnlocksAtMostOneItem()
    {
        // Winning the tenth day unlocks add-on 1 but leaves item 4 locked.
        Load(("TotalDaysCount", 10));
        ShowScoreBoard(Mode.CareerMode, 30, 30);
        Assert.Equal(1, Manager.UnlockItemIndex);
        Assert.False(Manager.burgershop_adonsList["1"].isLocked);
        Assert.True(Manager.burgershop_itemsList["4"].isLocked);
    }

    [Fact]
    public void ScoreboardRoundsCashAndCoinsDown()
    {
        Load();
        ShowScoreBoard(Mode.CareerMode, 25, 100);
        // The wait lets the scoreboard finish counting, so the texts hold the final truncated
        // values.
        Wait(3);
        Assert.Equal(("18", "7"), (Text("Cash"), Text("Coins")));
    }

    [Fact]
    public void WrongFirstTapHighlightsAndALaterOneTrashesBothRestartingTheOrder()
    {
        Load();
        Tap("Play", "Career", "Play");
        Wait(2);
        // The first layer of every order is "1", which is why the hand hint sits on that button.
        var (layers, _) = Order();
        Assert.True(Button("1").transform.Find("hand").gameObject.activeSelf);
        Output();
        // The second layer tapped first is wrong, and it only plays a sound and flashes the bottom
        // bun hint.
        Tap(layers[1]);
        Assert.Contains("sound: wrongOptionSound", Output());
        Assert.True(Find("BottomBunHint").GetComponent<TweenAlpha>().isPlaying);
        // One right layer, then a wrong one: both are trashed, and the hint returns to the first
        // layer.
        Tap("1", "2");
        Assert.Contains("sound: trashSound", Output());
        Assert.True(Button("1").transform.Find("hand").gameObject.activeSelf);
        Wait(0.3f);
        Assert.Empty(Children(Find("Burger")));
        // Trashing keeps the same order, so serving it still scores one point per layer.
        Assert.Equal(layers, Order().layers);
        ServeOrder();
        Wait(1);
        Assert.Equal(layers.Count.ToString(), Text("Score"));
    }

    [Fact]
    public void CreatorCapsTheStackAtTwentyOneLayersAndTheTopBunClosesIt()
    {
        Load(("TotalDaysCount", 5));
        Tap("Play", "Creator", "1");
        // The bottom bun plus 20 taps fills 21 layers, so the next tap is refused.
        for (int i = 1; i < 21; i++) Tap("3");
        Output();
        Tap("3");
        Assert.Contains("sound: wrongOptionSound", Output());
        Assert.Equal(21, Children(Find("Burger")).Count);
        // The top bun is the 22nd child, and it closes ingredients 1 to 12 while drink 13 stays
        // open.
        Tap("2");
        Assert.Equal(22, Children(Find("Burger")).Count);
        Assert.All(Enumerable.Range(1, 12), i => Assert.False(Button(i.ToString()).GetComponent<Button>().Tappable));
        Assert.True(Button("13").GetComponent<Button>().Tappable);
        // Five drink taps leave four drinks, the most a tray holds.
        Tap("13", "13", "13", "13", "13");
        Assert.Equal(4, Children(Find("Drinks")).Count);
        // Five deletes remove the four drinks and the top bun, so "2" can close the stack again at
        // 22.
        for (int i = 0; i < 5; i++) Tap("Delete");
        Tap("2");
        Assert.Equal(22, Children(Find("Burger")).Count);

        // A drink taken off a short stack under its top bun leaves the ingredients closed.
        for (int i = 0; i < 20; i++) Tap("Delete");
        Tap("2", "13", "Delete");
        Assert.False(Button("3").GetComponent<Button>().Tappable);
    }

    [Fact]
    public void ATraysDrinksScoreTwoWhicheverListIsFinishedLast()
    {
        foreach (string mode in new[] { "Career", "Timer" })
        {
            // Long timers keep the round from ending while trays are served until one asks for
            // drinks.
            Load(("TotalDaysCount", 12), ("UnlockItemIndex", 1), ("CareerModeTimer", 900), ("TimerModeTimer", 900));
            PlayerPrefs.SetString("1_burgershop_adon", "False");
            Tap("Play", mode);
            if (mode == "Career") Tap("Play");
            Wait(6);
            int points = 0;
            while (Order().drinks.Count == 0)
            {
                points += ServeOrder();
                Wait(1);
            }
            var (layers, drinks) = Order();
            // Drinks go first here, so the layers finish last, and the two drinks still add 2
            // points.
            Tap(drinks.ToArray());
            Tap(layers.ToArray());
            Wait(1);
            Assert.Equal((points + layers.Count + 2).ToString(), Text("Score"));
            Assert.Equal(1, Manager.numOfadons);
        }
    }

    [Fact]
    public void OrdersDrawEveryUnlockedDrinkAndSetAndDrinksTakeTheSlotsOfTheirLayout()
    {
        Load(("TotalDaysCount", 5), ("UnlockItemIndex", 2), ("CareerModeTimer", 900));
        PlayerPrefs.SetString("1_burgershop_adon", "False");
        PlayerPrefs.SetString("2_burgershop_adon", "False");
        Tap("Play", "Career", "Play");
        Wait(2);
        // Drink x positions for each count; no order has three drinks.
        var expected = new Dictionary<int, float[]> { { 1, new[] { 0f } }, { 2, new[] { -30f, 30f } }, { 4, new[] { -90f, -30f, 30f, 90f } } };
        var seen = new HashSet<int>();
        var drinksOrdered = new HashSet<string>();
        // Trays are served until all three counts and both unlocked drinks have been seen, capped
        // at 100.
        for (int tray = 0; tray < 100 && (seen.Count < 3 || drinksOrdered.Count < 2); tray++)
        {
            List<string> drinks = Order().drinks;
            drinksOrdered.UnionWith(drinks);
            ServeOrder();
            if (drinks.Count > 0)
            {
                Assert.Equal(expected[drinks.Count], Children(Find("Drinks")).Select(go => go.transform.localPosition.x));
                seen.Add(drinks.Count);
            }
            Wait(1);
        }
        Assert.Equal(3, seen.Count);
        Assert.Equal(new[] { "13", "14" }, drinksOrdered.OrderBy(name => name));

        // The timer round orders from every drink and every set; 400 trays miss one by chance less than once in a million.
        Load(("TotalDaysCount", 5));
        Tap("Play", "Timer");
        Wait(6);
        var sets = new HashSet<string>();
        drinksOrdered.Clear();
        // Trays are served until 19 sets and 6 drinks have been seen, capped at 400.
        for (int tray = 0; tray < 400 && (sets.Count < 19 || drinksOrdered.Count < 6); tray++)
        {
            sets.Add(OrderSet().name);
            drinksOrdered.UnionWith(Order().drinks);
            ServeOrder();
            Wait(1);
        }
        Assert.Equal(19, sets.Count);
        Assert.Equal(6, drinksOrdered.Count);
    }

    [Fact]
    public void ADuplicateGameManagerDestroysItself()
    {
        Load();
        GameManager original = Manager;
        var duplicate = new GameObject("GameManager");
        duplicate.tag = "GameManager";
        // The object is inactive when the component is added, so the component's Awake waits until
        // SetActive(true), after the tag is set.
        duplicate.SetActive(false);
        duplicate.AddComponent<GameManager>();
        duplicate.SetActive(true);
        Wait(Engine.FrameTime);
        // A destroyed Unity object converts to false, so this checks that the duplicate removed
        // itself.
        Assert.False(duplicate);
        Assert.Same(original, GameManager.Instance);
    }

    [Fact]
    public void ReachingDayFiveOpensTheModesWithConfettiOnce()
    {
        // A win from total 4 reaches day five.
        Load(("TotalDaysCount", 4));
        Tap("Play");
        ShowScoreBoard(Mode.CareerMode, 30, 30);
        WaitUntil(() => Find("Continue").activeSelf);
        Output();
        Tap("Continue");
        Assert.Equal(GameNavigationController.GameState.ModeSelection, State);
        Assert.True(Find("Confetti").activeSelf);
        Assert.Contains("sound: celebrationSound", Output());
        Assert.Equal(1f, Button("Timer").GetComponent<UITexture>().alpha);
        Assert.False(Button("Background").GetComponent<Collider>().enabled);
        // Popping back to mode selection hides the confetti, so it is only shown after that first
        // Continue.
        GameNavigationController.Instance.PopMenuToState(GameNavigationController.GameState.ModeSelection);
        Wait(Engine.FrameTime);
        Assert.False(Find("Confetti").activeSelf);
        Tap("Creator");
        Assert.Equal(GameNavigationController.GameState.MakerMode, State);
    }
}
