/// <summary>
/// Lists four kinds of recorded value: integer, float, time and distance.
/// </summary>
public enum EnumRecordType
{
  Int,
  Float,
  Time,
  Distance,
}
