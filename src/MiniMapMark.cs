/*
 * Draws one target on a circular minimap centered on the camera. Each LateUpdate turns the
 * target's offset from the main camera into map units, clamps it to the circle's rim, rotates it
 * by the camera's yaw and writes it as the anchored position, optionally alternating alpha. Init
 * must run before the first LateUpdate because it caches the image, rect, camera and radius. A
 * mark whose target is gone destroys itself.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MiniMapMark : MonoBehaviour
{
    [SerializeField]
    private Transform target;
    public bool migaet;

    private bool _hideOnMiniMap;

    private RectTransform imageRect;
    private Transform mainCamTransform;
    private Image img;
    private float radius;
    private Color def_color;
    private Color new_color;
    private float time_mig;
    private int faza;
    private float mig_interval = 0.3f;

    private float scaleMiniMap = -1;

    /// <summary>
    /// A static registry filled in Start and emptied in OnDestroy. MapIntializator reads it to
    /// place the full-map icons.
    /// </summary>
    private static List<MiniMapMark> _allMarks = new List<MiniMapMark>();


    public Transform Target
    {
        get
        {
            return target;
        }

        set
        {
            // Setting a target resets the color to green and the scale to one. This touches img,
            // so Init must have run first.
            SetColor(Color.green);
            SetScale(Vector3.one);

            target = value;
        }
    }

    public bool HideOnMiniMap
    {
        get
        {
            return _hideOnMiniMap;
        }

        set
        {
            _hideOnMiniMap = value;
        }
    }

    public static List<MiniMapMark> AllMarks
    {
        get
        {
            return _allMarks;
        }
    }

    public Image Img
    {
        get
        {
            return img;
        }
    }

    public Color Def_color
    {
        get
        {
            return def_color;
        }
    }

    private void Start()
    {
        _allMarks.Add(this);
    }

    private void OnDestroy()
    {
        _allMarks.Remove(this);
    }

    public void Init()
    {
        img = GetComponent<Image>();
        imageRect = GetComponent<RectTransform>();
        mainCamTransform = Camera.main.transform;
        // The radius is half the parent's width minus half this icon's width, which keeps a
        // clamped icon inside the circle. A parent 200 wide with an icon 20 wide gives 90.
        radius = transform.parent.GetComponent<RectTransform>().rect.width / 2 - imageRect.rect.width / 2;

        time_mig = Time.time;

        def_color = img.color;
        def_color.a = 1f;

        new_color = img.color;
        new_color.a = 0.5f;
    }

    public void SetColor(Color newColor)
    {
        def_color = newColor;
        new_color = newColor;
        new_color.a = new_color.a * 0.5f;

        img.color = def_color;
    }

    public void SetScale(Vector3 scale)
    {
        transform.localScale = scale;
    }

    private void LateUpdate()
    {
        if (target)
        {

            if(HideOnMiniMap)
            {
                img.enabled = false;

                return;
            }
            else
            {
                if (!img.enabled)
                    img.enabled = true;
            }

            // Cached once, from the minimap image's x scale, on the first frame in which the
            // controller exists. Until then the factor stays -1.
            if (scaleMiniMap < 0 && MiniMapSpriteController.inst != null)
                scaleMiniMap = MiniMapSpriteController.inst.ImageRect.localScale.x;

            Vector3 v = (target.position - mainCamTransform.position) * scaleMiniMap;
            v.y = 0f;

            // Targets beyond the radius are pinned to the rim in their own direction. With a
            // radius of 90, an offset of length 150 is scaled down to 90.
            if (v.magnitude > radius)
            {
                v = v.normalized * radius;
            }

            v = Quaternion.Euler(0f, -mainCamTransform.eulerAngles.y, 0f) * v;
            imageRect.anchoredPosition = new Vector2(v.x, v.z);

            // When enabled, switches between the full-alpha and half-alpha colors every 0.3
            // seconds of game time.
            if (migaet)
            {
                if (Time.time > time_mig + mig_interval)
                {
                    time_mig = Time.time;

                    if (faza == 0)
                    {
                        img.color = def_color;
                        faza = 1;
                    }
                    else
                    {
                        img.color = new_color;
                        faza = 0;
                    }
                }
            }
        }
        else
        {
            if(img.enabled)
                img.enabled = false;

            Destroy(gameObject);
        }
    }
}
