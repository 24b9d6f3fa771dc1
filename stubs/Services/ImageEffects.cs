// Stand-in for the standard assets' camera image effects BloomOptimized and ColorCorrectionCurves: found by name, nothing but enabled.
using UnityEngine;

public class BloomOptimized : MonoBehaviour
{
}

public class ColorCorrectionCurves : MonoBehaviour
{
}
