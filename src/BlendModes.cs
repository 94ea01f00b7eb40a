/*
 * Lists the blend modes passed to TextureProcessing.BlendTextures; PostProcessing uses Add for
 * glow, Normal for screen blur and Multiply for the blend texture.
 */
using UnityEngine;

public enum BlendModes
{
  Normal,
  Lighten,
  Darken,
  Multiply,
  MultiplyDouble,
  Average,
  Add,
  AddSmooth,
  Subtract,
  Difference,
  Negation,
  Screen,
  Exclusion,
  Overlay,
  SoftLight,
  HardLight,
  ColorDodge,
  ColorBurn,
  LinearDodge,
  LinearBurn,
  LinearLight,
  VividLight,
  PinLight,
  HardMix,
  Reflect,
  Glow,
  Phoenix,
  AlphaBlend
}
