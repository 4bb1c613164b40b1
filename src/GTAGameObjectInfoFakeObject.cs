/*
 * Holds a named object with a fixed position and object type, exposing both through its interfaces
 * without following any live scene transform.
 */
using UnityEngine;

public class GTAGameObjectInfoFakeObject : GTAGameObjectInfoAbstract, IGetPosition, IGetGTAObjectType
{
    private Vector3 _position = Vector3.zero;
    private GTAObjectType _type = GTAObjectType.enemie;

    public GTAGameObjectInfoFakeObject(string name, Vector3 position, GTAObjectType type) : base (name)
    {
        _type = type;
        _position = position;
    }  
    #region Interfaces
    public Vector3 GetPosition()
    {
        return _position;
    }

    public GTAObjectType GetGTAObjectType()
    {
        return _type;
    }
    #endregion
}
