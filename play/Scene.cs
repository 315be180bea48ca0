/*
 * Builds the whole game scene in code and serves the command loop's taps and screen prints. Load
 * creates the inactive root objects, fills the managers' fields and gives GameNavigationController
 * one inactive prefab per screen. It then switches the roots on and runs two frames, so the main
 * menu is up and started. Tap and Describe work only inside the navigation's current panel, which
 * Objects walks depth first. The screen builders share Child, Label, Image and MakeButton.
 * MakeButton aims every button at the top object of its tree, so a tap sends the button's method
 * to that screen's panel component.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

/// <summary>
/// The game's scene, built in code as the engine would load it: the managers, the navigation with
/// one inactive prefab per screen, and the dough tool. Objects are built inactive, their fields set,
/// then activated. Pictures are blank textures named by number: 1 bottom bun, 2 top bun, 3-12 the
/// fillings (catalogue items 1-10), 13-18 the add-ons (catalogue add-ons 1-6).
/// </summary>
public static class Scene
{
    /// <summary>
    /// Entry 0 holds no picture, so number n names picture n; for example PictureNames[3] is Patty
    /// and PictureNames[13] is Cola.
    /// </summary>
    public static readonly string[] PictureNames = { "", "Bottom bun", "Top bun", "Patty", "Cheese", "Lettuce", "Tomato", "Onion", "Pickles", "Bacon", "Egg", "Mushrooms", "Chicken", "Cola", "Lemonade", "Orange juice", "Milkshake", "Iced tea", "Coffee" };

    /// <summary>
    /// Root objects by name, filled by Root and read by Find and by the activation step of Load;
    /// objects inside screens are not in it, so Find gives null for them.
    /// </summary>
    private static readonly Dictionary<string, GameObject> roots = new Dictionary<string, GameObject>();

    /// <summary>Builds the scene and runs its first frames, up to the main menu's Start.</summary>
    public static void Load()
    {
        // Only the name table is cleared here, so a second Load replaces every entry with the
        // newly built roots.
        roots.Clear();
        GameObject managerObject = Root("GameManager");
        managerObject.tag = "GameManager";
        GameManager manager = managerObject.AddComponent<GameManager>();
        manager.trainingdays = 4;
        manager.beginnerDays = 11;
        manager.midLevelDays = 16;
        manager.advanceLevelDays = 19;
        manager.numOfDaysToUnlockItems = new[] { 3, 5, 7, 9, 11, 13, 15, 17, 19, 21, 23, 25, 27 };
        manager.itemsToUnlockIndex = new[] { 13, 6, 7, 14, 8, 9, 15, 10, 16, 11, 17, 12, 18 };
        // Derived through PictureNames from itemsToUnlockIndex, so the names keep its order and
        // count of 13: index 13 gives Cola, 6 gives Tomato, 14 gives Lemonade.
        manager.itemsNames = manager.itemsToUnlockIndex.Select(i => PictureNames[i]).ToArray();

        GameObject soundObject = Root("SoundManager");
        SoundManager sound = soundObject.AddComponent<SoundManager>();
        sound.inGameLoopAudioSource = soundObject.AddComponent<AudioSource>();
        // Each public AudioClip field of SoundManager gets a clip named after the field. Each
        // AudioClip[] field gets 12 such clips for burgerItemsSounds and 6 for any other, so
        // played sounds print as names like "burgerItemsSounds 3".
        foreach (FieldInfo f in typeof(SoundManager).GetFields())
        {
            if (f.FieldType == typeof(AudioClip)) f.SetValue(sound, new AudioClip { name = f.Name });
            if (f.FieldType == typeof(AudioClip[]))
                f.SetValue(sound, Enumerable.Range(1, f.Name == "burgerItemsSounds" ? 12 : 6).Select(i => new AudioClip { name = f.Name + " " + i }).ToArray());
        }

        GameObject navigationObject = Root("Screens");
        // The order must follow GameState, since the navigation picks panels[(int)state]: MainMenu
        // at 0, ModeSelection 1, Calendar 2, the three rounds 3 to 5, ScoreBoard 6, NewItem 7.
        navigationObject.AddComponent<GameNavigationController>().panels = new[] {
            MainMenu(), ModeScreen(), Calendar(), Round<GameplayCareerMode>("CareerMode"), Round<Gameplay_Burger>("TimerMode"),
            Round<GameplayBurgerCreator>("MakerMode"), ScoreBoardScreen(), NewItemScreen() };

        // The dough tool is given the piece, which carries a box collider, and the dough object
        // itself; both are roots, so the call command can reach them by name.
        GameObject piece = Root("DoughPiece");
        piece.AddComponent<BoxCollider>();
        GameObject dough = Root("Dough");
        DoughController tool = dough.AddComponent<DoughController>();
        tool.colName = piece;
        tool.objToNotify = dough;

        // Switched on only after every field above is set, so each component finds its references
        // filled when it first runs.
        foreach (string name in new[] { "GameManager", "SoundManager", "Screens", "DoughPiece", "Dough" }) roots[name].SetActive(true);
        // In the first frame GameNavigationController.Start pushes the main menu and activates a
        // fresh copy. That copy's Start waits for the second frame, because Frame gathers its
        // behaviours once at its beginning.
        Engine.Advance(2 * Engine.FrameTime);
    }

    public static GameObject Find(string name)
    {
        return roots.TryGetValue(name, out GameObject found) ? found : null;
    }

    public static GameObject CurrentPanel
    {
        get { return GameNavigationController.Instance.CurrentPanel; }
    }

    /// <summary>
    /// Taps the button of that name on the current screen: the button when it can be tapped, else
    /// the screen's Background button when that can be, else nothing; then one frame passes. False
    /// when there is no such button.
    /// </summary>
    public static bool Tap(string name)
    {
        // Inactive objects are walked too, so a hidden button is still found by name and can then
        // fall through to Background.
        List<Button> buttons = Objects(CurrentPanel).Select(go => go.GetComponent<Button>()).Where(b => b != null).ToList();
        Button button = buttons.Find(b => b.name == name);
        if (button == null) return false;
        // A named button that cannot be tapped, because it is inactive or its collider is off,
        // passes the tap to a tappable Background on the same screen. If there is none, button
        // becomes null and nothing is sent, yet a frame still passes and the result is true.
        if (!button.Tappable) button = buttons.Find(b => b.name == "Background" && b.Tappable);
        // The tapped button's object goes along as the message argument.
        if (button != null) button.target.SendMessage(button.method, button.gameObject);
        Engine.Advance(Engine.FrameTime);
        return true;
    }

    /// <summary>The object and all below it, depth first.</summary>
    public static IEnumerable<GameObject> Objects(GameObject top)
    {
        // Parent before its children, children in transform order; inactive objects are yielded
        // too and callers filter them.
        yield return top;
        for (int i = 0; i < top.transform.childCount; i++)
            foreach (GameObject go in Objects(top.transform.GetChild(i).gameObject)) yield return go;
    }

    /// <summary>The current screen: its state, each visible label and picture, and its buttons.</summary>
    public static string Describe()
    {
        // The first line is the state on top of the navigation stack, such as "== MainMenu".
        var text = new StringBuilder("== " + GameNavigationController.Instance.CurrentState + "\n");
        var buttons = new List<string>();
        foreach (GameObject go in Objects(CurrentPanel).Where(go => go.activeInHierarchy))
        {
            UIWidget widget = go.GetComponent<UIWidget>();
            // A label shows its text in quotes, with line breaks turned to spaces. A texture shows
            // its picture's name in brackets. Anything else, and a texture with no picture, gives
            // an empty string.
            string shown = widget is UILabel label ? "\"" + label.text.Replace("\n", " ") + "\"" : widget is UITexture picture && picture.mainTexture ? "[" + picture.mainTexture.name + "]" : "";
            // Length over 2 drops empty labels, whose quotes alone are two characters. Fully
            // transparent widgets are dropped too, as are those placed 1000 or more units off
            // centre vertically, like the Hint label parked at y -1000.
            if (shown.Length > 2 && widget.alpha > 0 && Math.Abs(go.transform.localPosition.y) < 1000)
            {
                text.Append("  " + Path(go) + ": " + shown);
                if (widget.alpha < 1) text.Append(" (alpha " + widget.alpha.ToString("0.##", CultureInfo.InvariantCulture) + ")");
                if (go.GetComponent<UITweener>() is UITweener tween && tween.isPlaying) text.Append(" (moving)");
                text.Append("\n");
            }
            Button button = go.GetComponent<Button>();
            // Only active objects get here, so "(off)" marks a button whose collider is disabled.
            if (button != null) buttons.Add(button.Tappable ? button.name : button.name + "(off)");
        }
        return text + "  buttons: " + string.Join(" ", buttons);
    }

    private static string Path(GameObject go)
    {
        Transform parent = go.transform.parent;
        // Paths are relative to the current screen and stop at its direct child, giving names such
        // as Order1/burger/filling.
        return parent.gameObject == CurrentPanel ? go.name : Path(parent.gameObject) + "/" + go.name;
    }

    private static GameObject Root(string name)
    {
        var go = new GameObject(name);
        // Roots start inactive, so none of their components runs before Load has set its fields.
        go.SetActive(false);
        roots[name] = go;
        return go;
    }

    private static GameObject Screen<T>(string name, out T screen) where T : BasePanel
    {
        var go = new GameObject(name);
        // Prefabs stay inactive, and since Engine runs only active behaviours, only the copies the
        // navigation activates ever start.
        go.SetActive(false);
        screen = go.AddComponent<T>();
        return go;
    }

    private static GameObject Child(GameObject parent, string name, bool active = true)
    {
        var go = new GameObject(name);
        // A child of an inactive screen stays inactive in the hierarchy whatever this flag says,
        // until the screen is switched on.
        go.SetActive(active);
        go.transform.parent = parent.transform;
        return go;
    }

    private static Texture Picture(string name)
    {
        // Pictures come from the items folder by name, such as items/13 or items/tick.
        return Resources.Load<Texture>("items/" + name);
    }

    private static UILabel Label(GameObject parent, string name, string text, bool active = true)
    {
        UILabel label = Child(parent, name, active).AddComponent<UILabel>();
        label.text = text;
        return label;
    }

    private static UITexture Image(GameObject parent, string name, string picture, bool active = true)
    {
        UITexture image = Child(parent, name, active).AddComponent<UITexture>();
        // A null picture leaves the image blank, and Describe skips it until game code gives it a
        // texture.
        image.mainTexture = picture == null ? null : Picture(picture);
        return image;
    }

    private static GameObject MakeButton(GameObject parent, string name, string method)
    {
        GameObject go = Child(parent, name);
        go.AddComponent<BoxCollider>();
        Button button = go.AddComponent<Button>();
        button.method = method;
        // Walks up to the topmost ancestor, which during building is the screen object with its
        // panel component, however deep the button sits.
        for (button.target = parent; button.target.transform.parent != null; ) button.target = button.target.transform.parent.gameObject;
        return go;
    }

    private static T Tween<T>(GameObject go, float duration = 1) where T : UITweener
    {
        T tween = go.AddComponent<T>();
        tween.duration = duration;
        return tween;
    }

    private static GameObject MainMenu()
    {
        GameObject root = Screen("MainMenu", out MainMenu_Burger menu);
        MakeButton(root, "Play", "PlayBtnClicked");
        MakeButton(root, "RateUs", "RateUsBtnClicked");
        MakeButton(root, "MoreFun", "MorefunBtnClicked");
        menu.deviceID = Child(root, "DeviceID").AddComponent<UIInput>();
        return root;
    }

    private static GameObject ModeScreen()
    {
        GameObject root = Screen("ModeSelection", out ModeSelection modes);
        // Background's collider is handed to ModeSelection. It is also the button Tap falls back
        // to when a named one here cannot be tapped.
        modes.backgroundCol = MakeButton(root, "Background", "BtnPressed").GetComponent<Collider>();
        MakeButton(root, "Career", "CareerModeClicked");
        modes.timeModeBtn = MakeButton(root, "Timer", "TimeModeClicked");
        modes.timeModeBtn.AddComponent<UITexture>().mainTexture = Picture("timer");
        modes.creatorModeBtn = MakeButton(root, "Creator", "BurgerModeClicked");
        modes.creatorModeBtn.AddComponent<UITexture>().mainTexture = Picture("creator");
        modes.textPopup = Label(root, "Hint", "Reach career day 5 to open this mode").gameObject;
        TweenPosition popup = Tween<TweenPosition>(modes.textPopup);
        // The hint starts 1000 below the centre, where Describe hides it. The tween runs from
        // there to the default zero, so playing it forward brings the hint into view.
        popup.from = modes.textPopup.transform.localPosition = new Vector3(0, -1000, 0);
        // Confetti starts inactive and is left for ModeSelection to switch on.
        modes.confettiParticle = Image(root, "Confetti", "confetti", false).gameObject;
        return root;
    }

    private static GameObject Calendar()
    {
        GameObject root = Screen("Calendar", out CalenderScene calendar);
        // Left empty here; CalenderScene.Start writes the day and month into it.
        calendar.dayLb = Label(root, "Date", "");
        MakeButton(root, "Play", "PlayBtnClicked");
        return root;
    }

    /// <summary>The career, timer and creator rounds: each gets the objects that its fields name.</summary>
    private static GameObject Round<T>(string name) where T : BasePanel
    {
        GameObject root = Screen(name, out T round);
        // A field is filled only when T declares a public field of that name, and make runs only
        // then, so objects for fields a round lacks are never built.
        Func<string, Func<object>, bool> set = (field, make) => {
            FieldInfo f = typeof(T).GetField(field);
            if (f != null) f.SetValue(round, make());
            return f != null;
        };
        set("timerLb", () => { UILabel l = Label(root, "Timer", ""); Tween<TweenScale>(l.gameObject, 0.3f).to = new Vector3(1.3f, 1.3f, 1); return l; });
        set("dayLb", () => Label(root, "Day", ""));
        set("goalLb", () => Label(root, "Goal", ""));
        set("targetLb", () => Label(root, "Target", ""));
        set("scoreLb", () => { UILabel l = Label(root, "Score", "0"); Tween<TweenScale>(l.gameObject, 0.3f); return l; });
        set("scoreAddLb", () => Fading(Label(root, "ScoreAdd", "")));
        set("addedtimeLb", () => Fading(Label(root, "AddedTime", "")));
        set("goLb", () => { UILabel l = Label(root, "Go", "", false); Tween<TweenScale>(l.gameObject); Tween<TweenAlpha>(l.gameObject).to = 0; return l; });
        set("endServiceLb", () => Label(root, "EndService", "End of service", false));
        set("timeoutLb", () => Label(root, "TimeOut", "Time out", false));
        set("expressionLb", () => Label(root, "Expression", "", false));
        set("transparentImage", () => { UITexture t = Image(root, "Overlay", "overlay"); Tween<TweenAlpha>(t.gameObject, 0.5f).to = 0; return t.gameObject; });
        // Whichever of these highlight fields T has gets its own faded picture: TopBunHint for
        // highlightImage2, BottomBunHint for the others.
        foreach (string field in new[] { "highlightImage", "highlightedImage", "highlightImage1", "highlightImage2" })
            set(field, () => Fading(Image(root, field == "highlightImage2" ? "TopBunHint" : "BottomBunHint", "highlight")).gameObject);
        set("burgerSets", () => Enumerable.Range(0, 19).Select(i => Order(root, i)).ToArray());
        set("availableItems", () => Enumerable.Range(3, 10).Select(i => Picture(i.ToString())).ToArray());
        set("availableAdons", () => Enumerable.Range(13, 6).Select(i => Picture(i.ToString())).ToArray());
        set("tray", () => { GameObject t = Child(root, "Tray"); Tween<TweenPosition>(t).to = new Vector3(900, 0, 0); return t; });
        set("burger", () => { GameObject b = Shrinking(Child(root, "Burger")); b.AddComponent<Animation>(); return b; });
        set("adonsParent", () => Shrinking(Child(root, "Drinks")));
        set("itemTxt", () => Image(root, "Layer", null, false));
        set("adonsPositions", () => new[] { 1, 2, 4 }.Select(n => Slots(root, n)).ToArray());
        set("coinParticles", () => Child(root, "Coins", false));
        set("ticks", () => Enumerable.Range(1, 3).Select(i => Image(root, "Tick" + i, "tick", false).gameObject).ToArray());
        // Eighteen item buttons are always built, named 1 to 18 after their pictures. Buttons 1-12
        // (the two buns and the fillings) send IngredientsItemClicked, and 13-18 (the add-ons)
        // send AdonsItemClicked. So burgerItems below holds buttons 3-12, and adonsItems holds
        // 13-18.
        GameObject[] buttons = Enumerable.Range(1, 18).Select(i => MakeButton(root, i.ToString(), i <= 12 ? "IngredientsItemClicked" : "AdonsItemClicked")).ToArray();
        // Only the ingredient buttons get a hand picture, hidden at first.
        foreach (GameObject b in buttons.Take(12)) Image(b, "hand", "hand", false);
        set("itemsColliders", () => buttons.Select(b => b.GetComponent<Collider>()).ToArray());
        set("burgerItems", () => buttons.Skip(2).Take(10).ToArray());
        set("adonsItems", () => buttons.Skip(12).ToArray());
        // Bell and Delete are built only for a round whose class has a public BellBtnClicked
        // method; Delete goes by the same check.
        if (typeof(T).GetMethod("BellBtnClicked") != null)
        {
            MakeButton(root, "Bell", "BellBtnClicked");
            MakeButton(root, "Delete", "DeleteBtnClicked");
        }
        return root;
    }

    private static T Fading<T>(T widget) where T : UIWidget
    {
        // The widget starts invisible. Its alpha tween keeps the default from of 1 and ends at 0,
        // so playing it shows the widget fully, then fades it while it rises 40 units. The scale
        // tween stays one to one unless game code changes it.
        widget.alpha = 0;
        Tween<TweenAlpha>(widget.gameObject).to = 0;
        Tween<TweenPosition>(widget.gameObject).to = new Vector3(0, 40, 0);
        Tween<TweenScale>(widget.gameObject);
        return widget;
    }

    private static GameObject Shrinking(GameObject go)
    {
        // A quarter second to shrink from the default full scale to nothing and to fade from alpha
        // 1 to 0.
        Tween<TweenScale>(go, 0.25f).to = Vector3.zero;
        Tween<TweenAlpha>(go, 0.25f).to = 0;
        return go;
    }

    /// <summary>
    /// Burger set i: the buns "1" and "2", one to four fillings under "burger", and under "drinks"
    /// none in the training sets 0-3, else 1, 2 or 4.
    /// </summary>
    private static GameObject Order(GameObject root, int i)
    {
        // Sets are named Order1 to Order19 and hidden until the round shows one.
        GameObject set = Child(root, "Order" + (i + 1), false);
        Tween<TweenScale>(Image(set, "1", "1").gameObject);
        GameObject fillings = Child(set, "burger");
        // For i = 5: 1 + 5 % 4 = 2 fillings; i = 3 gives 4, i = 4 gives 1.
        for (int k = 0; k < 1 + i % 4; k++) Tween<TweenScale>(Image(fillings, "filling", null).gameObject);
        Tween<TweenScale>(Image(set, "2", "2").gameObject);
        GameObject drinks = Child(set, "drinks");
        // Sets 0-3 get no drinks; otherwise i % 3 picks 1, 2 or 4, so i = 4 gets 2, i = 5 gets 4
        // and i = 6 gets 1.
        for (int k = 0; k < (i < 4 ? 0 : new[] { 1, 2, 4 }[i % 3]); k++) Tween<TweenScale>(Image(drinks, "drink", null).gameObject);
        return set;
    }

    private static GameObject Slots(GameObject root, int count)
    {
        // One hidden layout for each add-on count of 1, 2 or 4.
        GameObject layout = Child(root, "Slots" + count, false);
        // Slots are 60 apart and centred on zero: for count 4, x is -90, -30, 30 and 90; for count
        // 1, just 0.
        for (int k = 0; k < count; k++) Image(layout, "Slot" + (k + 1), null).transform.localPosition = new Vector3(60 * k - 30 * (count - 1), 0, 0);
        return layout;
    }

    private static GameObject ScoreBoardScreen()
    {
        GameObject root = Screen("ScoreBoard", out ScoreBoard board);
        board.trayCountLb = Label(root, "Trays", "");
        board.burgerCountLb = Label(root, "Burgers", "");
        board.adonsCountLb = Label(root, "AddOns", "");
        board.cashLb = Label(root, "Cash", "");
        board.coinsLb = Label(root, "Coins", "");
        board.targetLb = Label(root, "Target", "");
        board.moneyLb = Label(root, "Money", "");
        board.newrecordTxt = Label(root, "NewRecord", "New record", false).gameObject;
        board.goodjobTxt = Label(root, "GoodJob", "Good job", false).gameObject;
        board.tick = Image(root, "Tick", "tick", false).gameObject;
        board.cross = Image(root, "Cross", "cross", false).gameObject;
        board.conffetiParticle = Image(root, "Confetti", "confetti", false).gameObject;
        board.replayBtn = MakeButton(root, "Replay", "ReplayBtnClicked");
        // Replay starts inactive, and this screen has no Background, so tapping it does nothing
        // until it is switched on.
        board.replayBtn.SetActive(false);
        board.continueBtn = MakeButton(root, "Continue", "ContinueBtnClicked");
        // Continue starts inactive too, so a tap on it sends nothing until it is switched on.
        board.continueBtn.SetActive(false);
        return root;
    }

    private static GameObject NewItemScreen()
    {
        GameObject root = Screen("NewItem", out NewItem screen);
        screen.itemNameLb = Label(root, "ItemName", "");
        // Starts without a picture, so Describe leaves it out until a texture is set.
        screen.unlockedItem = Image(root, "Item", null);
        MakeButton(root, "Continue", "ContinuedButtonClicked");
        return root;
    }
}
