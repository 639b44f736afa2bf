using System;
using UnityEngine;

public static class ResourceManager
{
  /// <summary>
  /// Hands over a new copy of the prefab at that Resources path, or null when there is none.
  /// </summary>
  public static void LoadUI(string name, Action<GameObject> onLoaded)
  {
    GameObject prefab = Resources.Load<GameObject>(name);
    onLoaded(prefab != null ? UnityEngine.Object.Instantiate(prefab) : null);
  }
}
