/*
 * Stores, loads and clears the star count for each level.
 */
using UnityEngine;

public interface IMapProgressManager
{
    int LoadLevelStarsCount(int level);

    void SaveLevelStarsCount(int level, int starsCount);

    void ClearLevelProgress(int level);
}
