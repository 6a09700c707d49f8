/*
 * Stores each cave renderer's starting material colour. While redBool is set, it pulses the red
 * channel between that colour's red and redOffset. It restores the stored colours when disabled.
 */
using UnityEngine;

public class Act3Lights : MonoBehaviour {

	public GameObject cave;
	private Renderer[] caveMaterials;
	private Color[] startColor;
	public float redOffset;
	public bool redBool = false;

	// Use this for initialization
	void Start () {
        caveMaterials = cave.GetComponentsInChildren<Renderer>();
		startColor = new Color[caveMaterials.Length];

		for (int i = 0; i < caveMaterials.Length; i++)
        {
			startColor [i] = caveMaterials [i].sharedMaterial.color;
		}
	}

	void Red ()
    {
    }

	// Update is called once per frame
	void Update () {
		if (redBool) {
			for (int i = 0; i < caveMaterials.Length; i++) {
				// PingPong(Time.time, 1) goes from 0 to 1 and back every two seconds. Only the red
				// channel changes, while green and blue keep their starting values.
				caveMaterials [i].sharedMaterial.color = Color.Lerp (startColor [i], new Color (redOffset, startColor [i].g, startColor [i].b), Mathf.PingPong (Time.time, 1f));
			}
		}
	}

	void OnDisable () {
		for (int i = 0; i < caveMaterials.Length; i++)
		{
			caveMaterials [i].sharedMaterial.color = startColor [i];
		}
	}
}
