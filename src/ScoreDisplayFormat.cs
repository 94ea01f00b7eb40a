/*
 * Lists ways to format a shown score: plain, commas, money, time, percent.
 */
using UnityEngine;

public enum ScoreDisplayFormat
{
  Default,
  Commas,
  Money,
  Time,
  Percent,
}
