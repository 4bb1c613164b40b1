/*
 * Rotates and shifts the minimap image to follow the main camera. Until a map texture is found,
 * each LateUpdate polls the info manager for the first GTAGameObjectInfoMapTexture it enumerates
 * and takes its texture, offset and size. After that, the image spins with the camera's yaw and
 * its pivot moves to the camera's place on the map.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MiniMapSpriteController : MonoBehaviour
{
    private Texture _miniMapTexture;

    private Transform mainCamTransform;
    private RectTransform imageRect;

    public Vector3 snapshotOffset = Vector3.zero;
    private float _miniMapSize = 500f;

    public Texture MiniMapTexture
    {
        get
        {
            return _miniMapTexture;
        }
    }

    public RectTransform ImageRect
    {
        get
        {
            return imageRect;
        }
    }

    private void Start()
    {
        inst = this;

        mainCamTransform = Camera.main.transform;
        imageRect = GetComponent<RectTransform>();
    }

    private void LateUpdate()
    {
        if(_miniMapTexture == null)
        {
            InitImage();

            return;
        }

        imageRect.eulerAngles = new Vector3(0f, 0f, mainCamTransform.eulerAngles.y);

        // The pivot is the camera's fraction across the map. With a size of 500 and the camera 100
        // past the offset in x, pivot x is 0.5 + 0.2 = 0.7.
        imageRect.pivot = new Vector2(
            0.5f + ((mainCamTransform.position.x - snapshotOffset.x) / _miniMapSize),
            0.5f + ((mainCamTransform.position.z - snapshotOffset.z) / _miniMapSize));
    }

    private void InitImage()
    {
        foreach (System.Collections.Generic.KeyValuePair<int, GTAGameObjectInfoAbstract> kvp in GTAGameObjectsInfoManager.GetAll())
        {
            if (kvp.Value is GTAGameObjectInfoMapTexture)
            {
                GTAGameObjectInfoMapTexture info = (kvp.Value as GTAGameObjectInfoMapTexture);

                _miniMapTexture = info.MapTexture;

                snapshotOffset = info.SnapshotOffset;

                _miniMapSize = info.SizeInMeters;

                GetComponent<RawImage>().texture = _miniMapTexture;

                return;
            }
        }
    }

    /// <summary>
    /// Assigned in Start, and other scripts reach the controller through it. It stays null until
    /// then.
    /// </summary>
    public static MiniMapSpriteController inst = null;
}
