using UnityEngine;

/// <summary>
/// A behaviour that lives on its own GameObject: the one in the scene is used, or one is made on first use.
/// </summary>
public class SingletonPersistent<T> : MonoBehaviour where T : MonoBehaviour
{
  private static T s_Instance;

  public static T Instance
  {
    get
    {
      if (s_Instance == null)
      {
        s_Instance = Object.FindObjectOfType<T>();
        if (s_Instance == null)
          s_Instance = new GameObject(typeof(T).Name).AddComponent<T>();
      }
      return s_Instance;
    }
  }
}
