/*
 * Runs the timed burger mode. After a 3-2-1-GO count it shows a random burger set whose ingredient
 * and add-on slots get random textures. The player must tap the ingredients in order and the
 * add-ons in any order. The live lists itemsInOption and adonsInOption shrink with each correct
 * tap, while their mirror copies keep the full order so a wrong tap can restart it. Each finished
 * order adds its points to both the score label and the countdown, and ShowNextOption deals a new
 * order one second later. When the countdown passes zero, TimeOver and GameOver hand the score to
 * the score board.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class Gameplay_Burger : BasePanel
{
    /// <summary>
    /// This is the first value ShowReadyCounter shows. It counts down through 3, 2 and 1, and shows
    /// "GO!" at 0.
    /// </summary>
    private int startCounter = 3;
    private int currentOption;

    private int rndIndex;
    private int adonsCount;

    private GameObject itemClone;
    /// <summary>
    /// Item ids still to be tapped, in order; index 0 is the only one accepted next.
    /// </summary>
    private List<int> itemsInOption;
    /// <summary>
    /// Full copy of the current order. PopulateLists uses it to restore the live list after a wrong
    /// tap.
    /// </summary>
    private List<int> itemsInOptionMirror;

    private List<int> adonsInOption;
    private List<int> adonsInOptionMirror;

    /// <summary>
    /// Pool of texture indices for GenerateUniqueRandomNumber; each picked entry is moved to the
    /// end.
    /// </summary>
    private List<int> rndList;

    public int currCountdownValue;
    public int currTargetValue;
    /// <summary>
    /// Points for the order in progress: 1 per layer, plus 2 when an order with add-ons completes.
    /// It is zeroed on a wrong tap and after each finished order.
    /// </summary>
    public int currScoreValue;

    // Labels
    public UILabel timerLb;
    public UILabel targetLb;
    public UILabel scoreLb;
    public UILabel addedtimeLb;
    public UILabel goalLb;
    public UILabel goLb;
    public UILabel timeoutLb;
    public UILabel scoreAddLb;
    public UILabel expressionLb;

    public GameObject burger;
    public GameObject tray;

    public GameObject adonsParent;

    public UITexture itemTxt;
    public UITexture adonTxt;

    public Texture[] availableItems;
    public Texture[] availableAdons;

    public GameObject[] burgerSets;
    public GameObject[] adonsPositions;

    public Collider[] itemsColliders;

    public GameObject coinParticles;

    public GameObject[] ticks;

    public GameObject transparentImage;
    public GameObject highlightedImage;

    /// <summary>
    /// Height for the next layer. It is raised after placing, so the first layer sits at 15.
    /// </summary>
    public float offset = 15;

    void Start()
    {
        MRUtilities.Instance.LogScreen("TimerMode_BurgerShop");
        MRUtilities.Instance.HideCrossPromoBanner();
        SoundManager.Instance.StopOneShotGameLoop();
        GameManager.Instance.gameMode = GameManager.GameMode.TimerMode;
        GameManager.Instance.numOfTrays = 0;
        GameManager.Instance.numOfburgers = 0;
        GameManager.Instance.numOfadons = 0;
        GameManager.Instance.currScoreTimerMode = 0;
        GameManager.Instance.currTargetTimerMode = GameManager.Instance.TimerModeTarget;
        currCountdownValue = GameManager.Instance.TimerModeTimer;


        // Show the current timer
        int minutes = Mathf.FloorToInt(currCountdownValue / 60F);
        int seconds = Mathf.RoundToInt(currCountdownValue % 60F);
        timerLb.text = minutes.ToString("00") + ":" + seconds.ToString("00");
        targetLb.text = GameManager.Instance.TimerModeTarget.ToString();


        // tweens
        transparentImage.GetComponent<TweenAlpha>().PlayForward();
        goalLb.text = "Goal: " + GameManager.Instance.TimerModeTarget.ToString() + "M";


        rndList = new List<int>();
        itemsInOption = new List<int>();
        itemsInOptionMirror = new List<int>();
        adonsInOption = new List<int>();
        adonsInOptionMirror = new List<int>();

        DisableColliders();

        // Colliders stay off until StartGame, so nothing can be tapped during the count-in.
        StartCoroutine(ShowReadyCounter(2f));
    }

    public IEnumerator ShowReadyCounter(float delay)
    {
        yield return new WaitForSeconds(delay);
        goLb.gameObject.SetActive(true);
        if(startCounter == 0)
        {
            goLb.text = "GO!";
        }
        else
        {
            goLb.text = startCounter.ToString();
        }
        goLb.GetComponent<TweenScale>().ResetToBeginning();
        goLb.GetComponent<TweenScale>().PlayForward();

        goLb.GetComponent<TweenAlpha>().ResetToBeginning();
        goLb.GetComponent<TweenAlpha>().PlayForward();

        // Trace from 3: the first call waits 2 s and shows "3". Three more calls, a second apart,
        // show "2", "1" and "GO!". The counter then drops to -1 and StartGame runs.
        startCounter--;
        if(startCounter >= 0)
        {
            StartCoroutine(ShowReadyCounter(1f));
        }
        else
        {
            StartCoroutine(StartGame());
        }
    }

    public IEnumerator StartGame()
    {
        yield return new WaitForSeconds(0f);

        EnableColliders();

        currentOption = UnityEngine.Random.Range(0, burgerSets.Length);
        burgerSets[currentOption].SetActive(true);


        burgerSets[currentOption].transform.Find("1").GetComponent<TweenScale>().ResetToBeginning();
        burgerSets[currentOption].transform.Find("1").GetComponent<TweenScale>().PlayForward();

        burgerSets[currentOption].transform.Find("2").GetComponent<TweenScale>().ResetToBeginning();
        burgerSets[currentOption].transform.Find("2").GetComponent<TweenScale>().PlayForward();

        // Burger
        itemsInOption.Add(1);
        // Every order starts with item 1, then the random fillings, then item 2. The second Add
        // also goes to itemsInOption, before the add-ons are dealt into their own list.
        AssignIngredientItemsToOptions(availableItems, "burger", itemsInOption, false);

        // Adons
        itemsInOption.Add(2);
        AssignIngredientItemsToOptions(availableAdons, "drinks", adonsInOption, true);
        // adonsCount keeps the dealt number of add-ons after adonsInOption starts shrinking.
        // AdonsItemClicked uses it to choose the slot layout and the next slot.
        adonsCount = adonsInOption.Count;

        StartCoroutine(StartCountdown());
        PopulateMirrorLists();
    }

    /// <summary>
    /// The loop runs while the value is 0 or more, so 00:00 stays up for a full second before the
    /// value reaches -1 and TimeOver runs. ShowNextOption can raise the value during the loop,
    /// which extends it.
    /// </summary>
    public IEnumerator StartCountdown()
    {
        // if timer goes to zero
        while (currCountdownValue >= 0)
        {
            // Show the current timer
            int minutes = Mathf.FloorToInt(currCountdownValue / 60F);
            int seconds = Mathf.RoundToInt(currCountdownValue % 60F);
            timerLb.text = minutes.ToString("00") + ":" + seconds.ToString("00");
            yield return new WaitForSeconds(1f);

            currCountdownValue--;
            
            // Below 10 seconds, the warning sound and red flash repeat every second.
            // ShowNextOption turns the label white again once added time lifts it above 10.
            if(currCountdownValue < 10)
            {
                SoundManager.Instance.PlayRunningOutofTimeSound();
                timerLb.color = Color.red;

                timerLb.GetComponent<TweenScale>().ResetToBeginning();
                timerLb.GetComponent<TweenScale>().PlayForward();
            }
        }
        TimeOver();
    }

    public void IngredientsItemClicked(GameObject item)
    {
        // Only the head of the order is accepted. Once all layers are placed, any ingredient tap
        // counts as wrong even if add-ons remain.
        if (itemsInOption.Count > 0 && int.Parse(item.name) == itemsInOption[0])
        {
            DestroyPendingBurgerItems();

            SoundManager.Instance.PlayBurgerItemSound(int.Parse(item.name) - 1);

            itemsInOption.RemoveAt(0);
            itemTxt.mainTexture = Resources.Load<Texture>("items/" + item.name);
            itemClone = NGUITools.AddChild(burger, itemTxt.gameObject);
            itemClone.transform.localPosition = new Vector3(0, offset, 0);
            itemClone.SetActive(true);

            burger.GetComponent<Animation>().Play();

            offset += 10;    
            
            currScoreValue++;

            if(itemsInOption.Count == 0)
            {
                ticks[0].SetActive(true);
            }

            // The order completes on whichever tap empties the last list. On this path the 2-point
            // bonus is added only if the order had add-ons.
            if (itemsInOption.Count == 0 && adonsInOption.Count == 0)
            {
                SoundManager.Instance.PlayTargetDoneSound();
                GameManager.Instance.numOfburgers++;
                if (adonsCount > 0)
                {
                    GameManager.Instance.numOfadons++;
                    currScoreValue += 2;
                }
                tray.GetComponent<TweenPosition>().PlayForward();
                // Colliders stay off until ShowNextOption re-enables them a second later, so no
                // tap lands on the outgoing order.
                DisableColliders();

                // ShowCoinParticles runs before ShowNextOption zeroes currScoreValue, so its label
                // shows the full points of this order.
                ShowCoinParticles();

                Invoke("ShowNextOption", 1f);

                ticks[0].SetActive(false);
                ticks[1].SetActive(false);

                ticks[2].SetActive(true);
            }

        }
        else
        {
            // A wrong tap while item 1 is still expected flashes the highlight and plays the
            // wrong-option sound. Later in the order it plays the trash sound instead. Either way
            // the order restarts.
            if(itemsInOption.Count > 0 && itemsInOption[0] == 1)
            {
                highlightedImage.GetComponent<TweenAlpha>().ResetToBeginning();
                highlightedImage.GetComponent<TweenAlpha>().PlayForward();

                SoundManager.Instance.PlayWrongOptionSound();
            }
            else
            {
                SoundManager.Instance.PlayTrashSound();
            }
            PressedWrongOption();
        }
    }

    public void AdonsItemClicked(GameObject item)
    {
        // Add-ons may be tapped in any order. A name listed twice needs two taps, because Remove
        // drops one match per tap.
        if (adonsInOption.Contains(int.Parse(item.name)))
        {
            DestroyPendingBurgerItems();

            SoundManager.Instance.PlayAdonsSound(int.Parse(item.name) - 13);

            // The slot layout depends on how many add-ons were dealt: 1 uses position set 0, 2
            // uses set 1 and 4 uses set 2. With any other count the tap is still accepted and
            // counted, but no clone is placed.
            if (adonsCount == 1)
            {
                AssignAdons(0, item.name);
            }
            if (adonsCount == 2)
            {
                AssignAdons(1, item.name);
            }
            if (adonsCount == 4)
            {
                AssignAdons(2, item.name);
            }
            
            // Removing after AssignAdons keeps adonsCount - adonsInOption.Count equal to the
            // number already placed. AssignAdons uses that number as the slot index.
            adonsInOption.Remove(int.Parse(item.name));

            if (adonsInOption.Count == 0)
            {
                ticks[1].SetActive(true);
            }

            // Reaching this path means the order had add-ons, so the bonus is added without a
            // check.
            if (itemsInOption.Count == 0 && adonsInOption.Count == 0)
            {
                SoundManager.Instance.PlayTargetDoneSound();
                GameManager.Instance.numOfburgers++;
                GameManager.Instance.numOfadons++;
                currScoreValue += 2;
                tray.GetComponent<TweenPosition>().PlayForward();
                DisableColliders();

                ShowCoinParticles();

                Invoke("ShowNextOption", 1f);

                ticks[0].SetActive(false);
                ticks[1].SetActive(false);

                ticks[2].SetActive(true);
            }
        }
        else
        {
            SoundManager.Instance.PlayTrashSound();
            PressedWrongOption();
        }
    }

    private void AssignIngredientItemsToOptions(Texture[] itemsArray, string itemTag, List<int> itemsList, bool isAdon)
    {
        // The index pool is filled only for ingredients; add-on textures are drawn with repeats
        // allowed.
        if(!isAdon)
        {
            for (int i = 0; i < itemsArray.Length; i++)
            {
                rndList.Add(i);
            }
        }

        // Each child under the set's child named itemTag gets one texture, so the prefab's slot
        // count sets the order's length.
        for (int i = 0; i < burgerSets[currentOption].transform.Find(itemTag).childCount; i++)
        {
            if(!isAdon)
            {
                rndIndex = GenerateUniqueRandomNumber();
            }
            else
            {
                rndIndex = UnityEngine.Random.Range(0, itemsArray.Length);
            }

            burgerSets[currentOption].transform.Find(itemTag).GetChild(i).GetComponent<UITexture>().mainTexture = itemsArray[rndIndex];
            burgerSets[currentOption].transform.Find(itemTag).GetChild(i).GetComponent<TweenScale>().ResetToBeginning();
            burgerSets[currentOption].transform.Find(itemTag).GetChild(i).GetComponent<TweenScale>().PlayForward();

            // The slot takes the texture's name, and that name is parsed as the item id. The
            // texture names must therefore be integers matching the names of the tapped items.
            burgerSets[currentOption].transform.Find(itemTag).GetChild(i).name = itemsArray[rndIndex].name;
            itemsList.Add(int.Parse(itemsArray[rndIndex].name));
        }
    }


    private void AssignAdons(int index, string itemName)
    {
        // The child index is the dealt count minus the remaining count. For example, with 4 dealt
        // and 3 left, the second add-on goes to child 1.
        itemClone = NGUITools.AddChild(adonsParent, adonsPositions[index].transform.GetChild(adonsCount - adonsInOption.Count).gameObject);
        itemClone.GetComponent<UITexture>().mainTexture = Resources.Load<Texture>("items/" + itemName);
        itemClone.SetActive(true);
        itemClone.transform.localPosition = adonsPositions[index].transform.GetChild(adonsCount - adonsInOption.Count).localPosition;
    }

    private void ShowNextOption()
    {
        GameManager.Instance.numOfTrays++;
        UpdatePlayerScore();

        // The order's points also buy time. For example, five layers plus add-ons give 5 + 2 = 7
        // points and 7 more seconds.
        currCountdownValue += currScoreValue;

        if(currCountdownValue > 10)
        {
            SoundManager.Instance.StopInGameLoop();
            timerLb.color = Color.white;
        }
        ticks[0].SetActive(false);
        ticks[1].SetActive(false);
        ticks[2].SetActive(false);

        addedtimeLb.text = "+" + currScoreValue;

        addedtimeLb.GetComponent<TweenAlpha>().ResetToBeginning();
        addedtimeLb.GetComponent<TweenPosition>().ResetToBeginning();

        addedtimeLb.GetComponent<TweenAlpha>().PlayForward();
        addedtimeLb.GetComponent<TweenPosition>().PlayForward();

        currScoreValue = 0;

        // reset the pivots
        offset = 15;

        NGUITools.DestroyChildren(burger.transform);
        NGUITools.DestroyChildren(adonsParent.transform);

        burgerSets[currentOption].SetActive(false);
        // The draw may repeat the previous set. Because it is switched on after the old one is
        // switched off, that set simply stays visible.
        currentOption = UnityEngine.Random.Range(0, burgerSets.Length);
        burgerSets[currentOption].SetActive(true);


        burgerSets[currentOption].transform.Find("1").GetComponent<TweenScale>().ResetToBeginning();
        burgerSets[currentOption].transform.Find("1").GetComponent<TweenScale>().PlayForward();

        burgerSets[currentOption].transform.Find("2").GetComponent<TweenScale>().ResetToBeginning();
        burgerSets[currentOption].transform.Find("2").GetComponent<TweenScale>().PlayForward();

        // The live lists are already empty after a completed order, so only the copies and the
        // index pool need clearing before dealing.
        itemsInOptionMirror.Clear();
        adonsInOptionMirror.Clear();
        rndList.Clear();

        // Burger
        itemsInOption.Add(1);
        AssignIngredientItemsToOptions(availableItems, "burger", itemsInOption, false);

        // Adons
        itemsInOption.Add(2);
        AssignIngredientItemsToOptions(availableAdons, "drinks", adonsInOption, true);
        adonsCount = adonsInOption.Count;

        PopulateMirrorLists();
        // After time over the order stays on show but can no longer be served.
        if (!timeoutLb.gameObject.activeSelf)
        {
            EnableColliders();
        }
    }


    private void PressedWrongOption()
    {
        // A wrong tap discards the attempt: height and points return to their start values and the
        // ticks clear.
        offset = 15;
        currScoreValue = 0;

        ticks[0].SetActive(false);
        ticks[1].SetActive(false);
        ticks[2].SetActive(false);

        burger.GetComponent<TweenScale>().PlayForward();
        adonsParent.GetComponent<TweenScale>().PlayForward();

        // The live lists are emptied and refilled from the mirrors, so the same order must be
        // built again from its first item.
        itemsInOption.Clear();
        adonsInOption.Clear();

        PopulateLists();

        // The pieces are destroyed after 0.26 s, while the scale tweens started above play.
        Invoke("DesctroyBurgerItems", 0.26f);
    }

    private void DesctroyBurgerItems()
    {
        NGUITools.DestroyChildren(burger.transform);
        NGUITools.DestroyChildren(adonsParent.transform);

        burger.GetComponent<TweenScale>().ResetToBeginning();
        adonsParent.GetComponent<TweenScale>().ResetToBeginning();
    }

    // A wrong pick removes its pieces 0.26 s later; a piece placed before then would go with them,
    // so a correct tap removes them at once.
    private void DestroyPendingBurgerItems()
    {
        if (IsInvoking("DesctroyBurgerItems"))
        {
            CancelInvoke("DesctroyBurgerItems");
            DesctroyBurgerItems();
        }
    }

    private void UpdatePlayerScore()
    {
        // The label text is the running total: it is parsed, added to and written back. TimeOver
        // and GameOver read it the same way.
        scoreLb.text = (int.Parse(scoreLb.text) + currScoreValue).ToString();

        scoreLb.GetComponent<TweenScale>().ResetToBeginning();
        scoreLb.GetComponent<TweenScale>().PlayForward();
    }

    private void PopulateMirrorLists()
    {
        foreach (int n in itemsInOption)
        {
            itemsInOptionMirror.Add(n);
        }

        foreach (int n in adonsInOption)
        {
            adonsInOptionMirror.Add(n);
        }
    }

    private void PopulateLists()
    {
        foreach (int n in itemsInOptionMirror)
        {
            itemsInOption.Add(n);
        }

        foreach (int n in adonsInOptionMirror)
        {
            adonsInOption.Add(n);
        }
    }

    private void TimeOver()
    {
        SoundManager.Instance.StopInGameLoop();
        SoundManager.Instance.PlayTimeoutSound();
        DisableColliders();

        transparentImage.GetComponent<TweenAlpha>().delay = 0f;
        transparentImage.GetComponent<TweenAlpha>().duration = 1.5f;
        transparentImage.GetComponent<TweenAlpha>().PlayReverse();
        
        timeoutLb.gameObject.SetActive(true);
        // Meeting the target exactly counts as success.
        if (int.Parse(scoreLb.text) >= GameManager.Instance.currTargetTimerMode)
        {
            expressionLb.text = "Impressive";
        }
        else
        {
            expressionLb.text = "Oops..\nSo Close";
        }
        expressionLb.gameObject.SetActive(true);

        StartCoroutine(GameOver());
    }

    public IEnumerator GameOver()
    {
        // The time-out screen stays up for 2.5 s before the score board is pushed.
        yield return new WaitForSeconds(2.5f);
        
        GameManager.Instance.currScoreTimerMode = int.Parse(scoreLb.text);
        GameNavigationController.Instance.PushPanel(GameNavigationController.GameState.ScoreBoard);
    }

    private int GenerateUniqueRandomNumber()
    {
        int num;
        // Random.Range with ints excludes its upper bound, so only the first Count - 2 entries can
        // be picked, and each pick is moved to the end. A value just picked therefore can't come
        // up in the next two picks. Example with [0,1,2,3,4]: indices 0 to 2 are possible, and
        // picking 1 gives [0,2,3,4,1].
        int index = UnityEngine.Random.Range(0, rndList.Count - 2);
        num = rndList[index];

        rndList.Remove(num);
        rndList.Add(num);

        return num;
    }

    private void DisableColliders()
    {
        foreach (Collider collider in itemsColliders)
        {
            collider.enabled = false;
        }
    }

    private void EnableColliders()
    {
        foreach (Collider collider in itemsColliders)
        {
            collider.enabled = true;
        }
    }

    private void ShowCoinParticles()
    {
        SoundManager.Instance.PlayCoinsSound();

        scoreAddLb.text = "+" + currScoreValue;
        scoreAddLb.GetComponent<TweenAlpha>().ResetToBeginning();
        scoreAddLb.GetComponent<TweenAlpha>().PlayForward();

        scoreAddLb.GetComponent<TweenPosition>().ResetToBeginning();
        scoreAddLb.GetComponent<TweenPosition>().PlayForward();

        scoreAddLb.GetComponent<TweenScale>().ResetToBeginning();
        scoreAddLb.GetComponent<TweenScale>().PlayForward();

        // A new particle clone is made for each completed order and parented to this panel.
        itemClone = NGUITools.AddChild(this.gameObject, coinParticles);
        itemClone.transform.localPosition = new Vector3(0, 558, 0);
        itemClone.transform.localRotation = Quaternion.Euler(90, 0, 0);
        itemClone.SetActive(true);
    }
}
