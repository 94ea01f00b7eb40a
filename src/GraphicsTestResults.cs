using UnityEngine;

public enum GraphicsTestResults
{
  /// <summary>
  /// Zero: no failure bit set.
  /// </summary>
  PassedAll = 0,
  /// <summary>
  /// Failures are distinct bits that combine, e.g. 1 | 4 = 5.
  /// </summary>
  FailedShaderModel = 1 << 0,
  FailedVideoMemory = 1 << 1,
  FailedPostProcessing = 1 << 2,
  FailedDepthRenderTextures = 1 << 3,
  FailedShadows = 1 << 4,
}

public enum ShaderModels
{
  /// <summary>
  /// Values run 0 to 3 in declaration order.
  /// </summary>
  Dinosaur,
  ShaderModel1,
  ShaderModel2,
  ShaderModel3,
}
