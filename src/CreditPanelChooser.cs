/*
 * Keeps a ring of four sprite panels around the viewer that shows a longer list of credit sprites.
 * The index field tracks the sprite in front, and each one-panel turn refills the panel beyond
 * with the next or previous sprite, wrapping at both ends. Every change also refreshes the exit
 * buttons.
 */
using UnityEngine;

public class CreditPanelChooser : MonoBehaviour {

    public Sprite[] creditPanels;

    public SpriteRenderer[] clockwisePanels;

    public int currentPanel;
    public int index;

    public ExitButtonToggler[] exitButtons = new ExitButtonToggler[4];

    void Start() {
        clockwisePanels[0].sprite = creditPanels[0];
        clockwisePanels[1].sprite = creditPanels[1];
        clockwisePanels[3].sprite = creditPanels[creditPanels.Length - 1];


    }

    public void updateRight(int panel) {
        // For example, with 6 sprites, turning right onto panel 3 moves index from 0 to 1 and
        // loads sprite 2 into panel 0.
        int clockPanel = (panel + 1) % 4;
        index = (index + 1) % creditPanels.Length;
        int spritePanel = (index + 1) % creditPanels.Length;
        clockwisePanels[clockPanel].sprite = creditPanels[spritePanel];

        UpdateExitButtons();
    }

    public void updateLeft(int panel) {
        int clockPanel = (panel + 3) % 4;
        // Adding Length before subtracting keeps the modulo non-negative, so index 0 with 6
        // sprites becomes 5.
        index = (index + creditPanels.Length - 1) % creditPanels.Length;
        int spritePanel = (index + creditPanels.Length - 1) % creditPanels.Length;
        clockwisePanels[clockPanel].sprite = creditPanels[spritePanel];

        UpdateExitButtons();
    }

    public void reset() {
        clockwisePanels[0].sprite = creditPanels[0];
        clockwisePanels[1].sprite = creditPanels[1];
        clockwisePanels[3].sprite = creditPanels[creditPanels.Length - 1];
        currentPanel = 0;
        index = 0;

        UpdateExitButtons();
    }

    void UpdateExitButtons()
    {
        for (int i = 0; i < exitButtons.Length; i++)
        {
            exitButtons[i].UpdateButton();
        }
    }
}
