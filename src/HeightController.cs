/*
 * Each press of the Vertical button steps this object's world y through a fixed table of heights,
 * wrapping at both ends; x and z are left as they are.
 */
using UnityEngine;

public class HeightController : MonoBehaviour {

    private int currentHeight = 0;
    /// <summary>
    /// The table isn't sorted: stepping up from 1.85 (index 5) gives 1.35, and stepping up from
    /// 1.55 wraps to 1.6. No height is applied before the first press.
    /// </summary>
    private float[] heights = {1.6f, 1.65f, 1.7f, 1.75f, 1.8f, 1.85f, 1.35f, 1.4f, 1.45f, 1.5f, 1.55f};

	// Use this for initialization
	void Start () {

    }

    // Update is called once per frame
    void Update () {

        if (Input.GetButtonDown("Vertical"))
        {
            if (Input.GetAxisRaw("Vertical") > 0)
            {
                currentHeight = currentHeight >= heights.Length - 1 ? 0 : currentHeight + 1;
            }
            else
            {
                currentHeight = currentHeight <= 0 ? heights.Length - 1 : currentHeight - 1;
            }
            var newP = transform.position;
            newP.y = heights[currentHeight];
            transform.position = newP;
        }

    }
}
