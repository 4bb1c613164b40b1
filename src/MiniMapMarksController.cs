/*
 * Creates minimap marks on request, at most one per frame. RequestMark queues a callback unless
 * the same delegate is already queued. Update instantiates a mark under this transform, runs Init,
 * hands the mark to the oldest callback and then dequeues it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MiniMapMarksController : MonoBehaviour
{
    [SerializeField]
    private Transform _baseMiniMapMark;

    private static List<Action<MiniMapMark>> _markCreateRequestes = new List<Action<MiniMapMark>>();

    public static void RequestMark(Action<MiniMapMark> eventOnMarkCreated)
    {
        if (!_markCreateRequestes.Contains(eventOnMarkCreated))
        {
            _markCreateRequestes.Add(eventOnMarkCreated);
        }
    }

    private void Update()
    {
        if (_markCreateRequestes.Count == 0)
            return;

        if (_markCreateRequestes[0] == null)
        {
            _markCreateRequestes.RemoveAt(0);
            return;
        }

        try
        {
            _markCreateRequestes[0](CreateMark());

            _markCreateRequestes.RemoveAt(0);
        }
        catch
        {
            _markCreateRequestes.RemoveAt(0);
        }
    }

    private MiniMapMark CreateMark()
    {
        Transform mark = Instantiate(_baseMiniMapMark);

        Vector3 oldScale = mark.localScale;

        mark.SetParent(transform);

        mark.GetComponent<MiniMapMark>().Init();

        mark.localScale = oldScale;

        return mark.GetComponent<MiniMapMark>();
    }
}
