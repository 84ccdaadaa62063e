using UnityEngine;

/// <summary>
/// Applies transform snapping to sprite renderers so that they are pixel perfect with a given camera
/// Applied even when the camera is stopped, tracking the rendered object's position
/// </summary>
public class PixelSnap : MonoBehaviour
{
    /// <summary>
    /// Pivot data comes from the sprite present at Start; a sprite swapped in later keeps the old
    /// pivot offset.
    /// </summary>
    private Sprite sprite;
    
    private Vector3 actualPosition; // The original transform position
    private bool shouldRestorePosition;

    private void Start()
    {
        var spriteRenderer = GetComponent<SpriteRenderer>();
        if (spriteRenderer != null)
        {
            sprite = spriteRenderer.sprite;
        }
        else
        {
            sprite = null;
        }
    }

    /// <summary>
    /// Called per camera just before rendering. The snapped position set here is undone in
    /// OnRenderObject, so game logic always reads the unsnapped position.
    /// </summary>
    private void OnWillRenderObject()
    {
        var camera = Camera.current;
        if (!camera)
        {
            return;
        }
        var pixelPerfectCamera = camera.GetComponent<PixelPerfectCamera>();        
        // Snapping only happens for cameras carrying a PixelPerfectCamera with retroSnap on. Other
        // cameras see the unsnapped transform.
        bool retroSnap = pixelPerfectCamera == null ? false : pixelPerfectCamera.retroSnap;
        if (!retroSnap)
        {
            return;
        }

        shouldRestorePosition = true;
        actualPosition = transform.position;

        // Screen pixels per world unit, e.g. pixelHeight 720 with orthographicSize 5 gives 72.
        float pixelsPerUnit = camera.pixelHeight / (2f * camera.orthographicSize);
        float unitsPerPixel = 1.0f / pixelsPerUnit;

        Vector2 cameraPosition = camera.transform.position.xy();
        Vector2 deltaPosition = actualPosition.xy() - cameraPosition;

        // Small correction based on camera width/height being odd (so the sprite will snap to the pixels' center)
        Vector2 unitsToPixelsCorrection = new Vector2();
        unitsToPixelsCorrection.x = ((camera.pixelWidth % 2 == 0) ? 0.0f : 0.5f);
        unitsToPixelsCorrection.y = ((camera.pixelHeight % 2 == 0) ? 0.0f : 0.5f);

        Vector2 spritePivotCorrection = new Vector2(0f, 0f);
        Vector2 pivotRemainder = new Vector2(0f, 0f);

        if (sprite != null)
        {
            // Calculate the difference between the pivot and the closest pixel (pivots at corners will yield 0, pivots at the center will give us either 0.5 or -0.5)
            Vector2 pivot = sprite.pivot - new Vector2(Mathf.Floor(sprite.pivot.x), Mathf.Floor(sprite.pivot.y));

            if (retroSnap)
            {
                pivotRemainder = pivot;
            }
            else
            {
                float spritePixelsToUnits = pixelsPerUnit / sprite.pixelsPerUnit;
                pivot *= spritePixelsToUnits;

                pivotRemainder = pivot - new Vector2(Mathf.Floor(pivot.x), Mathf.Floor(pivot.y));
                spritePivotCorrection = pivot - pivotRemainder;
            }
        }

        // Snap the delta transform position so that the sprite will appear pixel-perfect
        if (retroSnap)
        {
            // Offset the position by 0.5 pixels for cameras with odd heights / widths
            float assetsPixelsPerUnit = pixelPerfectCamera.assetsPixelsPerUnit;
            float assetsUnitsPerPixel = 1.0f / assetsPixelsPerUnit;
            float spritePixelsToUnitsCorrection = pixelsPerUnit / assetsPixelsPerUnit;
            // Half-pixel screen offsets are converted into asset pixels, e.g. 72 screen px per
            // unit over 16 asset PPU is 4.5, so 0.5 becomes about 0.11.
            unitsToPixelsCorrection.x /= spritePixelsToUnitsCorrection;
            unitsToPixelsCorrection.y /= spritePixelsToUnitsCorrection;

            // Offsets are removed before rounding and added back after, so the result lands on the
            // shifted grid. E.g. a delta of 1.03 units at 16 PPU is 16.48 asset pixels, rounded to
            // 16, giving 1.0 unit.
            deltaPosition.x = (Mathf.Round((deltaPosition.x / assetsUnitsPerPixel) - unitsToPixelsCorrection.x - pivotRemainder.x) + unitsToPixelsCorrection.x + pivotRemainder.x) * assetsUnitsPerPixel;
            deltaPosition.y = (Mathf.Round((deltaPosition.y / assetsUnitsPerPixel) - unitsToPixelsCorrection.y - pivotRemainder.y) + unitsToPixelsCorrection.y + pivotRemainder.y) * assetsUnitsPerPixel;
        }
        else
        {
            deltaPosition.x = (Mathf.Round((deltaPosition.x / unitsPerPixel) - unitsToPixelsCorrection.x - pivotRemainder.x) + unitsToPixelsCorrection.x + pivotRemainder.x + spritePivotCorrection.x) * unitsPerPixel;
            deltaPosition.y = (Mathf.Round((deltaPosition.y / unitsPerPixel) - unitsToPixelsCorrection.y - pivotRemainder.y) + unitsToPixelsCorrection.y + pivotRemainder.y + spritePivotCorrection.y) * unitsPerPixel;            
        }

        cameraPosition = deltaPosition + cameraPosition;
        // Z is kept so depth sorting is unaffected.
        transform.position = new Vector3(cameraPosition.x, cameraPosition.y, actualPosition.z);
    }

    private void OnRenderObject()
    {
        // Don't apply pixel snapping to the object's transform itself
        if (shouldRestorePosition)
        {
            // Restores only when a snap was applied for this render; otherwise the transform is
            // left alone.
            shouldRestorePosition = false;
            transform.position = actualPosition;
        }
    }

}
