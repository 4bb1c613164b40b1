/*
 * Adds rotation to the universal info. GetRotation reads the inherited transform's current world
 * rotation on each call, the same way GetPosition reads its position.
 */
using UnityEngine;

public class GTAGameObjectInfoUniversalRotation : GTAGameObjectInfoUniversal, IGetRotation
{
    public GTAGameObjectInfoUniversalRotation(string name, Transform transform, string description, string history,
        string parameters, GTAObjectType type, Sprite icon, bool needIdicateOnScene = false) : base (name, transform, description, history,
        parameters, type, icon, needIdicateOnScene)
    {

    }

    public Quaternion GetRotation()
    {
        return _transform.rotation;
    }
}
