using SimpleJSON;

// Save sections that no code in this project reads or writes a field of. Each keeps the section protocol of
// the generated records (flags from StorageItem, ToJsonLite/ToJson/Parse) so its parent can list it, and
// saves as an empty object.

public class StorageGlobal : StorageItem
{
  protected bool isFirstCreated;

  public StorageGlobal()
  {
  }

  public StorageGlobal(bool firstCreate)
  {
    isFirstCreated = firstCreate;
  }

  public void ToJsonLite(string key, JSONNode N)
  {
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

  public static StorageGlobal Parse(JSONNode N)
  {
    return new StorageGlobal();
  }
}

public class StorageGuide : StorageItem
{
  protected bool isFirstCreated;

  public StorageGuide()
  {
  }

  public StorageGuide(bool firstCreate)
  {
    isFirstCreated = firstCreate;
  }

  public void ToJsonLite(string key, JSONNode N)
  {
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

  public static StorageGuide Parse(JSONNode N)
  {
    return new StorageGuide();
  }
}

public class StorageAd : StorageItem
{
  protected bool isFirstCreated;

  public StorageAd()
  {
  }

  public StorageAd(bool firstCreate)
  {
    isFirstCreated = firstCreate;
  }

  public void ToJsonLite(string key, JSONNode N)
  {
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

  public static StorageAd Parse(JSONNode N)
  {
    return new StorageAd();
  }
}

public class StorageBasic : StorageItem
{
  protected bool isFirstCreated;

  public StorageBasic()
  {
  }

  public StorageBasic(bool firstCreate)
  {
    isFirstCreated = firstCreate;
  }

  public void ToJsonLite(string key, JSONNode N)
  {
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

  public static StorageBasic Parse(JSONNode N)
  {
    return new StorageBasic();
  }
}

public class StorageDevice : StorageItem
{
  protected bool isFirstCreated;

  public StorageDevice()
  {
  }

  public StorageDevice(bool firstCreate)
  {
    isFirstCreated = firstCreate;
  }

  public void ToJsonLite(string key, JSONNode N)
  {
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

  public static StorageDevice Parse(JSONNode N)
  {
    return new StorageDevice();
  }
}

public class StorageLikeUs : StorageItem
{
  protected bool isFirstCreated;

  public StorageLikeUs()
  {
  }

  public StorageLikeUs(bool firstCreate)
  {
    isFirstCreated = firstCreate;
  }

  public void ToJsonLite(string key, JSONNode N)
  {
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

  public static StorageLikeUs Parse(JSONNode N)
  {
    return new StorageLikeUs();
  }
}

public class StorageFbBind : StorageItem
{
  protected bool isFirstCreated;

  public StorageFbBind()
  {
  }

  public StorageFbBind(bool firstCreate)
  {
    isFirstCreated = firstCreate;
  }

  public void ToJsonLite(string key, JSONNode N)
  {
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

  public static StorageFbBind Parse(JSONNode N)
  {
    return new StorageFbBind();
  }
}

public class StorageGift : StorageItem
{
  protected bool isFirstCreated;

  public StorageGift()
  {
  }

  public StorageGift(bool firstCreate)
  {
    isFirstCreated = firstCreate;
  }

  public void ToJsonLite(string key, JSONNode N)
  {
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

  public static StorageGift Parse(JSONNode N)
  {
    return new StorageGift();
  }
}

public class StorageWorldChef : StorageItem
{
  protected bool isFirstCreated;

  public StorageWorldChef()
  {
  }

  public StorageWorldChef(bool firstCreate)
  {
    isFirstCreated = firstCreate;
  }

  public void ToJsonLite(string key, JSONNode N)
  {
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

  public static StorageWorldChef Parse(JSONNode N)
  {
    return new StorageWorldChef();
  }
}

public class StorageLevel : StorageItem
{
  protected bool isFirstCreated;

  public StorageLevel()
  {
  }

  public StorageLevel(bool firstCreate)
  {
    isFirstCreated = firstCreate;
  }

  public void ToJsonLite(string key, JSONNode N)
  {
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

  public static StorageLevel Parse(JSONNode N)
  {
    return new StorageLevel();
  }
}

public class StorageFestivalOffer : StorageItem
{
  protected bool isFirstCreated;

  public StorageFestivalOffer()
  {
  }

  public StorageFestivalOffer(bool firstCreate)
  {
    isFirstCreated = firstCreate;
  }

  public void ToJsonLite(string key, JSONNode N)
  {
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

  public static StorageFestivalOffer Parse(JSONNode N)
  {
    return new StorageFestivalOffer();
  }
}
