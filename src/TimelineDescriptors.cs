/*
 * Replays a prerecorded timeline against the playing AudioSource. Start reads one binary resource
 * into two time-ordered event tables and a per-frame descriptor array. Each Update then moves two
 * playheads past every event the audio clock has reached and hands each event to TimelineEvents.
 * It also copies the current frame's descriptor into Guitar.
 */
using System;
using UnityEngine;
using UnityEngine.Audio;

public class TimelineDescriptors : MonoBehaviour {

	private const int FrameCount = 21600;

	private TimelineEvents timelineEvents;

	private struct BasicEvent {
		public double time;
		public EventTracks index; //that event to be triggered
	}
	private struct TriggerEvent {
		public double time;
		public EventTriggers trigger;
		public EventTracks index;
	}
	/// <summary>
	/// Each table ends with a sentinel timed five seconds past the clip length, which the audio
	/// clock never reaches, so the Update loops stop before running off the array.
	/// </summary>
	private BasicEvent[] basicEvents; //DONT Access Directly, SET IN START()
	private TriggerEvent[] triggerEvents; //DONT Access Directly, SET IN START()
	
	private AudioSource audioSource;

	//SONGMETRICS DEFS
	//When Current Attribute Is Greater Than Index, Trigger Event
	private int basicEventsPlayhead; //Audiosource.time
	private int magnitudeEventsPlayhead; //Audiosource.time
	private int triggerEventsPlayhead; //AudioSource.time
	private int magnitudeTriggerEventsPlayhead; //Audiosource.time

	private float[] descriptors;
	public float Guitar;
	// Use this for initialization
	void Start () {
		timelineEvents = GetComponent<TimelineEvents> ();
		audioSource = GetComponent<AudioSource> ();


		//Load Metadata Files
		TextAsset metadata = Resources.Load ("Final Sync Adjust") as TextAsset;
		// Records are read back to back through one running offset: 525 basic events of 12 bytes,
		// then 40 trigger events of 16 bytes, then 21600 floats, so descriptors start at byte 6300
		// + 640 = 6940; BitConverter reads in the machine's byte order.
		byte[] buf = metadata.bytes;
		int offset = 0;
		//Basic Events

		basicEvents = new BasicEvent[525+1];
		for(int i = 0; i < 525; i++){
			basicEvents[i] = new BasicEvent();

			basicEvents[i].time = BitConverter.ToDouble(buf, offset);
			offset += 8;
			basicEvents[i].index = (EventTracks)BitConverter.ToInt32(buf, offset);
			offset += 4;
		}
		basicEvents[basicEvents.Length-1].time = audioSource.clip.length+5.0f;

		//Trigger Events

		triggerEvents = new TriggerEvent[40+1];
		for (int i = 0; i < 40; i++) {
			triggerEvents [i] = new TriggerEvent ();

			triggerEvents [i].time =  BitConverter.ToDouble(buf, offset);
			offset += 8;
			triggerEvents [i].trigger = (EventTriggers)BitConverter.ToInt32(buf, offset);
			offset += 4;
			triggerEvents [i].index = (EventTracks)BitConverter.ToInt32(buf, offset);
			offset += 4;
		}
		triggerEvents [triggerEvents.Length-1].time = audioSource.clip.length+5.0f;

		//SongDescriptors
		descriptors = new float[FrameCount * 1];
		for (int i = 0; i < FrameCount * 1; i++) {
			descriptors[i] = BitConverter.ToSingle (buf, offset);
			offset += 4;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (!audioSource.isPlaying)
			return;

		double currentTime = audioSource.time;
		// Every event already due fires in the same frame, in table order; a NextSection track
		// advances the section instead of being dispatched.
		while (basicEvents [basicEventsPlayhead].time <= currentTime) {
			if (basicEvents[basicEventsPlayhead].index == EventTracks.NextSection) {
				timelineEvents.incrementSection ();
			} else
				timelineEvents.triggerBasicEvent (basicEvents [basicEventsPlayhead].index);
			
			basicEventsPlayhead ++;
		}

		while (triggerEvents [triggerEventsPlayhead].time <= currentTime) {
			timelineEvents.triggerTriggerEvent 
				(triggerEvents [triggerEventsPlayhead].trigger,
				 triggerEvents [triggerEventsPlayhead].index);
			
			triggerEventsPlayhead ++;
		}

		// Descriptors hold one value per sixtieth of a second, so a time of 2.5 s reads frame 150.
		int frameOffset = ((int)(currentTime * 60)*1 );
		Guitar = descriptors [frameOffset+0];
	}

	private void Restart() {
		basicEventsPlayhead = magnitudeEventsPlayhead = triggerEventsPlayhead = magnitudeTriggerEventsPlayhead = 0;
	}
}
