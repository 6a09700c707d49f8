/*
 * Runs the intro as a state machine of CanvasGroup panels: logos, splash, a warm-welcome
 * slideshow, a headphones notice, the view-mode choice, a loading screen and, for Cardboard, a
 * motion-instructions panel. Start plays the logos by itself. After that, each step is driven by
 * TappedContinueButton, SelectViewMode, WarmWelcomeController calling StopWarmWelcome, or
 * OnMainSceneWasLoaded. Most transitions fade the old panel out, destroy it and fade the new one
 * in, and introState is updated only after that fade ends.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class IntroSequenceHandler : MonoBehaviour {

    public static IntroSequenceHandler instance;
    [SerializeField]
    IntroSequenceState introState;

    public WarmWelcomeController warmWelcomeController;

    [Header("UI")]
    public CanvasGroup zalreTecLogoPanel;
    public CanvasGroup ixbebexLogoPanel;
    public CanvasGroup splashPanel;
    public CanvasGroup headphonesPanel;
    public CanvasGroup cardboardInstructionsPanel;
    public CanvasGroup chooseViewModePanel;
    public CanvasGroup loadingScreenCanvas;

    CanvasGroup currentInstructionsPanel;

    Coroutine cardboardInstructionsCoroutine;

    /// <summary>
    /// True while any FadeCanvasGroup runs; TappedContinueButton drops taps during a fade.
    /// </summary>
    bool _lock;


    /// <summary>
    /// A second handler removes only this component, through DestroyImmediate, and leaves its
    /// GameObject in place.
    /// </summary>
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            DestroyImmediate(this);           
            return;
        }
        
    }


	IEnumerator Start () {
        introState = IntroSequenceState.Logo;
        headphonesPanel.gameObject.SetActive(false);
        cardboardInstructionsPanel.gameObject.SetActive(false);
        loadingScreenCanvas.gameObject.SetActive(false);

        yield return new WaitForEndOfFrame();
        DestroyImmediate(Singleton<Director>.instance.gameObject);

        yield return StartCoroutine(FadeCanvasGroup(zalreTecLogoPanel, true));
        yield return new WaitForSeconds(3f);
        yield return StartCoroutine(LerpFromToCanvasGroups(zalreTecLogoPanel, ixbebexLogoPanel, 0f, true));
        yield return new WaitForSeconds(3f);

        introState = IntroSequenceState.Splash;
        DisplaySplashPanel();
    }


    /// <summary>
    /// Cardboard mode goes on to the instructions panel, which closes after 8 seconds or on a tap;
    /// other modes hide the loading screen and unload at once.
    /// </summary>
    public void OnMainSceneWasLoaded()
    {
        if (GameManager.instance.viewMode == ViewMode.Cardboard)
        {
            ChangeState(IntroSequenceState.MotionInstructions);
        }
        else
        {
            loadingScreenCanvas.gameObject.SetActive(false);
            UnloadIntroSequence();
        }
    }


    void StartWarmWelcome()
    {
        warmWelcomeController.gameObject.SetActive(true);
        warmWelcomeController.StartSequence();
    }


    public void StopWarmWelcome()
    {
        warmWelcomeController.StopSequence();
        ChangeState(IntroSequenceState.ConnectHeadphones);
    }



    /// <summary>
    /// Only starts the fade for the new state, because introState itself changes when that fade
    /// ends. Logo has no case and does nothing.
    /// </summary>
    void ChangeState(IntroSequenceState newState)
    {
        switch (newState)
        {
            case IntroSequenceState.Splash:
                DisplaySplashPanel();
                break;
            case IntroSequenceState.WarmWelcome:
                DisplayWarmWelcome();
                break;
            case IntroSequenceState.ConnectHeadphones:
                DisplayConnectHeadphonesPanel();
                break;
            case IntroSequenceState.ChooseViewMode:
                DisplayChooseViewModePanel();
                break;
            case IntroSequenceState.MotionInstructions:
                DisplayMotionInstructions();
                break;
            case IntroSequenceState.Loading:
                DisplayLoadingScreen();
                break;
            default:
                break;
        }
    }


    void DisplayWarmWelcome()
    {
        StartCoroutine(FadeInWarmWelcome());
    }


    /// <summary>
    /// The splash panel is destroyed here, so this transition can only run once; introState changes
    /// after the slideshow has started.
    /// </summary>
    IEnumerator FadeInWarmWelcome()
    {
        yield return StartCoroutine(FadeCanvasGroup(splashPanel, false));

        Destroy(splashPanel.gameObject);
        StartWarmWelcome();

        introState = IntroSequenceState.WarmWelcome;
    }


    void DisplaySplashPanel()
    {
        StartCoroutine(FadeinSplashScreen());
    }


    IEnumerator FadeinSplashScreen()
    {
        yield return StartCoroutine(LerpFromToCanvasGroups(ixbebexLogoPanel, splashPanel, 0f, true));
        introState = IntroSequenceState.Splash;
    }


    void DisplayChooseViewModePanel()
    {
        StartCoroutine(FadeInChooseViewModePanel());
    }


    IEnumerator FadeInChooseViewModePanel()
    {
        yield return StartCoroutine(LerpFromToCanvasGroups(headphonesPanel, chooseViewModePanel, 0f, true));
        introState = IntroSequenceState.ChooseViewMode;
    }


    void DisplayConnectHeadphonesPanel()
    {
        StartCoroutine(FadeInHeadphonesPanel());
    }


    IEnumerator FadeInHeadphonesPanel()
    {
        // Fades out the slideshow's own CanvasGroup, which LerpFromToCanvasGroups then destroys
        // along with the WarmWelcomeController's GameObject.
        yield return StartCoroutine(LerpFromToCanvasGroups(warmWelcomeController.GetComponent<CanvasGroup>(), headphonesPanel, 0f, true));
        introState = IntroSequenceState.ConnectHeadphones;
    }


    void DisplayMotionInstructions()
    {
        StartCoroutine(FadeInInstructionsPanel());
    }


    /// <summary>
    /// Shows the panel at once with no fade, so _lock isn't taken, and starts the 8-second
    /// auto-exit; its handle lets a tap cancel it.
    /// </summary>
    IEnumerator FadeInInstructionsPanel()
    {
        cardboardInstructionsPanel.gameObject.SetActive(true);
        cardboardInstructionsPanel.alpha = 1;
        loadingScreenCanvas.gameObject.SetActive(false);

        introState = IntroSequenceState.MotionInstructions;
        cardboardInstructionsCoroutine = StartCoroutine(ExitCardboardInstructions());
        yield break;
    }


    void DisplayLoadingScreen()
    {
        StartCoroutine(ShowLoadingScreen());
    }


    /// <summary>
    /// Runs after SelectViewMode; chooseViewModePanel is destroyed and the loading screen is fully
    /// shown before the 0.3 s wait and the main-scene wake-up.
    /// </summary>
    IEnumerator ShowLoadingScreen()
    {
        yield return StartCoroutine(LerpFromToCanvasGroups(chooseViewModePanel, loadingScreenCanvas, 0f, true));
        introState = IntroSequenceState.Loading;

        yield return new WaitForSeconds(0.3f);
        GameManager.instance.WakeMainScene();
    }


    public void SelectViewMode(bool useCardboard)
    {
        ViewMode selectedViewMode = useCardboard ? ViewMode.Cardboard : ViewMode.NonCardboard;
        GameManager.instance.SetViewMode(selectedViewMode);
        // This is the only place currentInstructionsPanel is set, so UnloadIntroSequence depends
        // on a view mode having been chosen first.
        currentInstructionsPanel = cardboardInstructionsPanel;
        ChangeState(IntroSequenceState.Loading);
    }


    /// <summary>
    /// Continue acts only in Splash, ConnectHeadphones and MotionInstructions; in other states, or
    /// while _lock is set, the tap is ignored.
    /// </summary>
    public void TappedContinueButton()
    {
        if (_lock)
            return;

        switch (introState)
        {

            case IntroSequenceState.Splash:
                ChangeState(IntroSequenceState.WarmWelcome);
                break;
            case IntroSequenceState.ConnectHeadphones:
                ChangeState(IntroSequenceState.ChooseViewMode);
                break;
            case IntroSequenceState.MotionInstructions:
                UnloadIntroSequence();
                break;
            default:
                break;
        }
    }


    /// <summary>
    /// Reached from a tap, from the auto-exit timer, or directly for non-Cardboard modes. Stopping
    /// the timer first keeps a tap followed by the timer from unloading twice.
    /// </summary>
    void UnloadIntroSequence()
    {
        if (cardboardInstructionsCoroutine != null)
            StopCoroutine(cardboardInstructionsCoroutine);

        GvrViewer.Instance.Recenter();
        currentInstructionsPanel.gameObject.SetActive(false);
        GameManager.instance.UnloadIntroScene();
    }


    /// <summary>
    /// delay is the number of seconds between the fade-out and the fade-in, and every caller here
    /// passes 0. The from panel is moved to last sibling before the new one fades in, and is
    /// destroyed at the end when deleteFromCgAfterUse is set.
    /// </summary>
    IEnumerator LerpFromToCanvasGroups(CanvasGroup fromCg, CanvasGroup toCg, float delay, bool deleteFromCgAfterUse)
    {
        yield return StartCoroutine(FadeCanvasGroup(fromCg, false));
        yield return new WaitForSeconds(delay);
        fromCg.transform.SetAsLastSibling();
        yield return StartCoroutine(FadeCanvasGroup(toCg, true));

        if (deleteFromCgAfterUse)
            Destroy(fromCg.gameObject);
    }


    /// <summary>
    /// Waits two 4-second cycles, 8 seconds in all, and then unloads the intro.
    /// </summary>
    IEnumerator CardboardInstructionsCountdown()
    {
        float numAnimationCycles = 2f;
        yield return new WaitForSeconds(4f * numAnimationCycles);
        UnloadIntroSequence();
    }


    enum IntroSequenceState
    {
        Logo,
        Splash,
        WarmWelcome,
        ConnectHeadphones,
        ChooseViewMode,
        Loading,
        MotionInstructions
    }


    /// <summary>
    /// Activates the group first so that a fade-in is visible, then lerps alpha over 0.25 s of
    /// frame time (about 15 frames at 60 fps). It sets the end value directly afterwards, because
    /// the loop stops short of t = 1. A fade-out also deactivates the object. _lock is shared, so
    /// overlapping fades clear it when the first one finishes.
    /// </summary>
    IEnumerator FadeCanvasGroup(CanvasGroup cG, bool fadeIn)
    {
        _lock = true;
        float fadeDuration = 0.25f;

        cG.gameObject.SetActive(true);

        float startAlpha;
        float endAplpha;

        if (fadeIn)
        {
            startAlpha = 0;
            endAplpha = 1;
        }
        else
        {
            startAlpha = 1;
            endAplpha = 0;
        }


        for (float i = 0; i < fadeDuration; i += Time.deltaTime)
        {
            float t = i / fadeDuration;
            cG.alpha = Mathf.Lerp(startAlpha, endAplpha, t);
            yield return null;
        }
        cG.alpha = endAplpha;

        if (!fadeIn)
        {
            cG.gameObject.SetActive(false);
        }

        _lock = false;
    } //FadeCanvasGroup()


    IEnumerator ExitCardboardInstructions()
    {
        yield return new WaitForSeconds(8f);
        UnloadIntroSequence();
    }
}
