/*
 * Holds game-wide state: shop catalogs from DataProvider, the fixed order in which items unlock,
 * difficulty numbers, month lengths, and progress values stored in PlayerPrefs. Awake loads the
 * catalogs first because the unlock table reads from them. It then keeps a single tagged instance
 * alive across scene loads and picks the current difficulty from TotalDaysCount. Pausing works
 * through Time.timeScale, and OnDestroy sets the singleton's quitting flag once no tagged instance
 * remains.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameManager : Singleton<GameManager>
{
    public enum GameMode
    {
        CareerMode,
        TimerMode,
        MakerMode
    }

    public enum DifficultyLevel
    {
        Training,
        BeginnerLevel,
        MidLevel,
        AdvancedLevel
    }

    public bool isNewItemUnlocked = false;

    public bool isParticleShown = false;
    public int trainingdays;
    public int beginnerDays;
    public int midLevelDays;
    public int advanceLevelDays;

    public int numOfTrays;
    public int numOfburgers;
    public int numOfadons;
    public int currTargetTimerMode;
    public int currScoreTimerMode;


    
    public int[] numOfDaysToUnlockItems;
    public int[]  itemsToUnlockIndex;
    public string[] itemsNames;


    
    public Dictionary<DifficultyLevel, int> levelDifficultySets;
    public Dictionary<string, BaseItem> burgershop_itemsList;
    public Dictionary<string, BaseItem> burgershop_adonsList;
    public Dictionary<int, BaseItem> itemsToUnlock;
    public List<int> daysInMonths;
    public Player player;
    public bool isPaused;
    public bool isSoundPaused;
    public GameMode gameMode;
    public DifficultyLevel currDifficultyLevel;

    /// <summary>
    /// Setting Time.timeScale to 0 freezes time-scaled motion and makes Time.deltaTime 0, so
    /// SoundManager's fade also stalls until UnPauseGame restores 1.
    /// </summary>
    public void PauseGame()
    {
        isPaused = true;
        Time.timeScale = 0;
     
        
    }

    public void UnPauseGame()
    {
        isPaused = false;
        Time.timeScale = 1;
    }


    // Use this for initialization
    void Awake()
    {
        // Must run before the unlock table is built, since the indexer lookups below throw
        // KeyNotFoundException on a missing id.
        GetData();
        

        // Unlock order alternates add-ons and items: key 0 is add-on 1, key 1 is item 4, and so on
        // up to key 12 for add-on 6. Items 1 to 3 are absent, and DataProvider always leaves them
        // unlocked.
        itemsToUnlock = new Dictionary<int, BaseItem>();
        itemsToUnlock.Add(0, burgershop_adonsList["1"]);
        itemsToUnlock.Add(1, burgershop_itemsList["4"]);
        itemsToUnlock.Add(2, burgershop_itemsList["5"]);
        itemsToUnlock.Add(3, burgershop_adonsList["2"]);
        itemsToUnlock.Add(4, burgershop_itemsList["6"]);
        itemsToUnlock.Add(5, burgershop_itemsList["7"]);
        itemsToUnlock.Add(6, burgershop_adonsList["3"]);
        itemsToUnlock.Add(7, burgershop_itemsList["8"]);
        itemsToUnlock.Add(8, burgershop_adonsList["4"]);
        itemsToUnlock.Add(9, burgershop_itemsList["9"]);
        itemsToUnlock.Add(10, burgershop_adonsList["5"]);
        itemsToUnlock.Add(11, burgershop_itemsList["10"]);
        itemsToUnlock.Add(12, burgershop_adonsList["6"]);


        // One fixed number per difficulty level, rising from 4 for Training to 19 for
        // AdvancedLevel.
        levelDifficultySets = new Dictionary<DifficultyLevel, int>();
        levelDifficultySets.Add(DifficultyLevel.Training, 4);
        levelDifficultySets.Add(DifficultyLevel.BeginnerLevel, 11);
        levelDifficultySets.Add(DifficultyLevel.MidLevel, 16);
        levelDifficultySets.Add(DifficultyLevel.AdvancedLevel, 19);

        // Twelve month lengths for a non-leap year, January first.
        daysInMonths = new List<int>();
        daysInMonths.Add(31);
        daysInMonths.Add(28);
        daysInMonths.Add(31);
        daysInMonths.Add(30);
        daysInMonths.Add(31);
        daysInMonths.Add(30);
        daysInMonths.Add(31);
        daysInMonths.Add(31);
        daysInMonths.Add(30);
        daysInMonths.Add(31);
        daysInMonths.Add(30);
        daysInMonths.Add(31);

        // A second object tagged GameManager marks this one as a duplicate. Destroy only takes
        // effect at the end of the frame, so the rest of Awake still runs on the duplicate.
        if (GameObject.FindGameObjectsWithTag("GameManager").Length > 1)
        {
            Destroy(this.gameObject);
        }
        else
            DontDestroyOnLoad(this.gameObject);


        Singleton<GameManager>.Instance.isSoundPaused = false;

        // These are strict comparisons against the inspector thresholds. With trainingdays 5,
        // beginnerDays 15 and midLevelDays 30, a TotalDaysCount of 15 stays BeginnerLevel and 16
        // gives MidLevel. On a fresh install this reads 1.
        if (TotalDaysCount > midLevelDays)
            currDifficultyLevel = DifficultyLevel.AdvancedLevel;
        else if (TotalDaysCount > beginnerDays)
            currDifficultyLevel = DifficultyLevel.MidLevel;
        else if (TotalDaysCount > trainingdays)
            currDifficultyLevel = DifficultyLevel.BeginnerLevel;
        else
            currDifficultyLevel = DifficultyLevel.Training;
    }



    private void GetData()
    {
        burgershop_itemsList = DataProvider.GetBurgerShop_ItemsData();
        burgershop_adonsList = DataProvider.GetBurgerShop_AdonsData();
    }

    #region Prefs Section
    /// <summary>
    /// Stored as an int; any nonzero value reads as true.
    /// </summary>
    public bool firstSessionPlayed
    {
        get
        {
            return PlayerPrefs.GetInt("FirstSessionPlayed", 0) == 0 ? false : true;
        }
        set
        {
            PlayerPrefs.SetInt("FirstSessionPlayed", value == false ? 0 : 1);
        }
    }

    /// <summary>
    /// Each progress getter below first writes its default when the key is missing, so reading a
    /// value also creates it. CurrentMonth starts at 1.
    /// </summary>
    public int CurrentMonth
    {
        get
        {
            if (!PlayerPrefs.HasKey("CurrentMonth"))
            {
                PlayerPrefs.SetInt("CurrentMonth", 1);
            }

            return PlayerPrefs.GetInt("CurrentMonth");
        }
        set
        {
            PlayerPrefs.SetInt("CurrentMonth", value);
        }
    }

    public int CurrentDayIndex
    {
        get
        {
            if (!PlayerPrefs.HasKey("CurrentDayIndex"))
            {
                PlayerPrefs.SetInt("CurrentDayIndex", 1);
            }


            return PlayerPrefs.GetInt("CurrentDayIndex");
        }
        set
        {
            PlayerPrefs.SetInt("CurrentDayIndex", value);
        }
    }

    public int TotalDaysCount
    {
        get
        {
            if (!PlayerPrefs.HasKey("TotalDaysCount"))
            {
                PlayerPrefs.SetInt("TotalDaysCount", 1);
            }


            return PlayerPrefs.GetInt("TotalDaysCount");
        }
        set
        {
            PlayerPrefs.SetInt("TotalDaysCount", value);
        }
    }

    /// <summary>
    /// Career mode defaults to a target of 30 here and a timer of 60 below.
    /// </summary>
    public int CareerModeTarget
    {
        get
        {
            if (!PlayerPrefs.HasKey("CareerModeTarget"))
            {
                PlayerPrefs.SetInt("CareerModeTarget", 30);
            }


            return PlayerPrefs.GetInt("CareerModeTarget");
        }
        set
        {
            PlayerPrefs.SetInt("CareerModeTarget", value);
        }
    }

    public int CareerModeTimer
    {
        get
        {
            if (!PlayerPrefs.HasKey("CareerModeTimer"))
            {
                PlayerPrefs.SetInt("CareerModeTimer", 60);
            }


            return PlayerPrefs.GetInt("CareerModeTimer");
        }
        set
        {
            PlayerPrefs.SetInt("CareerModeTimer", value);
        }
    }

    /// <summary>
    /// Defaults to 0, the first key of itemsToUnlock.
    /// </summary>
    public int UnlockItemIndex
    {
        get
        {
            if (!PlayerPrefs.HasKey("UnlockItemIndex"))
            {
                PlayerPrefs.SetInt("UnlockItemIndex", 0);
            }


            return PlayerPrefs.GetInt("UnlockItemIndex");
        }
        set
        {
            PlayerPrefs.SetInt("UnlockItemIndex", value);
        }
    }

    /// <summary>
    /// Timer mode defaults to a target of 50 here and a timer of 40 below.
    /// </summary>
    public int TimerModeTarget
    {
        get
        {
            if (!PlayerPrefs.HasKey("TimerModeTarget"))
            {
                PlayerPrefs.SetInt("TimerModeTarget", 50);
            }


            return PlayerPrefs.GetInt("TimerModeTarget");
        }
        set
        {
            PlayerPrefs.SetInt("TimerModeTarget", value);
        }
    }

    public int TimerModeTimer
    {
        get
        {
            if (!PlayerPrefs.HasKey("TimerModeTimer"))
            {
                PlayerPrefs.SetInt("TimerModeTimer", 40);
            }


            return PlayerPrefs.GetInt("TimerModeTimer");
        }
        set
        {
            PlayerPrefs.SetInt("TimerModeTimer", value);
        }
    }

    public int TimerModeWins
    {
        get
        {
            if (!PlayerPrefs.HasKey("TimerModeWins"))
            {
                PlayerPrefs.SetInt("TimerModeWins", 0);
            }


            return PlayerPrefs.GetInt("TimerModeWins");
        }
        set
        {
            PlayerPrefs.SetInt("TimerModeWins", value);
        }
    }

    #endregion
    #region OnDestroy Section
    public void OnDestroy()
    {
        // Tells the singleton base that the application is quitting once no object tagged
        // GameManager is found; FindGameObjectsWithTag returns only active objects.
        if (GameObject.FindGameObjectsWithTag("GameManager").Length < 1)
        {
            Singleton<GameManager>.applicationIsQuitting = true;
        }

    }
    #endregion
}
