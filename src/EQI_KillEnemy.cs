/*
 * Spawns the configured enemies around this object once the player comes within 100 units, orders
 * them to attack when the player is within 20, and, if _ifKillAllFinish is set, reports success
 * once all of them are gone. Update does its work at most once every _intrv seconds. The object's
 * red map marker is removed when enemies spawn, and each enemy gets its own red marker and target
 * arrow. On destroy, any enemies left are removed after 3 seconds.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections.Generic;

public class EQI_KillEnemy : EventQuestItem
{
    [SerializeField]
    private List<EnemyItem> _enemies;

    [SerializeField]
    public UnityEvent _OnSpawnAllEnemies;

    private List<Transform> _enems;
    private Transform _player;
    private bool _init;
    private float _tStamp;
    [SerializeField]
    private float _spawnRange = 3;
    [SerializeField]
    private bool _ifKillAllFinish = true;
    /// <summary>
    /// Throttle interval in seconds for Update.
    /// </summary>
    private float _intrv = 1f;

    /// <summary>
    /// Before spawning, it returns the total count configured in _enemies, so entries of 3 and 2
    /// give 5. After spawning, it counts listed enemies whose CharLife health is above zero.
    /// </summary>
    public int CountEnemes
    {
        get
        {
            if (_enems != null)
            {
                int countForReturn = 0;
                foreach (var item in _enems)
                {
                    if (item != null && item.GetComponent<CharLife>())
                    {
                        CharLife life = item.GetComponent<CharLife>();
                        if (life.currentHealth > 0)
                        {
                            countForReturn += 1;
                        }
                    }
                }
                return countForReturn;
            }
            else
            {
                int countForReturn = 0;
                foreach (var item in _enemies)
                {
                    countForReturn += item.count;
                }
                return countForReturn;
            }
        }
    }

    void Start()
    {
        if (_player == null && GameObject.FindGameObjectWithTag("Player") != null)
            _player = GameObject.FindGameObjectWithTag("Player").transform;

        if (GetComponent<IndicateObjOnMap>())
            GetComponent<IndicateObjOnMap>().Color = Color.red;
        else
            gameObject.AddComponent<IndicateObjOnMap>().Color = Color.red;
    }

    /// <summary>
    /// Stays true until the player first comes within 100 units, which triggers the single call to
    /// SpawnBots.
    /// </summary>
    bool _waitMainCharacters = true;

    void Update()
    {
        // _tStamp starts at zero, so the first tick runs once Time.time reaches _intrv.
        if (Time.time < _tStamp + _intrv)
            return;
        _tStamp = Time.time;

        if (_player == null && GameObject.FindGameObjectWithTag("Player") != null)
        {
            _player = GameObject.FindGameObjectWithTag("Player").transform;
            // A newly found player object must get the attack order again, so the attack step is
            // re-armed.
            _init = false;
        }

        if (_player != null)
        {
            if (_waitMainCharacters)
            {
                if ((transform.position - _player.position).magnitude <= 100f)
                {
                    _waitMainCharacters = false;
                    SpawnBots();
                    GetComponent<IndicateObjOnMap>().Color = Color.green;
                    Destroy(GetComponent<IndicateObjOnMap>());
                }
                // The spawn tick ends here, so the attack and cleanup checks start on the next
                // throttled tick.
                return;
            }
            else
            {
                if (!_init)
                {
                    // The attack order is given once per player, the first time the player is
                    // closer than 20 units.
                    if (Vector3.Distance(_player.position, transform.position) < 20f)
                    {
                        for (int i = 0; i < _enems.Count; i++)
                        {
                            if (_enems[i] && _enems[i].GetComponent<AICharacter>())
                            {
                                _enems[i].GetComponent<AICharacter>().Attack(_player);
                            }
                        }
                        _init = true;
                    }
                }
            }
        }
        if (_enems == null)
            return;
        // Drops entries that are destroyed or have lost AICharacter, and i-- keeps the index on
        // the element that shifted into the freed slot. Health is not checked here, unlike
        // CountEnemes, so an enemy only counts as gone once it is destroyed or its AICharacter is
        // removed.
        for (int i = 0; i < _enems.Count; i++)
        {
            if (_enems[i] == null)
                _enems.RemoveAt(i--);
            else if (_enems[i].GetComponent<AICharacter>() == null)
                _enems.RemoveAt(i--);
        }

        // When cleared, the item never finishes through this path, even if all enemies are gone.
        if (!_ifKillAllFinish)
            return;

        ///ifkillallfinish true means finish
        if (_enems.Count <= 0)
        {
            OnEnd(true);
        }
    }

    void OnDestroy()
    {
        if (_enems != null)
        {
            for (int i = 0; i < _enems.Count; i++)
            {
                if (_enems[i] != null)
                    Destroy(_enems[i].gameObject, 3f);
            }
        }
    }

    /// <summary>
    /// For each entry, spawns item.count enemies, picking a random NPC of npcType or the exact NPC
    /// named by keyName. Each one spawns at a random point in a square of ±_spawnRange on x and z
    /// around this object, so 3 gives offsets from -3 to 3. It is then told to follow another
    /// random point in that square. _OnSpawnAllEnemies fires after every entry has been spawned.
    /// </summary>
    void SpawnBots()
    {
        int countToSpawn = 0;
        foreach (var item in _enemies)
        {
            countToSpawn += item.count;
        }
        _enems = new List<Transform>();
        int itSize = 0;
        foreach (EnemyItem item in _enemies)
        {
            int itSizeTo = item.count;
            if (item.isRandom)
            {
                for (int i = itSize; i < itSize + itSizeTo; i++)
                {
                    Transform enemy = Instantiate(NpcAsset.Instance.GetRandomNpc(item.npcType),
                        transform.position + (Vector3.forward * Random.Range(-_spawnRange, _spawnRange)) + (Vector3.right * Random.Range(-_spawnRange, _spawnRange)),
                        new Quaternion());
                    enemy.gameObject.AddComponent<TargetArrowNPC>().type = JoinArrow.ColorArrow.RED;
                    enemy.GetComponent<AICharacter>().Follow(transform.position + (Vector3.forward * Random.Range(-_spawnRange, _spawnRange)) + (Vector3.right * Random.Range(-_spawnRange, _spawnRange)));

                    if (enemy.GetComponent<IndicateObjOnMap>())
                        enemy.GetComponent<IndicateObjOnMap>().Color = Color.red;
                    else
                        enemy.gameObject.AddComponent<IndicateObjOnMap>().Color = Color.red;
                    _enems.Add(enemy);
                }
                // itSize only shifts the loop bounds, so each entry still spawns exactly
                // item.count enemies.
                itSize += itSizeTo;
            }
            else
            {
                for (int i = itSize; i < itSize + itSizeTo; i++)
                {
                    Transform enemy = Instantiate(NpcAsset.Instance.GetExactNpc(item.keyName),
                        transform.position + (Vector3.forward * Random.Range(-_spawnRange, _spawnRange)) + (Vector3.right * Random.Range(-_spawnRange, _spawnRange)),
                        new Quaternion());
                    enemy.gameObject.AddComponent<TargetArrowNPC>().type = JoinArrow.ColorArrow.RED;
                    enemy.GetComponent<AICharacter>().Follow(transform.position + (Vector3.forward * Random.Range(-_spawnRange, _spawnRange)) + (Vector3.right * Random.Range(-_spawnRange, _spawnRange)));

                    if (enemy.GetComponent<IndicateObjOnMap>())
                        enemy.GetComponent<IndicateObjOnMap>().Color = Color.red;
                    else
                        enemy.gameObject.AddComponent<IndicateObjOnMap>().Color = Color.red;
                    _enems.Add(enemy);
                }
                itSize += itSizeTo;
            }
        }

        _OnSpawnAllEnemies.Invoke();
    }

    /// <summary>
    /// Hides the base method and forwards to it, raising OnEndItem.
    /// </summary>
    protected void OnEnd(bool result)
    {
        base.OnEnd(result);
    }

}
