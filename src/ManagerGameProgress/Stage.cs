/*
 * Runs one stage. On Start it spawns the NPCs listed in levelData near its own position through
 * ManagerCharacters, sets drop flags on non-boss spawn points, and calls SpawnNpc on each. While
 * enabled it tracks non-player CharLife objects reported by NPCEventMaster.OnNPCSpawned and drops
 * them on OnNPCDied. Once every spawn point reports spawned and none remain, it activates the
 * "PointNextStage" child and shows an arrow marker aimed at it. A coroutine waits for the player
 * before adding the extra prefabs. StageTrigger asks the parent ManagerGameProgress for the next
 * stage when the player enters it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace ManagerGameProgress
{
	public class Stage : MonoBehaviour
	{		
	    [SerializeField]
	    private Data[] levelData;
	    [SerializeField]
	    private int _aids = 1;//Numero de aidkits a spawnear
	    [SerializeField]
	    private int _continues = 0;
	    [SerializeField]
	    private int _hasWeapons = 0;
	    
	    [SerializeField]
	    ManagerCharacters _managerCharacters;

	    /// <summary>
	    /// Filled by Spawn in Start; it is used both to hand out drop flags and by CheckAllSpawned.
	    /// </summary>
	    SpawnPointNPCAsset[] _cheackListSpawned;

        [HideInInspector]
        public GameObject triggerPastel;
        /// <summary>
        /// Its activeSelf also acts as the cleared flag, so the arrow is made once per activation.
        /// </summary>
        GameObject triggerNextStage;
        const string stageName = "PointNextStage";
        [SerializeField]
        GameObject[] prefabs;
        CustomYieldInstruction _waitFor3Seconds;
        Coroutine coroutine;
        bool prefabsAdded;
        GameObject _goArrow;
        [SerializeField]
        string _canvasArrowPrefab = "CanvasArrow";
        List<CharLife> _lisEnemies = new List<CharLife>();

        public SpawnPointNPCAsset[] Spawn() {
            List<SpawnPointNPCAsset> goSpawned = new List<SpawnPointNPCAsset>();
            for (int i = 0; i < levelData.Length; i++)
            {
                for (int j = 0; j < levelData[i].count; j++)
                {
                    // Each axis gets an offset between 1 and 3. A stage at (10,0,0) with offset
                    // (2.5,0,1.2) gives (12.5,0,1.2), which is then dropped onto whatever lies
                    // below.
                    Vector3 randomVector = new Vector3(Random.Range(1f, 3f), 0, Random.Range(1f, 3f));
                    Vector3 position = base.transform.position + randomVector;
                    // A Ray's direction is normalized and Raycast is called without a distance, so
                    // the 100 does not limit the range. The ray starts at stage height, so ground
                    // above that point is not found.
                    Ray ray = new Ray(position, Vector3.down * 100);
                    RaycastHit hit;
                    Physics.Raycast(ray, out hit);
                    // If nothing is hit, the NPC spawns at the offset point at stage height.
                    if (hit.collider == null)
                    {
                        var go = (_managerCharacters.Spawn(levelData[i].characterType, position)).GetComponent<SpawnPointNPCAsset>();
                        goSpawned.Add(go);
                    }
                    else
                    {
                        var go = (_managerCharacters.Spawn(levelData[i].characterType, hit.point)).GetComponent<SpawnPointNPCAsset>();
                        goSpawned.Add(go);
                    }

                }
            }
            return goSpawned.ToArray();
        }
        [ContextMenu("SetTrigger")]
        public void SetTrigger() {
            Transform trigger = FindTriggerNextStage();
            trigger.gameObject.SetActive(false);
            GameObject goTrigger = Instantiate(triggerPastel);
            goTrigger.transform.parent = trigger;
            goTrigger.transform.localPosition = Vector3.zero;
        }
        Transform FindTriggerNextStage() {
            // i holds childCount and j walks the children. The first child whose name contains
            // "PointNextStage" is returned, and null comes back after an error log when none
            // matches.
            for(int i=transform.childCount,j=0;j<i;j++){
                if(transform.GetChild(j).gameObject.name.Contains(stageName)){
                    return transform.GetChild(j);
                }
            }
            Debug.LogError("Not Finding Stage Point");
            return null;
        }
		
		
		
        void Awake()
        {
            // Created once and reused by every wait in InitProcess.
            _waitFor3Seconds =  new WaitForSecondsRealtime(3);
        }

        // Use this for initialization
        void Start()
        {
            _cheackListSpawned = Spawn();
            //Buscar la el punto
            triggerNextStage = FindTriggerNextStage().gameObject;
            // Local copies keep the serialized counts unchanged. With aids 1, weapons 2 and spawns
            // [boss, grunt, grunt, grunt], the boss gets nothing, the first grunt gets an aid kit
            // and a weapon, the second a weapon, and the third nothing.
            var aids = _aids;
            var continues = _continues;
            var weapons = _hasWeapons;
            if(_cheackListSpawned != null)
            for (int i = 0; i < _cheackListSpawned.Length; i++)
            {
                if (_cheackListSpawned != null &&_cheackListSpawned[i].Npc_Type !=NpcTypes.NpcType.bosses)
                {
                    if (aids > 0)
                    {
                        aids--;
                        _cheackListSpawned[i].throwAidKit = true;
                    }
                    if (continues > 0)
                    {
                        continues--;
                        _cheackListSpawned[i].throwContinues = true;
                    }

                    if (weapons > 0)
                    {
                        weapons--;
                        _cheackListSpawned[i].throwWeapon = true;
                    }
                }
                // SpawnNpc runs for every point, bosses included; only the drop flags skip bosses.
                _cheackListSpawned[i].SpawnNpc();               
            }
        }
        bool subscribe;
        void OnEnable()
        {
            // The coroutine is started again only when a disable stopped it before it added the
            // prefabs, so they are not instantiated again on re-enable.
            if (coroutine == null)
            {
                coroutine = StartCoroutine(InitProcess());
            }
            if (NPCEventMaster.Instance != null)
            {
                subscribe = true;
                NPCEventMaster.Instance.OnNPCSpawned += OnNPCSpawned;
                NPCEventMaster.Instance.OnNPCDied += OnNPCDied;
            }
        }
         void OnDisable()
        {
            if (NPCEventMaster.Instance)
            {
                NPCEventMaster.Instance.OnNPCSpawned -= OnNPCSpawned;
                NPCEventMaster.Instance.OnNPCDied -= OnNPCDied;               
            }
            subscribe = false;
            if (!prefabsAdded)
            {
                StopCoroutine(coroutine);
                coroutine = null;
            }
            // The arrow belongs to this stage, so it goes away once the stage is disabled.
            if (_goArrow)
            {
                Destroy(_goArrow);
            }
        }

        private void Update()
        {
            // Covers the case where NPCEventMaster did not exist yet when OnEnable ran.
            if (!subscribe && NPCEventMaster.Instance != null)
            {
                subscribe = true;
                NPCEventMaster.Instance.OnNPCSpawned += OnNPCSpawned;
                NPCEventMaster.Instance.OnNPCDied += OnNPCDied;
            }
        }

        private void OnNPCSpawned(CharLife charLife)
        {
            // Player spawns are excluded, so only enemies keep the stage from being cleared.
            if (!charLife.gameObject.CompareTag("Player"))
            {
                _lisEnemies.Add(charLife);
            }
        }

        private void OnNPCDied(GameObject damageSource, CharLife npcDead)
        {
            if (_lisEnemies.Contains(npcDead))
            {
                _lisEnemies.Remove(npcDead);
            }
            // Every reported death runs this, but only NPCs seen spawning while the stage was
            // enabled are in the list.
            if (!triggerNextStage.activeSelf)
            {
                if (_cheackListSpawned != null && CheckAllSpawned())
                {
                    if (_lisEnemies.Count <= 0)
                    {
                        triggerNextStage.SetActive(true);
                        // The arrow prefab is loaded from Resources by the name in
                        // _canvasArrowPrefab, and its UITargetMarker child is pointed at the
                        // trigger.
                        var go = Resources.Load(_canvasArrowPrefab) as GameObject;
                        _goArrow = Instantiate(go);


                        var target = _goArrow.GetComponentInChildren<UIMarker.UITargetMarker>();

                        target.Target = triggerNextStage.transform;
                    }
                }
            }
        }

        private IEnumerator InitProcess()
        {
            GameObject goPlayer = null;
            // The wait comes after each search, so even when the player already exists the prefabs
            // appear 3 real seconds later.
            while (goPlayer == null)
            {
                goPlayer = GameObject.FindGameObjectWithTag("Player");
                yield return _waitFor3Seconds;
            }
            foreach (var prefab in prefabs) {
                Instantiate(prefab, transform);
            }
            prefabsAdded = true;

        }
        /// <summary>
        /// Returns true for an empty array.
        /// </summary>
        bool CheckAllSpawned() {
            for (int i = 0; i < _cheackListSpawned.Length; i++)
            {
                if (!_cheackListSpawned [i].CheckSpawned())
                {
                    return false;
                }
            }
            return true;
        }

        [System.Serializable]
        public class Data
		{
		    /// <summary>
		    /// One entry per character type; a count of 0 or less spawns none of it.
		    /// </summary>
		    public CharacterType characterType;
		    public int count;
		}
	}

    public class StageTrigger : MonoBehaviour
    {
        private void OnTriggerEnter(Collider other)
        {
            // The root's tag is checked, so a collider on any child part of the player counts.
            // GetComponentInParent searches from this object upward.
            if (other.transform.root.gameObject.CompareTag("Player"))
            {
                GetComponentInParent<ManagerGameProgress>().NextStage();
            }
        }
    }

}
