/*
 * When enabled, fills a RawImage with the minimap texture and places one icon for each registered
 * MiniMapMark plus a blue icon for the main camera. It then passes all the icons to the configured
 * receiver's OnMapMarksInitComplite. Disabling destroys the icons, so each enable rebuilds them
 * from scratch.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MapIntializator : MonoBehaviour
{
    [SerializeField]
    private Transform _iconPrefub;

    [SerializeField]
    private Transform _sendMessegeOnInitComplite;

    private List<Transform> _iconsList = new List<Transform>();

    private void OnEnable()
    {
        GetComponent<RawImage>().texture = MiniMapSpriteController.inst.MiniMapTexture;

        foreach (MiniMapMark mark in MiniMapMark.AllMarks)
        {
            AddIcon(mark.Target.position, mark.Def_color, 
                -mark.transform.localEulerAngles.z, mark.Img.sprite);
        }

        Transform markerCameraMain = AddIcon(Camera.main.transform.position,
            Color.blue, Camera.main.transform.eulerAngles.y);

        if (_sendMessegeOnInitComplite != null)
        {
            _sendMessegeOnInitComplite.SendMessage("OnMapMarksInitComplite", _iconsList.ToArray());
        }
    }

    private Transform AddIcon(Vector3 worldPos, Color iconColor, float upRotation = 0f, Sprite icon = null)
    {
        Transform t = Instantiate(_iconPrefub, transform);

        t.localScale = Vector3.one;
        // The local position is world X/Z minus the snapshot offset, one unit per meter. For
        // example, a target at (120, y, 30) with offset (100, 0, 10) lands at (20, 20).
        t.localPosition = new Vector3(worldPos.x - MiniMapSpriteController.inst.snapshotOffset.x,
            worldPos.z - MiniMapSpriteController.inst.snapshotOffset.z, 0f);

        // The given angle is negated here. Mark icons therefore keep their own z rotation, because
        // it was passed in already negated, while the camera icon turns by its negative yaw.
        t.localEulerAngles = new Vector3(0f, 0f, -upRotation);

        if (icon != null)
        {
            t.GetComponent<Image>().sprite = icon;
        }

        t.GetComponent<Image>().color = iconColor;

        _iconsList.Add(t);

        return _iconsList[_iconsList.Count - 1];
    }

    private void OnDisable()
    {
        foreach (Transform t in _iconsList)
        {
            Destroy(t.gameObject);
        }

        _iconsList.Clear();
    }
}
