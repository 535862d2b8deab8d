/*
 * Serializable container holding a single level number, with no behaviour.
 */
using UnityEngine;

[System.Serializable]
public class GameProgress
{
    public int level;
}
