using UnityEngine;

public static class GameObjectVisitor
{
  /// <summary>
  /// Destroys every child of the object (at the end of the frame); the object itself stays.
  /// </summary>
  public static void RemoveAllChildren(GameObject obj)
  {
    foreach (Transform child in obj.transform)
    {
      Object.Destroy(child.gameObject);
    }
  }
}
