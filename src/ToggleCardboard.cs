using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ToggleCardboard : MonoBehaviour {
	public Button cardboardButton;

	public void TappedToggleModeButton() {

		if (PauseMenu._isPausing) {//Stop Physical Button From Pausing Game, While Taking About Pausing.
			return;
		}

		GvrViewer.Instance.VRModeEnabled = true;
		GameManager.instance.SetViewMode (ViewMode.Cardboard);

		// Since we are in cardboard mode we need to enable the GazeInputModule
		EventSystem.current.GetComponent<GazeInputModule> ().enabled = true;
		
		if (GameManager.isPaused) {
			GameManager.instance.UnPauseGame();
			GameManager.instance.pauseMenu2D.gameObject.SetActive (false);
		}
		
		HideButton ();
	}

	public void ShowButton() {
		cardboardButton.gameObject.SetActive (true);
	}

	public void HideButton() {
		cardboardButton.gameObject.SetActive (false);
	}
}
