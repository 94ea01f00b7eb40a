/*
 * Lists four states: Ground, Air, Wall and Slide, the same names as aState.
 */
using UnityEngine;

public enum State
{
  Ground,
  Air,
  Wall,
  Slide,
}
