// Stand-in for the sprite-shader effects package: _2dxFX_ColorChange, a component that can only be enabled and disabled.
using UnityEngine;

public class _2dxFX_ColorChange : MonoBehaviour { }
