/*
 * Each frame sorts the camera yaw into four 90-degree sectors centred on 0, 90, 180 and 270
 * degrees. On entering a new sector it tells CreditPanelChooser to step left or right, so the
 * panel ring keeps turning. A move to the next sector counter-clockwise counts as left, and every
 * other change, including a two-sector jump, counts as right. A yaw outside 0 to 360 matches no
 * sector and changes nothing.
 */
using UnityEngine;

public class SimpleCameraPanelTracker : MonoBehaviour {

    public CameraAngleUpdater angle;

    public CreditPanelChooser chooser;

    public int currentPanel;

    void Update()
    {
        if ((angle.yaw >= 315f) || (angle.yaw < 45f))
        {
            if (currentPanel == 0)
            {
                return;
            }
            else if (currentPanel == 1)
            {
                // Coming from panel 1 to panel 0 is a left turn. For example, yaw going from 50 to
                // 40 calls updateLeft(0), which refills panel 3 with the sprite before the new
                // index.
                chooser.updateLeft(0);
            }
            else
            {
                chooser.updateRight(0);
            }

            currentPanel = 0;
        }

        else if ((angle.yaw >= 45f) && (angle.yaw < 135f))
        {
            if (currentPanel == 1)
            {
                return;
            }
            else if (currentPanel == 2)
            {
                chooser.updateLeft(1);
            }
            else
            {
                chooser.updateRight(1);
            }

            currentPanel = 1;

        }

        else if ((angle.yaw >= 135f) && (angle.yaw < 225f))
        {
            if (currentPanel == 2)
            {
                return;
            }
            else if (currentPanel == 3)
            {
                chooser.updateLeft(2);
            }
            else
            {
                chooser.updateRight(2);
            }

            currentPanel = 2;
        }

        else if ((angle.yaw >= 225f) && (angle.yaw < 315f))
        {
            if (currentPanel == 3)
            {
                return;
            }
            else if (currentPanel == 0)
            {
                // Moving from panel 0 to panel 3 crosses the 0/360 wrap, which makes it a left
                // turn.
                chooser.updateLeft(3);
            }
            else
            {
                chooser.updateRight(3);
            }

            currentPanel = 3;

        }

    
    }
}
