/// <summary>
/// View modes; NonCardboard is an alias that shares Handheld's value.
/// </summary>
public enum ViewMode {
	Cardboard,
	Handheld,
	Instahand,
	NonCardboard = Handheld
}
