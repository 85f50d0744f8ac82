/*
 * Shows and dismisses cross-promotion panels and passes the player's clicks to TapdaqManager.
 * ShowCrosspromotionAd picks a panel and image from the ad type, requested size and game state,
 * and mutes audio for the full panel. The click handlers then restore that audio, report
 * "GetItNow" or "Cancel", hide the panel, return the game to its earlier state and reset the time
 * scale. Each entry point fetches TapdaqManager.Instance when it is not yet set. The static
 * issound flag links a muting show call to the click that ends it.
 */
using UnityEngine;
using UnityEngine.UI;

public class TapdaqListener : SingeltonBase<TapdaqListener> {

    private static TapdaqListener _instance;
    private TapdaqManager tapdaqmgr;
    /// <summary>
    /// Static, so every instance shares it; it is true only while a show call has muted the audio
    /// and no click has restored it.
    /// </summary>
    private static bool issound;

    public GameObject CrosspromotionContainer;
    public Image CrossPromotionImage;
    public GameObject CrosspromotionContainerOverall;
    public Image CrossPromotionImageOverall;
    public GameObject CrosspromotionContainerLevelEnd;
    public Image CrossPromotionImageLevelEnd;

    /// <summary>
    /// Start resets these three flags; of them, the show logic reads only OverCploadedSmall.
    /// </summary>
    public bool OverCploadedSmall = false;
    public bool OverCploadedLarge = false;
    public bool CategoryCploaded = false;

	void Start () {
        // Keeps this listener and its panel references alive across scene loads.
        DontDestroyOnLoad(this);
        OverCploadedSmall = false;
        OverCploadedLarge = false;
        CategoryCploaded = false;

        // Other entry points repeat this fetch, so they still work if called before Start has run.
        if (!tapdaqmgr)
        {
            DebugNew.LogError("TapDaqmgr");
            tapdaqmgr = TapdaqManager.Instance;

        }
	}

    public void ClickOverAll()
    {
        if (!tapdaqmgr)
        {
            tapdaqmgr = TapdaqManager.Instance;
        }
        // On the main menu the overall ad is always reported; elsewhere the category ad is
        // reported only when UserPrefs.ShowCategory is false.
        if (GameManager.Instance.GetCurrentGameState() == GameManager.GameState.MAINMENU)
        {
            tapdaqmgr.CrosspromotionAction("GetItNow", AdTypes.CPOverAll);
        }
        else if(!UserPrefs.ShowCategory)
        {
            tapdaqmgr.CrosspromotionAction("GetItNow", AdTypes.CPCategory);
        }
        else
        {
            tapdaqmgr.CrosspromotionAction("GetItNow", AdTypes.CPOverAll);
        }
    }

    public void ClickCategory()
    {
        if(issound)
        {
            AudioListener.volume = 1;
        }
        if (!tapdaqmgr)
        {
            tapdaqmgr = TapdaqManager.Instance;
        }

        // Level 3 gives 3 % 2 == 1, so the overall ad is reported; level 4 gives 0 and reports
        // category. A negative odd level gives -1 in C#, so it goes to the category branch.
        if (UserPrefs.currentLevel % 2 == 1)
        {
            tapdaqmgr.CrosspromotionAction("GetItNow", AdTypes.CPOverAll);
        }
        else
        {
            tapdaqmgr.CrosspromotionAction("GetItNow", AdTypes.CPCategory);
        }
        CrosspromotionContainer.SetActive(false);
        GameManager.Instance.SwitchBackToBeforeCPState();
        // Sets the game clock back to normal speed once the panel is closed.
        Time.timeScale = 1;
    }


    public void ClickCategoryNotNow()
    {
        if (issound)
        {
            AudioListener.volume = 1;
        }

        if (!tapdaqmgr)
        {
            tapdaqmgr = TapdaqManager.Instance;
        }

        // The mapping is the reverse of ClickCategory: on an odd level such as 3, "Cancel" is
        // reported for the category ad.
        if (UserPrefs.currentLevel % 2 == 1)
        {
            tapdaqmgr.CrosspromotionAction("Cancel", AdTypes.CPCategory);
        }
        else
        {
            tapdaqmgr.CrosspromotionAction("Cancel", AdTypes.CPOverAll);
        }
        CrosspromotionContainer.SetActive(false);
        GameManager.Instance.SwitchBackToBeforeCPState();
        Time.timeScale = 1;
    }


    //// hide overall cp
    public void HideOverAllCP()
    {
        if (!tapdaqmgr)
        {
            DebugNew.LogError("TapDaqmgr");
            tapdaqmgr = TapdaqManager.Instance;

        }

        // The null checks skip panels that the current scene does not assign; this method also
        // hides the level-end panel.
        if (CrosspromotionContainerOverall)
        {
            CrosspromotionContainerOverall.SetActive(false);
        }

        if (CrosspromotionContainerLevelEnd)
        {
            CrosspromotionContainerLevelEnd.SetActive(false);
        }
    }

    //// hide levelend cp
    public void HideLevelEndCP()
    {
        if (!tapdaqmgr)
        {
            DebugNew.LogError("TapDaqmgr");
            tapdaqmgr = TapdaqManager.Instance;

        }

        if (CrosspromotionContainerLevelEnd)
        {
            CrosspromotionContainerLevelEnd.SetActive(false);
        }
    }

    //// show cp
    public void ShowCrosspromotionAd(Image TargetImage, AdTypes type, AdSizes size)
    {
        // The flag is cleared on every show call unless the sound it marks is still muted, so only
        // a call that mutes the sound sets it, and the click handlers restore volume only then.
        issound = issound && AudioListener.volume == 0;
        if (!tapdaqmgr)
        {
            DebugNew.LogError("TapDaqmgr");
            tapdaqmgr = TapdaqManager.Instance;

        }

        // Small requests still load the Large ad. On the main menu it appears only if
        // OverCploadedSmall is set, and otherwise nothing is shown there. Outside the main menu
        // the level-end panel is used. The return stops the call from reaching the full-panel
        // branches below.
        if (type == AdTypes.CPOverAll && size == AdSizes.Small)
        {
            if (OverCploadedSmall && GameManager.Instance.GetCurrentGameState() == GameManager.GameState.MAINMENU)
            {
                tapdaqmgr.ShowCrosspromotionAd(CrossPromotionImageOverall, type, AdSizes.Large);
                CrosspromotionContainerOverall.SetActive(true);
            }
            else if (GameManager.Instance.GetCurrentGameState() != GameManager.GameState.MAINMENU)
            {
                tapdaqmgr.ShowCrosspromotionAd(CrossPromotionImageLevelEnd, type, AdSizes.Large);
                CrosspromotionContainerLevelEnd.SetActive(true);
            }
            return;
         }

        if (type == AdTypes.CPCategory && size == AdSizes.Small)
        {
            if (OverCploadedSmall && GameManager.Instance.GetCurrentGameState() == GameManager.GameState.MAINMENU)
            {
                tapdaqmgr.ShowCrosspromotionAd(CrossPromotionImageOverall, type, AdSizes.Large);
                CrosspromotionContainerOverall.SetActive(true);
            }
            else if (GameManager.Instance.GetCurrentGameState() != GameManager.GameState.MAINMENU)
            {
                tapdaqmgr.ShowCrosspromotionAd(CrossPromotionImageLevelEnd, type, AdSizes.Large);
                CrosspromotionContainerLevelEnd.SetActive(true);
            }

            return;
        }

        // This matches a category request of any size except Small. Volume above 0.1 is muted and
        // flagged for the click handlers to restore to 1. At 0.05 the volume is left as it is and
        // the flag is not set.
        if (type == AdTypes.CPCategory)
        {
            if (AudioListener.volume > .1f)
            {
                AudioListener.volume = 0;
                issound = true;

            }
            tapdaqmgr.ShowCrosspromotionAd(CrossPromotionImage, type, AdSizes.Large);
            CrosspromotionContainer.SetActive(true);
        }

        // The overall full panel follows the same muting rule and uses the same container and
        // image as the category panel.
        if (type == AdTypes.CPOverAll && size == AdSizes.Large)
        {
            if (AudioListener.volume > .1f)
            {
                AudioListener.volume = 0;
                issound = true;

            }
            tapdaqmgr.ShowCrosspromotionAd(CrossPromotionImage, type, AdSizes.Large);
            CrosspromotionContainer.SetActive(true);
        }
    }

    public void HideOverall()
    {
    }

    public void HideCP()
    {
        // Hides only the main panel; unlike the click handlers, it leaves volume, game state and
        // time scale as they are.
        CrosspromotionContainer.SetActive(false);
    }

    public void ShowOverall()
    {
    }

    public void ShowCategory()
    {
    }
    //------------ Interstitial -----------------
    public void loadInter()
    {
    }
    public void ShowInter()
    {
    }
    //------------ Video -----------------------
    public void loadVideo()
    {
    }
    public void showvideo()
    {
    }

    //------------ Rewarded -----------------------
    public void loadrewarded()
    {
    }
    public void showrewarded()
    {
    }

}
