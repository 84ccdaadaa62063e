// Stand-in for a third-party pixel-perfect camera component, not part of Unity, and the xy()
// extension that comes with it: just the settings PixelSnap reads.
using UnityEngine;

public class PixelPerfectCamera : MonoBehaviour
{
    public bool retroSnap;
    public float assetsPixelsPerUnit = 100;
}

public static class PixelPerfectExtensions
{
    public static Vector2 xy(this Vector3 v)
    {
        return new Vector2(v.x, v.y);
    }
}
