using UnityEngine;

/// <summary>
/// One lottery result: item type and index into that type's master table.
/// </summary>
public class Gatya {
    // 0になら武器 / 1なら防具 / 2ならアクセサリー
    public int syurui;
    public int indexNumber;
}
