using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Selects the item pressed, drags decorations (fishes keep to their paths) and keeps the
/// decorations saved.
/// </summary>
public class DragManager : MonoBehaviour
{
    public static DragManager instance;
    public static System.Action OnSelect;
    public static System.Action OnUnselect;

    public List<DragableItem> items = new List<DragableItem>();
    public DragableItem currentItem;
    public Transform lastSpawnedItem;
    public bool dragIsAllowed = true;
    public Perspective perspective;

    public Transform[] holders;
    /// <summary>The decoration prefabs, the first for shop uid 12.</summary>
    public DragableItem[] decorations;
    public float pickRadius = 1f;

    private Vector3 grabOffset;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        ItemData[] saved = DataSaveManager.LoadItems();
        for (int i = 0; i < saved.Length; i++)
        {
            SpawnNewItem(saved[i].itemUID < 26 ? 0 : 1, saved[i].itemUID, saved[i].position);
        }
    }

    void Update()
    {
        if (!dragIsAllowed)
        {
            return;
        }
        Vector2 mouse = GetMousePosition();
        if (Input.GetMouseButtonDown(0))
        {
            DragableItem pressed = FindItemAt(mouse);
            SelectTransform(pressed ? pressed.transform : null);
            if (pressed)
            {
                grabOffset = pressed.transform.position - (Vector3)mouse;
            }
        }
        else if (Input.GetMouseButton(0) && currentItem && currentItem.shopUID >= 12)
        {
            Vector3 position = (Vector3)mouse + grabOffset;
            position.z = perspective.GetZFromY(position.y);
            currentItem.transform.position = position;
        }
        if (Input.GetMouseButtonUp(0) && currentItem)
        {
            SaveItems();
        }
    }

    public Vector2 GetMousePosition()
    {
        return Camera.main.ScreenToWorldPoint(Input.mousePosition);
    }

    /// <summary>
    /// The nearest item within the pick radius, or null.
    /// </summary>
    DragableItem FindItemAt(Vector2 point)
    {
        DragableItem nearest = null;
        float nearestDistance = pickRadius;
        for (int i = 0; i < items.Count; i++)
        {
            if (!items[i])
            {
                continue;
            }
            float distance = Vector2.Distance(items[i].transform.position, point);
            if (distance <= nearestDistance)
            {
                nearest = items[i];
                nearestDistance = distance;
            }
        }
        return nearest;
    }

    public void SelectTransform(Transform item)
    {
        currentItem = item ? item.GetComponent<DragableItem>() : null;
        if (currentItem)
        {
            if (OnSelect != null)
            {
                OnSelect();
            }
        }
        else if (OnUnselect != null)
        {
            OnUnselect();
        }
    }

    public void SpawnNewItem(int holder, ushort shopUID, Vector3 position)
    {
        position.z = perspective.GetZFromY(position.y);
        DragableItem item = Instantiate(decorations[shopUID - 12], position, Quaternion.identity);
        item.transform.SetParent(holders[holder]);
        items.Add(item);
        lastSpawnedItem = item.transform;
        SaveItems();
    }

    public void RemoveItem(GameObject item)
    {
        items.Remove(item.GetComponent<DragableItem>());
        Destroy(item);
        SaveItems();
    }

    /// <summary>
    /// Saves the decorations, uid 12 and up, with their positions.
    /// </summary>
    void SaveItems()
    {
        List<ItemData> data = new List<ItemData>();
        for (int i = 0; i < items.Count; i++)
        {
            if (items[i] && items[i].shopUID >= 12)
            {
                data.Add(new ItemData { itemUID = items[i].shopUID, position = items[i].transform.position });
            }
        }
        DataSaveManager.SaveItems(data.ToArray());
    }
}
