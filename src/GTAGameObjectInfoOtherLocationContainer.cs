/*
 * Pairs another info object with an integer location. Both are set once in the constructor and
 * exposed read-only.
 */
using UnityEngine;

public class GTAGameObjectInfoOtherLocationContainer : GTAGameObjectInfoAbstract
{
    private int _location;
    private GTAGameObjectInfoAbstract _objectInfo;

    public GTAGameObjectInfoOtherLocationContainer(string name, int location, GTAGameObjectInfoAbstract objectInfo) : base(name)
    {
        _location = location;
        // The wrapped info is kept by reference, so later changes to that object show through
        // ObjectInfo.
        _objectInfo = objectInfo;
    }

    public int Location
    {
        get
        {
            return _location;
        }
    }

    public GTAGameObjectInfoAbstract ObjectInfo
    {
        get
        {
            return _objectInfo;
        }
    }
}
