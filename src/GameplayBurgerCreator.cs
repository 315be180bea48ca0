/*
 * Runs a free-build burger panel. Ingredient taps stack textured clones on the burger object, and
 * add-on taps place clones in up to four preset slots. ingredients and offsetToRemove grow and
 * shrink together as one undo stack for the delete button, while offset and adonPos track where
 * the next piece goes. The bell sends a non-empty build off on the tray, and ShowNextOption clears
 * everything one second later.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameplayBurgerCreator : BasePanel
{
    private bool isServed;

    /// <summary>
    /// Number of add-ons placed so far, from 0 to 4. It is also the child index of the next slot
    /// under adonsPositions[2].
    /// </summary>
    private int adonPos;

    private List<GameObject> ingredients;
    /// <summary>
    /// Runs parallel to ingredients: 10 for a stacked layer and 0 for an add-on. Deleting reads the
    /// last entry to know how far to lower offset and whether to step adonPos back.
    /// </summary>
    private List<int> offsetToRemove;

    private GameObject itemClone;

    public GameObject burger;
    public GameObject tray;
    public GameObject adonsParent;

    public UITexture itemTxt;
    public UITexture adonTxt;

    public GameObject[] adonsPositions;
    public Collider[] itemsColliders;

    public GameObject transparentImage;

    public GameObject highlightImage1;
    public GameObject highlightImage2;

    public float offset = 5;

    void Start()
    {
        MRUtilities.Instance.LogScreen("BurgerCreator_BurgerShop");
        MRUtilities.Instance.HideCrossPromoBanner();
        SoundManager.Instance.StopOneShotGameLoop();
        GameManager.Instance.gameMode = GameManager.GameMode.MakerMode;

        ingredients = new List<GameObject>();
        offsetToRemove = new List<int>();
        transparentImage.GetComponent<TweenAlpha>().PlayForward();
    }

    public void IngredientsItemClicked(GameObject item)
    {
        // With nothing stacked, only item "1" is accepted. Once 21 layers are on (5 + 21 × 10 =
        // 215), only item "2" is accepted. At any other height every item is accepted.
        if((offset == 5 && item.name != "1") || (offset == 215 && item.name != "2"))
        {
            if(offset == 5)
            {
                highlightImage1.GetComponent<TweenAlpha>().ResetToBeginning();
                highlightImage1.GetComponent<TweenAlpha>().PlayForward();
            }
            else
            {
                highlightImage2.GetComponent<TweenAlpha>().ResetToBeginning();
                highlightImage2.GetComponent<TweenAlpha>().PlayForward();
            }

            SoundManager.Instance.PlayWrongOptionSound();
            return;
        }
        SoundManager.Instance.PlayBurgerItemSound(int.Parse(item.name) - 1);

        // The height is raised before the clone is placed, so the first layer sits at 15 and the
        // second at 25.
        offset += 10;
        itemTxt.mainTexture = Resources.Load<Texture>("items/" + item.name);
        itemClone = NGUITools.AddChild(burger, itemTxt.gameObject);
        itemClone.transform.localPosition = new Vector3(0, offset, 0);
        itemClone.SetActive(true);

        burger.GetComponent<Animation>().Play();

        ingredients.Add(itemClone);
        offsetToRemove.Add(10);
        isServed = true;

        // Item "2" switches off the first twelve entries of itemsColliders, and entries from index
        // 12 on keep working. Deleting a layer or ShowNextOption turns them all back on.
        if(item.name == "2")
        {
            DisableItemsColliders();
        }
    }

    public void AdonsItemClicked(GameObject item)
    {
        AssignAdons(2, item.name);
    }

    private void AssignAdons(int index, string itemName)
    {
        // Slots 0 to 3 take one add-on each, and further taps do nothing.
        if (adonPos <= 3)
        {
            SoundManager.Instance.PlayAdonsSound(int.Parse(itemName) - 13);
            itemClone = NGUITools.AddChild(adonsParent, adonsPositions[index].transform.GetChild(adonPos).gameObject);
            itemClone.GetComponent<UITexture>().mainTexture = Resources.Load<Texture>("items/" + itemName);
            itemClone.SetActive(true);
            itemClone.transform.localPosition = adonsPositions[index].transform.GetChild(adonPos).localPosition;
            
            adonPos++;

            ingredients.Add(itemClone);
            offsetToRemove.Add(0);
            isServed = true;
        }
    }

    private void ShowNextOption()
    {
        adonPos = 0;
        offset = 5;

        NGUITools.DestroyChildren(burger.transform);
        NGUITools.DestroyChildren(adonsParent.transform);

        EnableColliders();
        ingredients.Clear();
        offsetToRemove.Clear();
        isServed = false;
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

    private void DisableItemsColliders()
    {
        for(int i = 0; i < 12; i++)
        {
            itemsColliders[i].enabled = false;
        }
    }

    public void BellBtnClicked()
    {
        SoundManager.Instance.PlayTargetDoneSound();

        // The done sound plays on every press, but only a build with at least one piece is sent
        // off. Colliders stay off until ShowNextOption turns them back on.
        if (isServed)
        {            
            tray.GetComponent<TweenPosition>().PlayForward();
            DisableColliders();

            Invoke("ShowNextOption", 1f);
        }
    }

    public void DeleteBtnClicked()
    {
        SoundManager.Instance.PlayButtonClickSound();
        if (ingredients.Count > 0)
        {
            // A 0 entry marks an add-on, so the slot counter steps back and the next add-on reuses
            // that slot.
            if (offsetToRemove[offsetToRemove.Count - 1] == 0)
            {
                adonPos--;
            }
            else
            {
                burger.GetComponent<Animation>().Play();
                // The top bun is always the last layer, so with a layer gone it is no longer on
                // and item taps are re-enabled.
                EnableColliders();
            }
            Destroy(ingredients[ingredients.Count - 1]);
            // The height drops by 10 for a layer and by 0 for an add-on, which keeps offset in
            // step with the stack.
            offset -= offsetToRemove[offsetToRemove.Count - 1];
            ingredients.RemoveAt(ingredients.Count - 1);
            offsetToRemove.RemoveAt(offsetToRemove.Count - 1);
            if (offsetToRemove.Count == 0 || ingredients.Count == 0)
            {
                isServed = false;
            }
        }
    }
}
