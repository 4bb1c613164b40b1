/*
 * Pairs a name with a UniversalMapMarks value and exposes it read-only through UniversalMark. It
 * carries no position or icon.
 */
using UnityEngine;

public class GTAGameObjectInfoUniversalMapMark : GTAGameObjectInfoAbstract
{
    private UniversalMapMarks _mark;

    public GTAGameObjectInfoUniversalMapMark(string name, UniversalMapMarks mark) : base(name)
    {
        _mark = mark;
    }

    public UniversalMapMarks UniversalMark
    {
        get
        {
            return _mark;
        }
    }
}
