/*
 * Keeps one panel active at a time: the previous panel is hidden, and the new panel's first child
 * is moved to this object's position and rotation.
 */
using UnityEngine;
using UnityEngine.UI;

public class CreditsPanelPosition : MonoBehaviour
{

    public GameObject currentPanel;

    

    public void SetNewPanel(GameObject newPanel)
    {
        if (currentPanel != null)
        {
            currentPanel.SetActive(false);
        }

        newPanel.SetActive(true);

        // GetChild(0) needs the new panel to have at least one child.
        newPanel.transform.GetChild(0).position = transform.position;
        newPanel.transform.GetChild(0).rotation = transform.rotation;
        currentPanel = newPanel;
    }
}
