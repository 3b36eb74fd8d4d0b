/*
 * Stores a wave's item spawn entries and builds new waves from them, either by copying or
 * mirroring each entry into a fresh instance or by giving one random entry a new type.
 */
using System;

using UnityEngine;
using Random = UnityEngine.Random;

public class WaveInfo : ScriptableObject
{
    public ItemSpawnInfo[] Items;

    public WaveInfo Copy()
    {
        var copyWaveInfo = ScriptableObject.CreateInstance<WaveInfo>();
        
        // The new array keeps the same length and order, so entry i always comes from
        // Items[i].Copy().
        copyWaveInfo.Items = new ItemSpawnInfo[Items.Length];
        for (int i = 0; i < Items.Length; i++)
        {
            copyWaveInfo.Items[i] = Items[i].Copy();
        }

        return copyWaveInfo;
    }

    public WaveInfo CreateMirroredWave()
    {
        WaveInfo mirroredWaveInfo = (WaveInfo)ScriptableObject.CreateInstance(typeof(WaveInfo));
        mirroredWaveInfo.Items = new ItemSpawnInfo[Items.Length];
        var index = 0;
        foreach (var itemSpawnInfo in Items)
        {
            ItemSpawnInfo mirroredInfo = itemSpawnInfo.GetMirroredItemSpawnInfo();
            mirroredWaveInfo.Items[index] = mirroredInfo;
            index++;
        }
        return mirroredWaveInfo;
    }

    public void ReplaceRandomItemTypeWithType(GameDefs.eItemType replaceType)
    {

        // The integer overload of Random.Range leaves out its maximum, so three items give index
        // 0, 1 or 2; an empty array gives 0, and Items[0] then throws.
        int randomIndex = Mathf.FloorToInt(Random.Range(0, Items.Length));
        ItemSpawnInfo itemSpawnInfo = Items[randomIndex];
        itemSpawnInfo.ItemType = replaceType;
    }
}
