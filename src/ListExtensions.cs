using System.Collections.Generic;

/// <summary>
/// A List used as a stack: its last item is the top.
/// </summary>
public static class ListExtensions
{
  public static void Push<T>(this List<T> list, T item)
  {
    list.Add(item);
  }

  public static T StackPeek<T>(this List<T> list)
  {
    return list[list.Count - 1];
  }
}
