/*
 * Shows a UI Image only while its whole rectangle lies inside a parent rectangle, and re-checks
 * this every frame. Start caches the components, falling back to the direct parent's RectTransform
 * when none is assigned in the Inspector. Update then enables or disables the Image from a corner
 * containment test.
 */
using UnityEngine;
using UnityEngine.UI;

public class HideImageByParentRect : MonoBehaviour
{
    RectTransform _thisRect;

    [SerializeField]
    RectTransform _parentRect;

    private Image _image;

    private void Start()
    {
        _thisRect = GetComponent<RectTransform>();

        if (_parentRect == null)
        {
            _parentRect = transform.parent.GetComponent<RectTransform>();
        }

        _image = GetComponent<Image>();
    }

    private void Update()
    {
        if(Contain(_parentRect, _thisRect))
        {
            _image.enabled = true;
        }
        else
        {
            _image.enabled = false;
        }
    }

    /// <summary>
    /// Gets the four world-space corners of the inner rect and tests each one as a screen point
    /// against the outer rect, with no camera given. If any corner falls outside, the result is
    /// false, so a partly overlapping image is hidden.
    /// </summary>
    private bool Contain(RectTransform rectContains, RectTransform rectContained)
    {
        Vector3[] corners = new Vector3[4];

        rectContained.GetWorldCorners(corners);
        
        foreach (Vector3 corner in corners)
        {
            if (!RectTransformUtility.RectangleContainsScreenPoint(rectContains, new Vector2(corner.x, corner.y)))
                return false;
        }

        return true;
    }

    /// <summary>
    /// This overload compares the min and max bounds. Its second branch also accepts rects with
    /// negative width or height by comparing the smaller and larger edge of each axis.
    /// </summary>
    private bool Contain(Rect rectContains, Rect rectContained)
    {
        if(
            rectContains.xMin <= rectContained.xMin &&
            rectContains.yMin <= rectContained.yMin &&
            rectContains.xMax >= rectContained.xMax &&
            rectContains.yMax >= rectContained.yMax
        )
        {
            return true;
        }
        else if (
            Mathf.Min(rectContains.xMin, rectContains.xMax) <= Mathf.Min(rectContained.xMin, rectContained.xMax) &&
            Mathf.Min(rectContains.yMin, rectContains.yMax) <= Mathf.Min(rectContained.yMin, rectContained.yMax) &&
            Mathf.Max(rectContains.xMin, rectContains.xMax) >= Mathf.Max(rectContained.xMin, rectContained.xMax) &&
            Mathf.Max(rectContains.yMin, rectContains.yMax) >= Mathf.Max(rectContained.yMin, rectContained.yMax)
        )
        {
            return true;
        }

        return false;
    }
}
