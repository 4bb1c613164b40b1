/*
 * Finds the map mark matching a configured object type and clickability, for other components to
 * read. OnEnable first resolves markType to the first info-manager key whose getter reports that
 * type, then scans registered map-mark infos for one with that key and clickability. If none
 * matches, it subscribes to GTAGameObjectsInfoManager.OnAdd and waits for a matching mark to be
 * added. Listeners learn of the result through OnMarkFound.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

public class FindMapMark : MonoBehaviour
{
	[SerializeField]
	private GTAObjectType markType = GTAObjectType.enemie;
	[SerializeField]
	private bool isClickable = true;

	private UniversalMapMarks mark;

	public bool IsMarkInitialized
	{
		get
		{
			return mark != null;
		}
	}

	public UniversalMapMarks Mark {
		get
		{
			return mark;
		}
		// Null is ignored so a found mark is never cleared; the event fires on every non-null
		// assignment, even of the same mark.
		private set
		{
			if(value != null)
			{
				mark = value;
				if (OnMarkFound != null)
				{
					OnMarkFound();
				}
			}
		}
	}

	private int key;

	public event Action OnMarkFound;

	private bool subscribed;

	private void OnEnable()
	{
		//Find key by type
		foreach(KeyValuePair<int, IGetGTAObjectType> objectTypeGetter in GTAGameObjectsInfoManager.GetAll<IGetGTAObjectType>())
		{
			// If no getter reports markType, key keeps its previous value, 0 on the first enable.
			if(objectTypeGetter.Value.GetGTAObjectType() == markType)
			{
				key = objectTypeGetter.Key;
				break;
			}
		}

		//Find mark by type and name
		Dictionary<int,GTAGameObjectInfoUniversalMapMark> info = GTAGameObjectsInfoManager.GetAll<GTAGameObjectInfoUniversalMapMark>();
		foreach(GTAGameObjectInfoUniversalMapMark markInfo in info.Values)
		{
			UniversalMapMarks markComponent = markInfo.UniversalMark;
			if(markComponent.KeyOfGameObjectInfo == key && markComponent.IsClickable == isClickable)
			{
				Mark = markInfo.UniversalMark;
				break;
			}
		}

		//Subscribe if mark is not initialized
		if(Mark == null && !subscribed)
		{
			GTAGameObjectsInfoManager.OnAdd += OnAddInfo;
			subscribed = true;
		}
	}

	/// <summary>
	/// Unsubscribes at the first match, so a later mark with the same key and clickability doesn't
	/// replace the found one.
	/// </summary>
	private void OnAddInfo(int dictKey, GTAGameObjectInfoAbstract info)
	{
		if(info is GTAGameObjectInfoUniversalMapMark)
		{
			GTAGameObjectInfoUniversalMapMark markInfo = info as GTAGameObjectInfoUniversalMapMark;
			UniversalMapMarks markComponent = markInfo.UniversalMark;
			if(markComponent.KeyOfGameObjectInfo == key && markComponent.IsClickable == isClickable)
			{
				Mark = markComponent;
				GTAGameObjectsInfoManager.OnAdd -= OnAddInfo;
				subscribed = false;
			}
		}
	}

	/// <summary>
	/// Unsubscribes only on destroy; disabling and re-enabling while still waiting keeps the one
	/// subscription.
	/// </summary>
	private void OnDestroy()
	{
		if(subscribed)
		{
			GTAGameObjectsInfoManager.OnAdd -= OnAddInfo;
		}
	}
}
