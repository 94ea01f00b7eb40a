/// <summary>
/// Names two build targets, Evvivan and Shockwave, as enum values.
/// </summary>
public enum EnumBuildTarget 
{
	Evvivan,
	Shockwave
}
