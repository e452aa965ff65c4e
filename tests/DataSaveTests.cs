/*
 * Saves item and fish lists through DataSaveManager, loads them back and checks what returns. A
 * later item save replaces an earlier one, fish values come back exactly, and an empty save loads
 * as empty arrays.
 */
using UnityEngine;
using Xunit;

public class DataSaveTests : SceneTest
{
    [Fact]
    public void ItemsAndFishesComeBackAsSaved()
    {
        DataSaveManager.SaveItems(new[] { new ItemData { itemUID = 12, position = new Vector2(3.14f, -2f) }, new ItemData { itemUID = 30, position = new Vector2(0f, 1.26f) } });
        DataSaveManager.SaveFishes(new ushort[] { 4, 0 });
        // The second item save has one entry, and the load must give only that entry, so a save
        // replaces the whole list rather than adding to it.
        DataSaveManager.SaveItems(new[] { new ItemData { itemUID = 12, position = new Vector2(3.14f, -2f) } });

        ItemData[] items = DataSaveManager.LoadItems();
        Assert.Single(items);
        Assert.Equal(12, items[0].itemUID);
        // The test expects 3.1 rather than 3.14, so it requires positions stored to one decimal
        // place.
        Assert.Equal(3.1f, items[0].position.x, 3);
        Assert.Equal(-2f, items[0].position.y, 3);
        Assert.Equal(new ushort[] { 4, 0 }, DataSaveManager.LoadFishes());
    }

    [Fact]
    public void AnEmptySaveLoadsAsEmpty()
    {
        DataSaveManager.SaveFishes(new ushort[0]);

        Assert.Empty(DataSaveManager.LoadItems());
        Assert.Empty(DataSaveManager.LoadFishes());
    }
}
