/*
 * Shows this button only while the watched sprite renderer displays compareImage and hides it
 * otherwise; CreditPanelChooser calls this on each panel change.
 */
using UnityEngine;

public class ExitButtonToggler : MonoBehaviour
{
    public SpriteRenderer rend;
    public Sprite compareImage;

    public void UpdateButton()
    {
        if(rend.sprite == compareImage)
        {
            gameObject.SetActive(true);
        }
        else
        {
            gameObject.SetActive(false);
        }
    }
}
