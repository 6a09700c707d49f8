/*
 * Holds a single flag, isSpineMoveActive, for other components to set or read.
 */
using UnityEngine;

public class SplineMoveActive : MonoBehaviour 
{
	public bool isSpineMoveActive;
}
