/*
 * Buff type ids as int constants; -1 is invalid, real ids start at 1.
 */
using UnityEngine;

public static class PlayerBuffType {

    public const int Invalid = -1;
    public const int LivesCostMinus1 = 1;
    public const int SuperCooker = 2;
    public const int InstanceCook = 3;
    public const int FastFeet = 4;
}
