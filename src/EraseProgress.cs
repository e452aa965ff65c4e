using System;
using UnityEngine;

/// <summary>
/// Dirt over an area of cells centred on this object; while the pointer is held, the cells within
/// the brush radius are wiped, and OnProgress reports the wiped fraction each time it grows.
/// </summary>
public class EraseProgress : MonoBehaviour
{
    public event Action<float> OnProgress;

    public Vector2 size = new Vector2(10f, 6f);
    public int columns = 20;
    public int rows = 12;
    public float brushRadius = 1f;

    private bool[] wiped;
    private int wipedCount;

    void Update()
    {
        if (!Input.GetMouseButton(0))
        {
            return;
        }
        if (wiped == null)
        {
            wiped = new bool[columns * rows];
        }
        Vector2 brush = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        int before = wipedCount;
        for (int i = 0; i < wiped.Length; i++)
        {
            Vector2 cell = new Vector2(transform.position.x + ((i % columns) + 0.5f) * size.x / columns - size.x / 2f, transform.position.y + ((i / columns) + 0.5f) * size.y / rows - size.y / 2f);
            if (!wiped[i] && Vector2.Distance(cell, brush) <= brushRadius)
            {
                wiped[i] = true;
                wipedCount++;
            }
        }
        if (wipedCount > before && OnProgress != null)
        {
            OnProgress((float)wipedCount / wiped.Length);
        }
    }
}
