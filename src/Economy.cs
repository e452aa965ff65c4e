/*
 * Keeps the player's money in PlayerPrefs under "money", with 100 when nothing is saved. A lazily
 * created, scene-persistent singleton exposes money. Each read reloads the stored value, and each
 * write saves it and fires OnMoneyChanged. Start and every scene load rebroadcast the current
 * amount.
 */
using System;
using UnityEngine;

public class Economy : MonoBehaviour
{

    private static Economy _instance;
    /// <summary>
    /// Static, so handlers subscribed before the instance exists still receive updates.
    /// </summary>
    public static Action<int> OnMoneyChanged;

    public static Economy instance
    {
        get
        {
            // If does not exists - create
            if (!_instance)
            {
                // Create gameobject with component
                var go = new GameObject("Economy", typeof(Economy));
                _instance = go.GetComponent<Economy>();
                DontDestroyOnLoad(go);
            }
            return _instance;
        }
    }

    public int money
    {
        get
        {
            LoadData();
            return _money;
        }
        set
        {
            _money = value;
            SaveData();

            if (OnMoneyChanged != null)
                OnMoneyChanged(_money);
        }
    }

    private void Awake()
    {
        LoadData();
    }

    private void Start()
    {
        if (OnMoneyChanged != null)
            OnMoneyChanged(money);
    }


    void OnLevelWasLoaded(int level)
    {
        if (OnMoneyChanged != null)
            OnMoneyChanged(money);
    }


    public void Initialize()
    {
        // Reading and writing back stores the default on first run: with no key saved, 100 is
        // read, saved and broadcast.
        money = money;
    }
    private int _money;

    void SaveData()
    {
        PlayerPrefs.SetInt("money", _money);
        PlayerPrefs.Save();
    }

    void LoadData()
    {
        _money = PlayerPrefs.GetInt("money", 100);
    }
}
