/// <summary>
/// Lists four states: Ground, Air, Wall and Slide.
/// </summary>
public enum aState
{
  Ground,
  Air,
  Wall,
  Slide,
}
