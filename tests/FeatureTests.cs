using System.Linq;
using UnityEngine;
using Xunit;
using State = GameNavigationController.GameState;

/// <summary>One test for each part of the game, played through the start's scene and taps.</summary>
public class FeatureTests : GameTest
{
    /// <summary>
    /// Loading the scene alone starts the menu music; the store link is checked by prefix only.
    /// </summary>
    [Fact]
    public void MainMenuPlaysMusicOpensTheStoreAndTheModes()
    {
        Load();
        Assert.Contains("sound: gameBGSound", Output());
        Tap("RateUs");
        Assert.Contains("open url: market://details?id=", Output());
        Tap("Play");
        Assert.Equal(State.ModeSelection, State);
    }

    /// <summary>
    /// The default TotalDaysCount is 1, so these two modes start locked.
    /// </summary>
    [Fact]
    public void ModeScreenBeforeDayFiveDimsTimerAndCreatorAndShowsTheHint()
    {
        Load();
        Tap("Play");
        foreach (string mode in new[] { "Timer", "Creator" })
        {
            Assert.Equal(0.5f, Button(mode).GetComponent<UITexture>().alpha);
            Assert.False(Button(mode).GetComponent<Collider>().enabled);
        }
        // This tap lands on a button whose collider is off; the state must stay put and the hint
        // must play instead.
        Tap("Timer");
        Assert.Equal(State.ModeSelection, State);
        Assert.True(Find("Hint").GetComponent<TweenPosition>().isPlaying);
        Assert.False(Button("Background").GetComponent<Collider>().enabled);
        // The background stays untappable while the hint shows and comes back within 2.8 s.
        Wait(2.8f);
        Assert.True(Button("Background").GetComponent<Collider>().enabled);
        Tap("Career");
        Assert.Equal(State.CalenderScene, State);
    }

    [Fact]
    public void CalendarShowsTheDateAndPlayOpensTheCareerRound()
    {
        Load(("CurrentDayIndex", 9), ("CurrentMonth", 2));
        Tap("Play", "Career");
        Assert.Equal("Day 9, Month 2", Text("Date"));
        Tap("Play");
        Assert.Equal(State.CareerMode, State);
    }

    [Fact]
    public void CareerRoundScoresAFinishedTrayAndEndsAtTheScoreboard()
    {
        Load(("TotalDaysCount", 5), ("UnlockItemIndex", 1));
        // An add-on is unlocked by storing "False" under its key, the same form the catalogue
        // writes.
        PlayerPrefs.SetString("1_burgershop_adon", "False");
        Tap("Play", "Career", "Play");
        Assert.Equal("Day  5", Text("Day"));
        Wait(2);
        // At UnlockItemIndex 1, item "6" is not out yet; it is the one index 2 unlocks.
        Assert.False(Button("6").activeSelf);
        int points = ServeOrder();
        // One second lets the tray leave and the score update.
        Wait(1);
        Assert.Equal(points.ToString(), Text("Score"));
        Assert.Empty(Children(Find("Burger")));
        Assert.NotEmpty(Order().layers);
        // Once the expression shows, the round is over and a further tray must leave the score
        // unchanged.
        WaitUntil(() => Find("Expression").activeSelf);
        Assert.Equal("Oops..\n\nSo Close", Text("Expression"));
        ServeOrder();
        Wait(1);
        Assert.Equal(points.ToString(), Text("Score"));
        WaitUntil(() => State == State.ScoreBoard);
        Wait(2);
        Assert.Equal("x 1", Text("Trays"));
        // Which label holds the count depends on numOfadons.
        Assert.Equal("x 1", Manager.numOfadons == 1 ? Text("AddOns") : Text("Burgers"));
    }

    [Fact]
    public void TimerRoundCountsDownThenAddsATraysPointsToTheClock()
    {
        Load(("TotalDaysCount", 5));
        Tap("Play", "Timer");
        var shown = new System.Collections.Generic.List<string>();
        for (int i = 0; i < 60; i++)
        {
            Wait(0.1f);
            // A label is recorded only when it differs from the last one, so each countdown step
            // appears once.
            if (Find("Go").activeSelf && shown.LastOrDefault() != Text("Go")) shown.Add(Text("Go"));
        }
        Assert.Equal(new[] { "3", "2", "1", "GO!" }, shown);
        Gameplay_Burger round = Screen<Gameplay_Burger>();
        int before = round.currCountdownValue;
        int points = ServeOrder();
        Wait(1);
        Assert.Equal("+" + points, Text("AddedTime"));
        // The clock keeps ticking through the wait, so up to two seconds may already be gone.
        Assert.InRange(round.currCountdownValue, before + points - 2, before + points);
        WaitUntil(() => Find("Expression").activeSelf);
        ServeOrder();
        Wait(1);
        Assert.Equal(points.ToString(), Text("Score"));
    }

    [Fact]
    public void CreatorTakesTheBottomBunFirstUndoesAndServes()
    {
        Load(("TotalDaysCount", 5));
        Tap("Play", "Creator");
        // Drains earlier output so the asserts below see only what the taps produce.
        Output();
        // No layer goes on before the bottom bun.
        Tap("3");
        Assert.Contains("sound: wrongOptionSound", Output());
        Assert.Empty(Children(Find("Burger")));
        Tap("Bell");
        Assert.True(Button("1").GetComponent<Button>().Tappable);
        // "13" is a drink, so it lands under Drinks and the burger holds two layers.
        Tap("1", "5", "13");
        Assert.Equal(2, Children(Find("Burger")).Count);
        // The first Delete takes the drink and the second takes "5".
        Tap("Delete", "Delete");
        Assert.Equal(new[] { "1" }, Children(Find("Burger")).Select(go => go.GetComponent<UITexture>().mainTexture.name));
        Assert.Empty(Children(Find("Drinks")));
        Tap("Bell");
        Assert.True(Find("Tray").GetComponent<TweenPosition>().isPlaying);
        Wait(1);
        Assert.Empty(Children(Find("Burger")));
    }

    [Fact]
    public void ScoreboardReplaysALossAndMovesTheCareerOnAfterAWin()
    {
        Load(("TotalDaysCount", 3), ("CareerModeTarget", 3), ("CareerModeTimer", 5));
        Tap("Play", "Career", "Play");
        WaitUntil(() => State == State.ScoreBoard);
        WaitUntil(() => Find("Replay").activeSelf);
        Assert.True(Find("Cross").activeSelf);
        Assert.Equal(3, Manager.TotalDaysCount);
        Tap("Replay");
        Assert.Equal(State.CareerMode, State);
        Wait(2);
        ServeOrder();
        WaitUntil(() => State == State.ScoreBoard);
        Assert.Equal((2, 4, 5, 1), (Manager.CurrentDayIndex, Manager.TotalDaysCount, Manager.CareerModeTarget, Manager.UnlockItemIndex));
        Assert.False(Manager.burgershop_adonsList["1"].isLocked);
        WaitUntil(() => Find("Continue").activeSelf);
        Assert.True(Find("NewRecord").activeSelf);
        Tap("Continue");
        Assert.Equal(State.CalenderScene, State);
    }

    [Fact]
    public void NewItemScreenShowsTheUnlockAndContinuesToTheRound()
    {
        Load(("UnlockItemIndex", 2));
        Manager.isNewItemUnlocked = true;
        Tap("Play", "Career", "Play");
        Assert.Equal(State.NewItem, State);
        Assert.Equal("Tomato", Text("ItemName"));
        Assert.Equal("6", Find("Item").GetComponent<UITexture>().mainTexture.name);
        Tap("Continue");
        Assert.Equal(State.CareerMode, State);
        Assert.False(Manager.isNewItemUnlocked);
    }

    [Fact]
    public void CatalogueOpensThreeItemsAndKeepsUnlocksOneWay()
    {
        PlayerPrefs.DeleteAll();
        var items = DataProvider.GetBurgerShop_ItemsData();
        // With prefs cleared, only the first three items start unlocked.
        Assert.Equal(new[] { false, false, false, true, true, true, true, true, true, true }, items.Values.Select(i => i.isLocked));
        Assert.All(DataProvider.GetBurgerShop_AdonsData().Values, a => Assert.True(a.isLocked));
        // An unlock is written as "False", and locking again writes nothing back.
        items["4"].isLocked = false;
        items["4"].isLocked = true;
        Assert.Equal("False", PlayerPrefs.GetString("4_burgershop_item"));
        Assert.False(DataProvider.GetBurgerShop_ItemsData()["4"].isLocked);
        // Items and add-ons use separate keys, so item "4" leaves add-on "4" locked.
        Assert.True(DataProvider.GetBurgerShop_AdonsData()["4"].isLocked);
    }

    [Fact]
    public void GameStateHasItsDefaultsAndPauseStopsTheCountdown()
    {
        Load();
        Assert.Equal((1, 1, 1, 30, 60, 0), (Manager.CurrentMonth, Manager.CurrentDayIndex, Manager.TotalDaysCount, Manager.CareerModeTarget, Manager.CareerModeTimer, Manager.UnlockItemIndex));
        Assert.Equal((50, 40, 0), (Manager.TimerModeTarget, Manager.TimerModeTimer, Manager.TimerModeWins));
        Assert.Equal(GameManager.DifficultyLevel.Training, Manager.currDifficultyLevel);
        Tap("Play", "Career", "Play");
        // Three seconds lets the start countdown finish and the round clock run.
        Wait(3);
        GameplayCareerMode round = Screen<GameplayCareerMode>();
        int left = round.currCountdownValue;
        Scene.Find("GameManager").SendMessage("PauseGame");
        Wait(5);
        Assert.Equal(left, round.currCountdownValue);
        Scene.Find("GameManager").SendMessage("UnPauseGame");
        Wait(5);
        // A tick may fall on either side of the five seconds.
        Assert.InRange(round.currCountdownValue, left - 5, left - 4);
        Load(("TotalDaysCount", 12));
        // Loading total 12 alone already gives MidLevel.
        Assert.Equal(GameManager.DifficultyLevel.MidLevel, Manager.currDifficultyLevel);
    }

    [Fact]
    public void SoundKeepsMusicAndLoopsOnTheirSourcesAndMutesOnlyTheMain()
    {
        Load();
        SoundManager sound = SoundManager.Instance;
        AudioSource main = sound.GetComponent<AudioSource>();
        Output();
        sound.PlayBackgroundSound();
        sound.PlayRunningOutofTimeSound();
        sound.PlayRunningOutofTimeSound();
        sound.PlayBurgerItemSound(2);
        // Background music and a second running-out-of-time call add no lines, and argument 2 is
        // logged as 3.
        Assert.Equal("sound: runningOutofTimeSound\nsound: burgerItemsSounds 3\n", Output());
        sound.PlayBlenderSound();
        Assert.Equal(sound.blenderSound, sound.inGameLoopAudioSource.clip);
        // The main source fades to about half within a second, then stops and resets to full
        // volume.
        sound.StopOneShotGameLoop();
        Wait(1);
        Assert.InRange(main.volume, 0.4f, 0.6f);
        Wait(1.1f);
        Assert.Equal((false, 1f), (main.isPlaying, main.volume));
        Output();
        // Muting silences only the main source, so the click is dropped while the salt pour still
        // plays.
        sound.PlayMuteSound();
        sound.PlayButtonClickSound();
        sound.PlaySaltPourSound();
        sound.PlayUnMuteSound();
        sound.PlayButtonClickSound();
        Assert.Equal("sound: saltPourSound\nsound: buttonClickSound\n", Output());
    }

    /// <summary>
    /// SendMessage reaches this private method and records that the dough finished.
    /// </summary>
    private class ToolWatcher : MonoBehaviour
    {
        public bool done;

        private void ToolApplyDone()
        {
            done = true;
        }
    }

    [Fact]
    public void DoughGrowsWithEachTouchToOneAndAHalfThenFinishes()
    {
        Load();
        GameObject dough = Scene.Find("Dough"), piece = Scene.Find("DoughPiece");
        ToolWatcher watcher = dough.AddComponent<ToolWatcher>();
        Collider col = piece.GetComponent<Collider>();
        var other = new GameObject("Other").AddComponent<BoxCollider>();
        // A trigger from another collider is sent first; the counts below show it is not taken as
        // a touch.
        dough.SendMessage("OnTriggerEnter", other);
        for (int i = 0; i < 5; i++)
        {
            dough.SendMessage("OnTriggerEnter", col);
            // Each wait lets one growth step run before the next touch.
            Wait(1);
        }
        Assert.Equal(1.5f, piece.transform.localScale.x, 4);
        Assert.True(col.enabled);
        Assert.False(watcher.done);
        // The sixth touch keeps the scale, turns the piece's collider off and sends ToolApplyDone.
        dough.SendMessage("OnTriggerEnter", col);
        Assert.Equal(1.5f, piece.transform.localScale.x, 4);
        Assert.False(col.enabled);
        Assert.True(watcher.done);
    }
}
