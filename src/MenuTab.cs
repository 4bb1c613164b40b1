/*
 * Serializable record for one menu tab: active-state object, passive button, panel prefab and its
 * runtime instance.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class MenuTab
{
    public GameObject ActivButton;

    public Button PassivButton;

    public GameObject PrefabCurrentPanel;

    [HideInInspector]
    public GameObject instanceCurrentPanel;
}
