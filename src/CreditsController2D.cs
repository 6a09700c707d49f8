/*
 * Steps through a fixed row of credit images by hiding the current one and showing its neighbour,
 * stopping at the first and last image. The index starts at 0, so the first image is the one
 * treated as shown. Exiting goes to CreditScreenController's 2D exit.
 */
using UnityEngine;
using UnityEngine.UI;

public class CreditsController2D : MonoBehaviour
{
    public CreditScreenController cSController;

    public Image[] creditImages = new Image[6];

    private int currentImageIndex;

    public void GoLeftOnePanel()
    {
        if(currentImageIndex - 1 >= 0)
        {
            creditImages[currentImageIndex].gameObject.SetActive(false);
            currentImageIndex--;
            creditImages[currentImageIndex].gameObject.SetActive(true);
        }
    }

    public void GoRightOnePanel()
    {
        if (currentImageIndex + 1 < creditImages.Length)
        {
            creditImages[currentImageIndex].gameObject.SetActive(false);
            currentImageIndex++;
            creditImages[currentImageIndex].gameObject.SetActive(true);
        }
    }

    public void PressedExitButton()
    {
        cSController.ExitApplication2D();
    }
}
