/*
 * Upgradable properties implicitly numbered 0 to 4; reordering members renumbers them.
 */
using UnityEngine;

public enum UpgradePropertyType {
    Capacity,
    CookTime,
    Coin,
    OutPutNum,
    BurnTime

}
