/*
 * Describes a live scene object. Position is read from its Transform on each call, while the icon,
 * texts, type and scene-indication flag are fixed at construction. MarkOnSceneGenerator reads
 * IsNeedToIndicate, GetTransform and GetGTAObjectType to decide whether to spawn an arrow over the
 * object and which one.
 */
using UnityEngine;

public class GTAGameObjectInfoUniversal : GTAGameObjectInfoAbstract, IGetPosition, IGetIcon, IGetDescription, IGetHistoryText, IGetParametersText, IGetGTAObjectType, IIndicatebleOnSceneObject
{
    /// <summary>
    /// Protected so the rotation subclass can read the same transform. GetPosition dereferences it
    /// on every call, so the transform must stay valid for as long as positions are queried.
    /// </summary>
    protected Transform _transform;
    private Sprite _icon;
    private string _description = string.Empty;
    private string _history = string.Empty;
    private string _parameters = string.Empty;
    private GTAObjectType _type = GTAObjectType.enemie;
    private bool _needIndicateOnScene;

    public GTAGameObjectInfoUniversal(string name, Transform transform, string description, string history,
        string parameters, GTAObjectType type, Sprite icon, bool needIdicateOnScene = false) : base(name)
    {
        _type = type;
        _transform = transform;
        _description = description;
        _history = history;
        _parameters = parameters;
        _icon = icon;
        _type = type;
        _needIndicateOnScene = needIdicateOnScene;
    }

    #region interfaces
    public Transform GetTransform()
    {
        return _transform;
    }

    public bool IsNeedToIndicate()
    {
        return _needIndicateOnScene;
    }

    public Vector3 GetPosition()
    {
        return _transform.position;
    }

    public Sprite GetIcon()
    {
        return _icon;
    }

    public string GetDescription()
    {
        return _description;
    }

    public string GetHistoryText()
    {
        return _history;
    }

    public string GetParametersText()
    {
        return _parameters;
    }

    public GTAObjectType GetGTAObjectType()
    {
        return _type;
    }
    #endregion
}
