/*
 * Keeps one arrow object in the scene for each registered info that asks to be indicated. Start
 * subscribes to the info manager's add and remove events and replays every existing entry through
 * the add handler, so infos registered earlier also get arrows. Arrows are stored under the info's
 * key and destroyed when that key is removed, and OnDestroy unsubscribes both handlers.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MarkOnSceneGenerator : MonoBehaviour
{
    [SerializeField]
    private Mark[] _marksPerefubs = new Mark[3];

    private Dictionary<int, Transform> _createdMarks = new Dictionary<int, Transform>();

    private void Start()
    {
        GTAGameObjectsInfoManager.OnAdd += OnInfoAdd;
        GTAGameObjectsInfoManager.OnRemove += OnInfoRemove;

        foreach(KeyValuePair<int, GTAGameObjectInfoAbstract> kvp in GTAGameObjectsInfoManager.GetAll())
        {
            OnInfoAdd(kvp.Key, kvp.Value);
        }
    }

    private void OnInfoAdd(int key, GTAGameObjectInfoAbstract info)
    {
        if (info is IIndicatebleOnSceneObject && info is IGetGTAObjectType)
        {
            IIndicatebleOnSceneObject i = (IIndicatebleOnSceneObject)info;
            IGetGTAObjectType g = (IGetGTAObjectType)info;

            if(!i.IsNeedToIndicate())
                return;

            CreateMark(key, i.GetTransform(), g.GetGTAObjectType());           
        }
    }

    private void OnInfoRemove(int key, GTAGameObjectInfoAbstract info)
    {
        DestroyMark(key);
    }

    private void CreateMark(int key, Transform transformTarget, GTAObjectType type)
    {
        Transform arrow = null;

        // The loop does not stop at the first match, so when several prefabs share a type the last
        // one in the array wins. A type with no prefab gets no arrow.
        foreach (Mark mark in _marksPerefubs)
        {
            if (mark.type == type)
            {
                arrow = mark.arrow.transform;
            }
        }

        if (arrow == null)
            return;

        Transform prefub = Instantiate(arrow);

        Animator anim = transformTarget.GetComponentInChildren<Animator>();

        // For humanoid rigs the arrow follows the hips, and its height is the hips-to-head
        // distance plus 1.5; a distance of 0.7 gives 2.2. Other targets use the given transform
        // and keep the prefab's own height.
        if (anim != null && anim.isHuman)
        {
            Transform hips = anim.GetBoneTransform(HumanBodyBones.Hips);
            Transform head = anim.GetBoneTransform(HumanBodyBones.Head);

            float height = Vector3.Distance(hips.position, head.position);

            prefub.GetComponent<ArrowAnimation>().targetGoal = anim.GetBoneTransform(HumanBodyBones.Hips);
            prefub.GetComponent<ArrowAnimation>().height = height + 1.5f;
        }
        else
        {
            prefub.GetComponent<ArrowAnimation>().targetGoal = transformTarget;
        }

        _createdMarks.Add(key, prefub);
    }

    private void DestroyMark(int key)
    {
        Transform arrow;
        if(_createdMarks.TryGetValue(key, out arrow))
        {
            // The arrow may already have been destroyed elsewhere, which makes it compare as null,
            // so the key is removed either way.
            if (arrow != null)
                Destroy(arrow.gameObject);

            _createdMarks.Remove(key);
        }
    }

    private void OnDestroy()
    {
        GTAGameObjectsInfoManager.OnAdd -= OnInfoAdd;
        GTAGameObjectsInfoManager.OnRemove -= OnInfoRemove;
    }

    [System.Serializable]
    public class Mark
    {
        public ArrowAnimation arrow;
        public GTAObjectType type;
    }
}
