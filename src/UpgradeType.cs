/*
 * Upgrade targets: Cook is 0 and the default, Food is 1.
 */
using UnityEngine;

public enum UpgradeType {
    Cook,
    Food
}
