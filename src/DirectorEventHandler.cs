/*
 * Implements ITimelineEventHandler with an empty body, so every event it receives is ignored.
 */
using UnityEngine;

public class DirectorEventHandler : MonoBehaviour, ITimelineEventHandler {

	void ITimelineEventHandler.HandleEvent(EventTriggers trigger, EventTracks track) {
	}

}
