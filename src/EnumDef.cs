/*
 * Holds a nested Currency enum, which code refers to as EnumDef.Currency.
 */
using UnityEngine;

public static class EnumDef
{
    public enum Currency
    {
        Ruby,
        Cash,
        Coins
    }
}
