/// <summary>
/// The levels; each has a track enum of its own name.
/// </summary>
public enum Levels
{
	Stampede,
	Badlands,
	England,
	KOH,
	Baja,
	Alaska
}

/// <summary>
/// Stampede's races; the names, with spaces for '_', are LevelManager's leaderboard keys.
/// </summary>
public enum Stampede
{
	Stampede_1 = 1,
	Stampede_2,
	Stampede_3,
	Stampede_4,
	Stampede_5,
	Stampede_6
}

/// <summary>
/// Badlands' races.
/// </summary>
public enum Badlands
{
	Badlands_1 = 1,
	Badlands_2,
	Badlands_3,
	Badlands_4,
	Badlands_5,
	Badlands_6
}

/// <summary>
/// England's races.
/// </summary>
public enum England
{
	King_of_the_Valleys_1 = 1,
	King_of_the_Valleys_2,
	King_of_the_Valleys_3,
	King_of_the_Valleys_4,
	King_of_the_Valleys_5,
	King_of_the_Valleys_6
}

/// <summary>
/// KOH's races, in the leaderboard table's order.
/// </summary>
public enum KOH
{
	Outer_Limits_Short = 1,
	Outer_Limits_Long,
	Wrecking_Ball_Short,
	Wrecking_Ball_Long,
	Backdoor_Short,
	Backdoor_Long
}

/// <summary>
/// Baja's races.
/// </summary>
public enum Baja
{
	Baja_1 = 1,
	Baja_2,
	Baja_3,
	Baja_4,
	Baja_5,
	Baja_6,
	Baja_7,
	Baja_8
}

/// <summary>
/// Alaska's races; they have no leaderboard.
/// </summary>
public enum Alaska
{
	Alaska_1 = 1,
	Alaska_2,
	Alaska_3,
	Alaska_4,
	Alaska_5,
	Alaska_6
}

/// <summary>
/// How the races are played: single time trials or the career's seasons.
/// </summary>
public enum GameModes
{
	TimeTrials,
	Career
}

/// <summary>
/// The career's seasons.
/// </summary>
public enum Season
{
	Season_1,
	Season_2,
	Season_3
}

/// <summary>
/// A setting that is off or on.
/// </summary>
public enum OptionsOnOff
{
	Off,
	On
}

/// <summary>
/// Which hand the controls are laid out for.
/// </summary>
public enum Handedness
{
}

/// <summary>
/// The on-screen control layout.
/// </summary>
public enum ControlLayout
{
}

/// <summary>
/// The trucks.
/// </summary>
public enum Vehicles
{
}
