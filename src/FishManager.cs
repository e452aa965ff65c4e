/*
 * Keeps one fish per path slot: slot i of the stack pairs a spawned fish with the path of the same
 * index. On start it reads the saved fish UIDs and spawns them into slots 0, 1, 2 in order.
 * Purchases go to the first empty slot, limited by both the count cap and the number of paths.
 * Every add and removal rewrites the save from the occupied slots. Each late update sets every
 * fish's depth from its height through the drag manager's perspective, and number keys 1 to 5 set
 * the game speed.
 */
using UnityEngine;
using BansheeGz.BGSpline.Curve;

public class FishManager : MonoBehaviour
{
    public static FishManager instance;

    public DragManager dragManager;
    public Transform fishesHolder;
    public FishPath[] paths;
    /// <summary>
    /// Prefabs indexed by fish UID; AddFish uses the UID directly as the array index.
    /// </summary>
    public Transform[] _fishes;
    /// <summary>
    /// Slot i holds the fish riding paths[i], or null when the slot is empty.
    /// </summary>
    private Transform[] fishesStack;

    public FishSeparation separation = FishSeparation.linear;

    /// <summary>
    /// Cap on occupied slots, checked by both purchase overloads; the path count is a second cap.
    /// </summary>
    public int maxFishesCount = 20;

    void Awake()
    {
        instance = this;

        // Must be created before Initialize, because every add writes into this array.
        fishesStack = new Transform[paths.Length];

        ushort[] fishes = DataSaveManager.LoadFishes();
        Initialize(fishes);


        // Starts at normal speed, whatever time scale was set before.
        Time.timeScale = 1;
    }

    void LateUpdate()
    {
        if (fishesStack != null && fishesStack.Length > 0)
        {
            var pos = Vector3.zero;
            for (var i = 0; i < fishesStack.Length; i++)
            {
                if (fishesStack[i])
                {
                    pos = fishesStack[i].position;
                    // The fish's y, lowered by 1.2, is mapped to z by the perspective helper; x
                    // and y stay as they are.
                    pos.z = DragManager.instance.perspective.GetZFromY(pos.y - 1.2f);
                    fishesStack[i].transform.position = pos;
                }
            }
        }
        // Each key sets Time.timeScale to its digit, and the value stays until another key is
        // pressed or the next Awake.
        if(Input.GetKeyDown(KeyCode.Alpha5))
        {
            Time.timeScale = 5;
        }
        if (Input.GetKeyDown(KeyCode.Alpha4))
        {
            Time.timeScale = 4;
        }
        if (Input.GetKeyDown(KeyCode.Alpha3))
        {
            Time.timeScale = 3;
        }
        if(Input.GetKeyDown(KeyCode.Alpha2))
        {
            Time.timeScale = 2;
        }
        if(Input.GetKeyDown(KeyCode.Alpha1))
        {
            Time.timeScale = 1;

        }
    }



    /// <summary>
    /// Spawns saved fishes in save order, so the i-th UID goes to slot and path i. With three
    /// arguments, this call binds to the void AddFish overload, because that overload needs no
    /// default argument filled in.
    /// </summary>
    void Initialize(ushort[] data)
    {
        float _separator = 0.5F;
        for(int i = 0; i < data.Length; i++)
        {

            if (i % 2 == 0)
            {
                _separator = UnityEngine.Random.Range(0f, 1f);
            }
            else
            {
                _separator = (_separator + 0.5f) % 1f;
            }

            AddFish(data[i], i, -1);
        }
    }

    public void RemoveFish(Transform fish)
    {
        for (var i = 0; i < fishesStack.Length; i++)
        {
            if (fishesStack[i] == fish)
            {
                // Matches by reference and clears only the first matching slot, leaving a gap that
                // FindFishHolderIndex will reuse.
                Destroy(fishesStack[i].gameObject);

                fishesStack[i] = null;
                break;
            }
        }

        // Saves even when no slot matched.
        SaveFishData();
    }

    /// <summary>
    /// Writes the UIDs of the occupied slots in slot order and drops the gaps. For example, slots
    /// [A, empty, C] save as [A, C], so after a reload C rides path 1 instead of path 2.
    /// </summary>
    void SaveFishData()
    {
        var fishUIDs = new System.Collections.Generic.List<ushort>();

        for (var i = 0; i < fishesStack.Length; i++)
        {
            if (fishesStack[i] != null)
            {
                fishUIDs.Add(fishesStack[i].GetComponent<DragableItem>().shopUID);
            }
        }

        DataSaveManager.SaveFishes(fishUIDs.ToArray());
    }

    public void RemoveFish(int stackID)
    {
    }

    /// <summary>
    /// Returns a new array of the fishes in occupied slots, in slot order, without the empty slots.
    /// </summary>
    public Transform[] GetFishesTransforms()
    {
        var fishes = new System.Collections.Generic.List<Transform>();

        for (var i = 0; i < fishesStack.Length; i++)
        {
            if (fishesStack[i] != null)
            {
                fishes.Add(fishesStack[i]);
            }
        }

        return fishes.ToArray();
    }

    /// <summary>
    /// Purchase that returns the spawned fish, or null after showing the full notice; passing true
    /// selects the overload that returns a Transform.
    /// </summary>
    public Transform AddFish(ushort fishUID, bool dummy)
    {
        var emptyHolder = FindFishHolderIndex();



        // Example: with 20 paths and a cap of 10, ten filled slots give index 10 and the purchase
        // is refused. A full stack returns its length, which always fails the path check.
        if (emptyHolder >= maxFishesCount || emptyHolder >= paths.Length)
        {
            UINotificationManager.instance.Create(NotificationType.one_button, "You can not buy more fishes!", new NotificationButtonSettings[] { new NotificationButtonSettings()
            {
                buttonText = "OK",
                buttonType = NotificationButtonType.positive,
                onClick = () =>
                {
                    UINotificationManager.instance.HideNotification();
                }
            } });

            return null;
        }

        return AddFish(fishUID, emptyHolder, UnityEngine.Random.Range(0f,1f), true);
    }

    /// <summary>
    /// Returns the first empty slot, or the stack length when every slot is full.
    /// </summary>
    public int FindFishHolderIndex()
    {
        for (var i = 0; i < fishesStack.Length; i++)
        {
            if(fishesStack[i] == null)
            {
                return i;
            }
        }

        return fishesStack.Length;
    }

    /// <summary>
    /// Same capacity check as the Transform overload, but returns nothing.
    /// </summary>
    public void AddFish(ushort fishUID)
    {
        var emptyHolder = FindFishHolderIndex();

        if (emptyHolder >= maxFishesCount || emptyHolder >= paths.Length)
        {
            UINotificationManager.instance.Create(NotificationType.one_button, "You can not buy more fishes!", new NotificationButtonSettings[] { new NotificationButtonSettings()
            {
                buttonText = "OK",
                buttonType = NotificationButtonType.positive,
                onClick = () =>
                {
                    UINotificationManager.instance.HideNotification();
                }
            } });

            return;
        }

        AddFish(fishUID, emptyHolder, UnityEngine.Random.Range(0f, 1f));
    }

    /// <summary>
    /// Shared spawning step: places the prefab under fishesHolder, hands it to the path, records it
    /// in the slot and registers it for dragging, then saves. A cursorRatio of -1 lets the path
    /// pick a random starting point.
    /// </summary>
    public void AddFish(ushort fishUID, int pathID, float cursorRatio = -1)
    {
        var newFish = Instantiate(_fishes[fishUID], Vector3.zero, Quaternion.identity);
        newFish.SetParent(fishesHolder);

        // Activating the path first lets a path that started inactive run its Awake, which fetches
        // the cursor components that InitializeTarget writes to.
        paths[pathID].gameObject.SetActive(true);

        paths[pathID].InitializeTarget(newFish, cursorRatio);
 
        fishesStack[pathID] = newFish;
        dragManager.items.Add(newFish.GetComponent<DragableItem>());

        SaveFishData();
    }
    /// <summary>
    /// Same steps as the void overload, but it also logs the slot and returns the new fish to the
    /// caller.
    /// </summary>
    public Transform AddFish(ushort fishUID, int pathID, float cursorRatio = -1, bool dummy = false)
    {
        var newFish = Instantiate(_fishes[fishUID], Vector3.zero, Quaternion.identity);
        newFish.SetParent(fishesHolder);

        Debug.Log(pathID);
        paths[pathID].gameObject.SetActive(true);


        paths[pathID].InitializeTarget(newFish, cursorRatio);

        fishesStack[pathID] = newFish;
        dragManager.items.Add(newFish.GetComponent<DragableItem>());

        SaveFishData();

        return newFish;
    }
}
