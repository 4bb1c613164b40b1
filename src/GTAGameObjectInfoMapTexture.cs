/*
 * Bundles a map texture with the world offset and size in meters used to place it, plus an icon
 * and description. MiniMapSpriteController searches the registered infos for this type to set up
 * its image.
 */
using UnityEngine;

public class GTAGameObjectInfoMapTexture : GTAGameObjectInfoAbstract, IGetIcon, IGetDescription
{
    private Texture _mapTexture;    
    private Sprite _icon;
    private Vector3 _snapshotOffset = Vector3.zero;
    /// <summary>
    /// The default of 1000 is replaced by the caller's value in the constructor.
    /// </summary>
    private float _sizeInMeters = 1000f;
    private string _description = string.Empty;

    public GTAGameObjectInfoMapTexture(string name, Texture mapTexture, Vector3 offset, float sizeInMeters, Sprite icon, string description) : base(name)
    {
        _mapTexture = mapTexture;
        _snapshotOffset = offset;
        _sizeInMeters = sizeInMeters;
        _icon = icon;
        _description = description;
    }

    public Texture MapTexture
    {
        get
        {
            return _mapTexture;
        }
    }

    public Vector3 SnapshotOffset
    {
        get
        {
            return _snapshotOffset;
        }
    }

    public float SizeInMeters
    {
        get
        {
            return _sizeInMeters;
        }
    }

    #region interface
    public Sprite GetIcon()
    {
        return _icon;
    }

    public string GetDescription()
    {
        return _description;
    }
    #endregion
}
