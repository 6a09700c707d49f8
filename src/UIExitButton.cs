/*
 * Exit button for gaze or pointer: hovering turns it green, leaving turns it white, and selecting
 * turns it blue and quits the application.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

[RequireComponent(typeof(Image))]
public class UIExitButton : MonoBehaviour, ISelectHandler, IPointerEnterHandler, IPointerExitHandler {
	
	private bool loading = false;
	public Sprite selectedSprite;
	private Image image;
	
	void Start() {
		image = GetComponent<Image>();
	}
	
	void ISelectHandler.OnSelect(BaseEventData eventData) {
		
		if (loading) {
			return;
		}
		// Once set, loading blocks further selects and hover colour changes, so the blue stays
		// while quitting.
		loading = true;
		image.color = Color.blue;
		
		Application.Quit();
	}
	
	void IPointerExitHandler.OnPointerExit(PointerEventData eventData) {
		
		if (loading) {
			return;
		}
		image.color = Color.white;
	}
	
	void IPointerEnterHandler.OnPointerEnter(PointerEventData eventData) {
		
		if (loading) {
			return;
		}
		
		image.color = Color.green;
	}
}
