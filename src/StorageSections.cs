/*
 * Gives eleven save sections the record shape without any fields. The generic base supplies
 * ToJsonLite, ToJson and a static Parse, and each subclass names itself as T so that Parse can
 * return that subclass through the new() constraint. The change marks and the switch come
 * unchanged from StorageItem. Each subclass repeats both constructors because constructors are not
 * inherited, and the parameterless one is needed for new T().
 */
using SimpleJSON;

/// <summary>
/// Base of the save sections that no code in this project reads or writes a field of. Each keeps the section
/// protocol of the generated records (flags from StorageItem, ToJsonLite/ToJson/Parse) so its parent can list it,
/// and saves as an empty object.
/// </summary>
public class StorageEmptySection<T> : StorageItem where T : StorageEmptySection<T>, new()
{
  /// <summary>
  /// Set by the bool constructor and cleared on the first ToJsonLite call.
  /// </summary>
  protected bool isFirstCreated;

  public StorageEmptySection()
  {
  }

  public StorageEmptySection(bool firstCreate)
  {
    isFirstCreated = firstCreate;
  }

  public void ToJsonLite(string key, JSONNode N)
  {
    // Only a first-created section writes anything: an empty object under key, once. Later calls
    // leave N unchanged.
    if (isFirstCreated)
    {
      isFirstCreated = false;
      N[key] = ToJson();
    }
  }

  public JSONNode ToJson()
  {
    return new JSONObject();
  }

  public static T Parse(JSONNode N)
  {
    // N is ignored. The result is a new T with isFirstCreated false, so it never writes anything
    // through ToJsonLite.
    return new T();
  }
}

public class StorageGlobal : StorageEmptySection<StorageGlobal>
{
  public StorageGlobal() { }
  /// <summary>
  /// Passes firstCreate to the base so that ToJsonLite writes {} once.
  /// </summary>
  public StorageGlobal(bool firstCreate) : base(firstCreate) { }
}

public class StorageGuide : StorageEmptySection<StorageGuide>
{
  public StorageGuide() { }
  public StorageGuide(bool firstCreate) : base(firstCreate) { }
}

public class StorageAd : StorageEmptySection<StorageAd>
{
  public StorageAd() { }
  public StorageAd(bool firstCreate) : base(firstCreate) { }
}

public class StorageBasic : StorageEmptySection<StorageBasic>
{
  public StorageBasic() { }
  public StorageBasic(bool firstCreate) : base(firstCreate) { }
}

public class StorageDevice : StorageEmptySection<StorageDevice>
{
  public StorageDevice() { }
  public StorageDevice(bool firstCreate) : base(firstCreate) { }
}

public class StorageLikeUs : StorageEmptySection<StorageLikeUs>
{
  public StorageLikeUs() { }
  public StorageLikeUs(bool firstCreate) : base(firstCreate) { }
}

public class StorageFbBind : StorageEmptySection<StorageFbBind>
{
  public StorageFbBind() { }
  public StorageFbBind(bool firstCreate) : base(firstCreate) { }
}

public class StorageGift : StorageEmptySection<StorageGift>
{
  public StorageGift() { }
  public StorageGift(bool firstCreate) : base(firstCreate) { }
}

public class StorageWorldChef : StorageEmptySection<StorageWorldChef>
{
  public StorageWorldChef() { }
  public StorageWorldChef(bool firstCreate) : base(firstCreate) { }
}

public class StorageLevel : StorageEmptySection<StorageLevel>
{
  public StorageLevel() { }
  public StorageLevel(bool firstCreate) : base(firstCreate) { }
}

public class StorageFestivalOffer : StorageEmptySection<StorageFestivalOffer>
{
  public StorageFestivalOffer() { }
  public StorageFestivalOffer(bool firstCreate) : base(firstCreate) { }
}
