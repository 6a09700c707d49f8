/// <summary>
/// Track names that are passed to ITimelineEventHandler and ITimelineTrackHandler implementations.
/// </summary>
public enum EventTracks {
	NextSection,
	StageLoading,
	piano_scene1,
	particle_pulse,
	horizon_top,
	horizon_top_hue,
	Opera_Hero,
	Opera_Forte,
	Accents,
	Animations,
	Colors
}
