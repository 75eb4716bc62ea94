//提示框类型 (hint popups)
public enum hitinfoid
{
	/// <summary>
	/// Order fixes the numeric values, starting with battlelock at 0.
	/// </summary>
	battlelock,
	levellock,
	rank,
	garageweapon,
	challengelevel,
	challengetimes,
	boxnull,
	ship_click
}
