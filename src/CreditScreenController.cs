/*
 * Switches between the title splash and the credits. At the end of the experience it shows either
 * the gaze-driven 3D panel ring or a 2D canvas with a fade-in, chosen by view mode or by
 * force3DPauseMenu. Once end credits start, a 160-second timer calls the exit path as if the user
 * had pressed it. The 3D path hands quitting to GameManager, while the 2D path fades to white and
 * calls Application.Quit after a further wait.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class CreditScreenController : MonoBehaviour
{

    //For 2D credits
    public Canvas credits2D;
    public Image blackImage2d;
    public GameObject splashScreen;

    public GameObject[] creditsPanels = new GameObject[4];
    public GameObject exitApplicationButtons;
    public GameObject topAndBottomExitButtons;
    public Transform exitWarningTextHolder;
    public Text exitTimeText;
	public bool force3DPauseMenu;

    private bool isExiting;

    public void PressedCreditsButtonFromTitle()
    {
        // The state change is skipped when no GameManager exists, but the recenter and panel reset
        // still run.
        if(GameManager.instance != null) {
            GameManager.instance.gameState = GameManager.GameState.Credits;
        }
        GvrViewer.Instance.Recenter();
        GetComponent<CreditPanelChooser>().reset();
        splashScreen.SetActive(false);
        gameObject.SetActive(true);
    }

    public void ToggleEndCreditsOn()
    {
        gameObject.SetActive(true);
        if (GameManager.instance.viewMode == ViewMode.Cardboard || force3DPauseMenu)
        {
            GetComponent<CreditPanelChooser>().reset();
            credits2D.gameObject.SetActive(false);
            // Gaze input is turned on for the 3D panels and off for the 2D canvas, so only one
            // input style drives the credits at a time.
            EventSystem.current.GetComponent<GazeInputModule>().enabled = true;
            foreach (GameObject go in creditsPanels)
            {
                go.SetActive(true);
            }
            // The top and bottom exit buttons appear only after the 3D credits have been open for
            // 10 seconds.
            StartCoroutine(ShowDelayedExitButtons());
        }
        else
        {
            EventSystem.current.GetComponent<GazeInputModule>().enabled = false;
            credits2D.gameObject.SetActive(true);
            for (int i = 0; i < creditsPanels.Length; i++)
            {
                creditsPanels[i].SetActive(false);
            }
            StartCoroutine(FadeInCredits2D());
            this.GetComponent<CreditPanelChooser>().enabled = false;
        }

        StartCoroutine(ForceUserExitWithDelay(160f));
    }

    public void PressedBackToTitleButton(){
        if(GameManager.instance != null) {
            GameManager.instance.gameState = GameManager.GameState.Title;
        }

        splashScreen.SetActive(true);
        gameObject.SetActive(false);
        GvrViewer.Instance.Recenter();
    }

    public void PressedExitButton()
    {
        // isExiting lets the exit run once, for example when the forced 160-second exit arrives
        // after the user has already pressed exit.
        if (isExiting)
            return;

        isExiting = true;
        exitApplicationButtons.SetActive(false);
        GameManager.instance.ExitApplication();

    }

    IEnumerator ExitApplication()
    {
        float exitTime = 10;
        float exitTimer = 0;
        while (exitTimer < exitTime)
        {
            // The countdown is rounded up: at 0.3 s elapsed the text reads 10, and at 9.1 s it
            // reads 1.
            exitTimeText.text = Mathf.CeilToInt(exitTime - exitTimer).ToString();
            yield return null;
            exitTimer += Time.deltaTime;
        }

        Application.Quit();
    }

    IEnumerator ForceUserExitWithDelay(float delay)
    {
        yield return new WaitForSeconds(delay);
        PressedExitButton();
    }

    IEnumerator ShowDelayedExitButtons()
    {
        yield return new WaitForSeconds(10);
        topAndBottomExitButtons.SetActive(true);
    }

    IEnumerator FadeInCredits2D()
    {
        blackImage2d.gameObject.SetActive(true);
        // The image starts fully white and fades toward clear over two seconds of scaled time, and
        // it is then deactivated.
        blackImage2d.color = Color.white;

        float startTime = Time.time;
        float duration = 2.0f;
        while (Time.time - startTime < duration)
        {
            blackImage2d.color = Color.Lerp(Color.white, Color.clear, (Time.time - startTime) / duration);
            yield return null;
        }

        blackImage2d.gameObject.SetActive(false);
    }

    public void ExitApplication2D()
    {
        StartCoroutine(ExitRoutine());
    }

    IEnumerator ExitRoutine()
    {
        // The fade-out runs to completion before the extra two-second wait, so the app quits about
        // four seconds after the request.
        yield return StartCoroutine(FadeOutCredits2D());
        yield return new WaitForSeconds(2.0f);
        Application.Quit();
    }

    IEnumerator FadeOutCredits2D()
    {
        blackImage2d.gameObject.SetActive(true);
        blackImage2d.color = Color.clear;

        float startTime = Time.time;
        float duration = 2.0f;
        while (Time.time - startTime < duration)
        {
            blackImage2d.color = Color.Lerp(Color.clear, Color.white, (Time.time - startTime) / duration);
            yield return null;
        }
    }
}
