/*
 * Checks the game's save data. Storage writes full JSON with ToJson, read back by Storage.Parse,
 * and also a flat "lite" JSON of only the changed fields, keyed by dotted paths such as
 * storage.mapProxy.maps.0.stage. CacheAndResetDirty sets pending changes aside for an upload, and
 * MergeDirty brings them back after a failed one. StorageManager is tested against a local
 * StorageServer on a free port: game frames advance the upload interval while real sleeps let the
 * HTTP requests finish. Other tests cover map progress, wardrobe ownership, expiry and like
 * points, and Parse's handling of missing, null and wrong-typed values.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using CK.Slots;
using GameServer;
using SimpleJSON;
using Xunit;

namespace Game.Tests
{
  public class SaveTests
  {
    static Storage Game() { return SingletonPersistent<StorageManager>.Instance.GetStorage(); }

    /// <summary>
    /// The round trip gives a copy with no dirty flags, as the whole-save test asserts. Only edits
    /// made after it then show in the lite output.
    /// </summary>
    static Storage Reload(Storage s) { return Storage.Parse(JSONNode.Parse(s.ToJson())); }

    static void MoveTime(int seconds) { TimeUtil.SetServerTime(TimeUtil.StableLocalTime + seconds); }

    /// <summary>Runs frames (real time passing too, for the HTTP requests) until cond holds; false after 5 s.</summary>
    static bool RunUntil(Func<bool> cond, float dt = 0.1f)
    {
      // Each of up to 500 frames adds dt of game time and sleeps 10 ms of real time. With the
      // default dt that is 50 s of game time over about five real seconds.
      for (int i = 0; i < 500; i++)
      {
        if (cond()) return true;
        World.Run(1, dt);
        Thread.Sleep(10);
      }
      return cond();
    }

    static string PointServerAtFreePort()
    {
      // Port 0 makes the OS pick a free port, which is read and then released. The login server
      // URL points there, so uploads fail until a StorageServer listens on it.
      var l = new TcpListener(IPAddress.Loopback, 0);
      l.Start();
      int port = ((IPEndPoint)l.LocalEndpoint).Port;
      l.Stop();
      Singleton<Globals>.Instance.V.serverUrls[(int)ServerURLType.LOGIN_SERVER_URL] = "http://127.0.0.1:" + port + "/";
      return port.ToString();
    }

    // ---- save and load the whole game
    [Fact]
    public void WholeSave_ParsesBackEveryValue()
    {
      World.Fresh();
      var s = new Storage();
      s.currency.pd = 42;
      // 0.1f and 1L << 40 check that floats and longs beyond the int range survive the text form.
      s.currency.tp = 0.1f;
      s.currency.etc = 1L << 40;
      s.currency.sc.energy = 17;
      s.currency.prop.Add(new StorageProps { i = 7, n = 3 });
      s.currency.buffs.Add(new StorageBuff { t = 1, s = 2, d = 3 });
      var map = new StorageMap { mapId = 2, stage = 5 };
      s.mapProxy.maps.Add(map);
      map.GetOrCreateLevel(7);
      map.SetContentLevel(4, 3);
      map.SetFoodLevel(9, 2);
      map.MarkTaskDone(11);
      s.activity.energy.time = 123;
      s.activity.energy.index = new List<int> { 1, 2 };
      s.activity.energyBuff.endTime = 99;
      s.activity.bonusLevel.GetOrCreateLevel(8).p = 1;
      // Quotes, a backslash and a newline check that the string is escaped and read back intact.
      s.activity.challenge.oName = "Chef \"Ann\"\\\n";
      s.offer.starter.buy = 1;
      s.promotion.promotions.Add(new StoragePromotionItem { n = "p", t = 5 });
      s.delivery.items.Add(new StorageDeliveryItem { vCnt = 2, waitHour = 1.5f });
      s.dailyStore.dp = new List<int> { 3 };
      // An expiry of -1 is ownership for ever, as the wardrobe test shows.
      s.avatar.owned["1002"] = -1;
      s.avatar.adorns.Add(3001);
      s.avatar.clothes = 1002;
      s.avatar.like = 8;

      string json = s.ToJson();
      Storage back = Storage.Parse(JSONNode.Parse(json));

      // Comparing the rewritten text catches any field lost or changed, not only the ones asserted
      // below.
      Assert.Equal(json, back.ToJson());
      Assert.Equal(42, back.currency.pd);
      Assert.Equal(0.1f, back.currency.tp);
      Assert.Equal(1L << 40, back.currency.etc);
      Assert.Equal(17, back.currency.sc.energy);
      Assert.Equal(3, back.currency.prop[0].n);
      Assert.Equal(3, back.currency.buffs[0].d);
      StorageMap m = back.mapProxy.GetStorageMap(2, false);
      Assert.Equal(5, m.stage);
      Assert.NotNull(m.GetLevel(7));
      Assert.Equal(3, m.GetContentLevel(4));
      Assert.Equal(2, m.GetFoodLevel(9));
      Assert.True(m.IsTaskDone(11));
      Assert.Equal(new List<int> { 1, 2 }, back.activity.energy.index);
      Assert.Equal(99, back.activity.energyBuff.endTime);
      Assert.Equal(1, back.activity.bonusLevel.GetStars());
      Assert.Equal("Chef \"Ann\"\\\n", back.activity.challenge.oName);
      Assert.Equal(1, back.offer.starter.buy);
      Assert.Equal(5, back.promotion.promotions[0].t);
      Assert.Equal(1.5f, back.delivery.items[0].waitHour);
      Assert.Equal(3, back.dailyStore.dp[0]);
      Assert.Equal(-1, back.avatar.owned["1002"]);
      Assert.Equal(new List<int> { 3001 }, back.avatar.adorns);
      Assert.Equal(1002, back.avatar.clothes);
      Assert.False(back.IsDirty());
    }

    // ---- incremental save
    [Fact]
    public void LiteSave_HoldsOnlyChanges_FirstCreateOnce_MergeAfterFailure()
    {
      // After the reload nothing is dirty, so the lite output is an empty object.
      var s = new Storage();
      s.mapProxy.maps.Add(new StorageMap());
      s = Reload(s);
      Assert.Equal("{}", s.ToJsonLite());

      // Three changes give three keys: a plain field, a field of list item 0, and a newly added
      // food. The new food goes out as its whole record, with lv defaulting to 1.
      s.currency.pd = 7;
      s.mapProxy.maps[0].stage = 3;
      s.mapProxy.maps[0].foods.Add(new StorageFood(true) { id = 2 });
      JSONNode lite = JSONNode.Parse(s.ToJsonLite());
      Assert.Equal(3, lite.Count);
      Assert.Equal(7, lite["storage.currency.pd"].AsInt);
      Assert.Equal(3, lite["storage.mapProxy.maps.0.stage"].AsInt);
      Assert.Equal("{\"id\":2,\"lv\":1}", lite["storage.mapProxy.maps.0.foods.0"].ToString());

      // The pending changes are set aside as if an upload had begun, and nothing is left dirty.
      s.CacheAndResetDirty();
      Assert.False(s.IsDirty());
      Assert.Equal("{}", s.ToJsonLite());

      // Merging them back is what a failed upload does.
      s.MergeDirty();
      Assert.True(s.IsDirty());
      lite = JSONNode.Parse(s.ToJsonLite());
      Assert.Equal(7, lite["storage.currency.pd"].AsInt);
      // the whole record went out once; after the failure its fields go one by one
      Assert.True(lite["storage.mapProxy.maps.0.foods.0"] == null);
      Assert.Equal(2, lite["storage.mapProxy.maps.0.foods.0.id"].AsInt);

      // a list set to null goes out empty, as it loads back
      s.CacheAndResetDirty();
      // The null list still writes a key, holding an empty array.
      s.activity.bonusLevel.bs = null;
      Assert.Equal("{\"storage.activity.bonusLevel.bs\":[]}", s.ToJsonLite());

      // a new, shorter list goes out whole
      var achieve = StorageAchieve.Parse(JSONNode.Parse("{\"steps\":[{\"v\":1},{\"v\":2}]}"));
      // The list shrinks from two items to one. It goes out whole under the prefix "a", with the
      // remaining item's id and step at their default 0.
      achieve.steps = new List<StorageAchieveItem> { achieve.steps[1] };
      lite = new JSONObject();
      achieve.ToJsonLite("a", lite);
      Assert.Equal("{\"a\":{\"steps\":[{\"id\":0,\"step\":0,\"v\":2}]}}", lite.ToString());
    }

    // ---- local save and upload
    [Fact]
    public void StorageManager_SavesFile_UploadsAtOnceOrByInterval_KeepsChangesWhileServerDown()
    {
      World.Fresh();
      string port = PointServerAtFreePort();
      Storage s = Game();

      s.mapProxy.GetStorageMap(3); // a new map is uploaded at once; no server yet
      World.Run(1);
      Assert.False(s.IsDirty()); // upload under way
      Assert.True(RunUntil(() => s.IsDirty())); // failed: changes kept
      Assert.False(s.IsAutoDirty); // and the file written

      var server = new StorageServer();
      server.Start(int.Parse(port));
      try
      {
        World.Run(1, 1f);
        Assert.True(s.IsDirty()); // not yet: waits for the interval
        // A frame as long as UPLOAD_INTERVAL reaches the interval, and the first upload the server
        // receives carries map 3.
        World.Run(1, StorageManager.UPLOAD_INTERVAL);
        Assert.True(RunUntil(() => server.Received.Count == 1));
        Assert.Equal(3, JSONNode.Parse(server.Received[0])["storage.mapProxy.maps.0.mapId"].AsInt);
        Assert.True(RunUntil(() => !s.IsDirty()));
        World.Run(1, StorageManager.UPLOAD_INTERVAL);
        s.currency.pd = 8;
        World.Run(1);
        Assert.True(s.IsDirty()); // idle time does not count toward the interval

        s.currency.pd = 9;
        // SetUploadImmediately skips the wait. The body holds only pd, since everything else went
        // out in the earlier upload.
        SingletonPersistent<StorageManager>.Instance.SetUploadImmediately();
        Assert.True(RunUntil(() => server.Received.Count == 2));
        Assert.Equal("{\"storage.currency.pd\":9}", server.Received[1]);
      }
      finally { server.Stop(); }

      // The data path is saved before World.Fresh and set again after it, so Game() next reads the
      // file written above.
      string dir = UnityEngine.Application.persistentDataPath;
      World.Fresh();
      UnityEngine.Application.persistentDataPath = dir;
      Assert.Equal(3, Game().mapProxy.maps[0].mapId);
      Assert.Equal(9, Game().currency.pd);
    }

    // ---- map progress
    [Fact]
    public void MapProgress_LevelsFoodsContentsTasks_NewMapsAndClearsUploadAtOnce()
    {
      World.Fresh();
      PointServerAtFreePort();
      Storage s = Game();
      StorageMapProxy proxy = s.mapProxy;

      // Id 0 returns a map object with mapId 0 that is not kept.
      Assert.Equal(0, proxy.GetStorageMap(0).mapId);
      Assert.Empty(proxy.maps); // id <= 0 is not stored
      Assert.Null(proxy.GetStorageMap(4, false));
      StorageMap map = proxy.GetStorageMap(4);
      Assert.Same(map, proxy.GetStorageMap(4));
      World.Run(1);
      Assert.False(s.IsDirty()); // uploaded at once
      Assert.True(RunUntil(() => s.IsDirty())); // no server: kept

      Assert.Null(map.GetLevel(1));
      StorageLevel level = map.GetOrCreateLevel(1);
      Assert.Same(level, map.GetLevel(1));
      // AddLevel replaces the level already stored under id 1.
      map.AddLevel(1, new StorageLevel());
      Assert.NotSame(level, map.GetLevel(1));

      // Levels that were never set read as 1.
      Assert.Equal(1, map.GetFoodLevel(5));
      Assert.Equal(1, map.GetContentLevel(5));
      map.SetFoodLevel(5, 3);
      map.SetFoodLevel(6, 2);
      map.SetFoodLevel(5, 4);
      map.SetContentLevel(5, 2);
      Assert.Equal(4, map.GetFoodLevel(5));
      // The totals add the stored levels only: foods 4 + 2 = 6, and cook 2 from content 5.
      Assert.Equal(6, map.GetCurrentTotalFoodUpgradeLevel());
      Assert.Equal(2, map.GetCurrentTotalCookUpgradeLevel());

      Assert.False(map.IsTaskDone(8));
      map.MarkTaskDone(8);
      // Marking a task twice keeps a single entry.
      map.MarkTaskDone(8);
      Assert.True(map.IsTaskDone(8));
      Assert.Single(map.tasks);

      map.ClearFoodLevel();
      Assert.Equal(1, map.GetFoodLevel(5));
      Assert.False(s.IsDirty()); // the clear is being uploaded
      map.ClearContentLevel();
      Assert.Equal(1, map.GetContentLevel(5));
      proxy.ClearAllMaps();
      Assert.Empty(proxy.maps);
    }

    // ---- wardrobe
    [Fact]
    public void Wardrobe_OwnWearExpireAndLike()
    {
      World.Fresh();
      const int DAY = TimeUtil.SECOND_PER_DAY;
      var a = new StorageAvatar();
      Func<int, TableAvatar> avatar = TableManager.GetAvatarByID;

      // Days add onto the current expiry: 3 and then 7 give 10.
      a.SetOwned(1002, 3);
      a.SetOwned(1002, 7);
      Assert.Equal(10, a.GetValidityDays(1002)); // extended from the current expiry
      a.SetOwned(3001, -1);
      a.SetOwned(3001, 5);
      Assert.Equal(-1, a.GetValidityDays(3001)); // for ever stays for ever
      a.SetOwned(3002, 1);
      a.SetOwned(3003, -1);
      Assert.False(a.IsOwned(1003));
      Assert.Equal(0, a.GetValidityDays(1003));

      // With no clothes chosen, 1001 counts as worn.
      Assert.True(a.IsWearing(avatar(1001), false)); // nothing chosen: the default
      a.SetWearing(avatar(1002), true);
      Assert.True(a.IsWearing(avatar(1002), true));
      Assert.False(a.IsWearing(avatar(1001), false));
      Assert.False(a.IsWearing(avatar(1003), false));

      a.SetWearing(avatar(3001), true);
      a.SetWearing(avatar(3003), true);
      a.SetWearing(avatar(3002), true); // same slot as 3001: replaces it
      // The replacing adornment is appended after the one kept, so the order is 3003 and then
      // 3002.
      Assert.Equal(new List<int> { 3003, 3002 }, a.adorns);
      a.SetWearing(avatar(3003), false);
      Assert.Equal(new List<int> { 3002 }, a.adorns);

      a.CalculateLike(); // first call only stamps the time
      int stamp = a.likeTS;
      Assert.Equal(0, a.like);

      // 11.5 days on, 1002 (10 days) and 3002 (1 day) have expired and 3001 (for ever) has not.
      // Both were being worn, so clothes fall to -1 and adorns empties.
      MoveTime(11 * DAY + DAY / 2);
      List<TableAvatar> expired = a.ValidateAndNotifyWearing();
      Assert.Equal(new[] { 1002, 3002 }, expired.ConvertAll(t => t.id).ToArray());
      Assert.Equal(-1, a.clothes);
      Assert.Empty(a.adorns);
      Assert.Equal(0, a.GetValidityDays(1002));
      Assert.True(a.IsOwned(3001));
      // 11 whole days of clothes 1002 (2-4), default hair 2001 (1-2) and adornment 3002 (2-3)
      Assert.Equal(stamp + 11 * DAY, a.likeTS);
      // likeTS moves by whole days only, so the half day is carried over. Each day adds 5 to 9,
      // the sum of the three worn items' ranges.
      Assert.InRange(a.like, 11 * 5, 11 * 9);

      // 998 plus one day's gain must end exactly at avatarLikeLimit, so like is capped there.
      a.like = 998;
      MoveTime(DAY);
      a.Validate();
      Assert.Equal(Singleton<Globals>.Instance.V.avatarLikeLimit, a.like);
    }

    // ---- the rules underneath
    [Fact]
    public void DirtyFlags_NotMarkedWithEitherSwitchOff_AutoDirtyClearedApart()
    {
      var c = new StorageContent();
      // Turning off either the instance switch or the static one stops a change from being marked,
      // but the value is still set.
      c.IsDirtyActive = false;
      c.lv = 3;
      Assert.False(c.IsDirty);
      c.IsDirtyActive = true;
      // The static switch is shared by everything, so finally turns it back on for later code.
      StorageDirtyFlag.isDirtyActive = false;
      try
      {
        c.lv = 4;
        Assert.False(c.IsDirty);
      }
      finally { StorageDirtyFlag.isDirtyActive = true; }
      Assert.Equal(4, c.lv);

      var s = new Storage();
      s.activity.energyBuff.endTime = 5;
      // IsAutoDirty stands for the local file write and clears on its own. IsDirty, the upload
      // state, stays set.
      Assert.True(s.IsAutoDirty);
      s.IsAutoDirty = false;
      Assert.False(s.IsAutoDirty);
      Assert.True(s.IsDirty()); // still to upload
    }

    [Fact]
    public void NullChildrenAndLists_AreSkippedAndLeftOut()
    {
      var s = new Storage();
      s.activity.energy = null;
      s.currency.prop = null;
      s.mapProxy.maps.Add(new StorageMap { foods = null, levs = null });
      Assert.True(s.IsDirty());
      Assert.True(s.IsAutoDirty);
      // Each dirty and lite path runs with null members present; the test fails if any of them
      // throws.
      s.ToJsonLite();
      s.CacheAndResetDirty();
      s.MergeDirty();
      s.IsAutoDirty = false;

      JSONNode json = JSONNode.Parse(s.ToJson());
      // Null members are left out of the full JSON.
      Assert.True(json["activity"]["energy"] == null);
      Assert.True(json["currency"]["prop"] == null);
      Assert.True(json["mapProxy"]["maps"][0]["foods"] == null);
      Storage back = Reload(s);
      // Parse fills the missing parts with defaults: a new energy object and empty lists.
      Assert.NotNull(back.activity.energy); // the default comes back
      Assert.Empty(back.currency.prop);
      Assert.Empty(back.mapProxy.maps[0].foods);
    }

    [Fact]
    public void Parse_MissingKeyKeepsDefault_NullItemsDropped_NonArrayEmpty()
    {
      // pd is given and pc is missing; the maps list starts with a null; one food is null; and
      // tasks is a number, not an array.
      Storage s = Storage.Parse(JSONNode.Parse(
        "{\"currency\":{\"pd\":5},\"mapProxy\":{\"maps\":[null,{\"mapId\":2,\"contents\":[{\"id\":4}],"
        + "\"foods\":[{\"id\":1},null,{\"id\":6,\"lv\":3}],\"tasks\":5}]}}"));
      Assert.Equal(5, s.currency.pd);
      Assert.Equal(0, s.currency.pc);
      Assert.NotNull(s.currency.sc);
      Assert.NotNull(s.avatar.owned);
      StorageMap map = s.mapProxy.maps[0];
      Assert.Single(s.mapProxy.maps);
      Assert.Equal(1, map.GetContentLevel(4)); // "lv" missing: 1
      Assert.Equal(1, map.GetFoodLevel(1));
      Assert.Equal(6, map.foods[1].id); // after the dropped null
      Assert.Empty(map.tasks);
      // Parsing marks nothing as changed.
      Assert.False(s.IsDirty());
      // A null node still gives a storage with its defaults.
      Assert.NotNull(Storage.Parse(null).currency);
    }

    [Fact]
    public void LiteKeys_AddressListItemsByIndex()
    {
      var s = new Storage();
      s.mapProxy.maps.Add(new StorageMap { mapId = 1 });
      var m = new StorageMap { mapId = 2 };
      m.SetContentLevel(4, 1);
      m.SetContentLevel(5, 1);
      m.GetOrCreateLevel(7);
      s.mapProxy.maps.Add(m);
      s.currency.prop.Add(new StorageProps { i = 1 });
      // The reload clears the dirty flags, so only the edits below are written.
      s = Reload(s);

      s.mapProxy.maps[1].stage = 8;
      s.mapProxy.maps[1].SetContentLevel(5, 2);
      s.currency.prop[0].n = 4;
      s.avatar.SetOwned(3001, -1);
      JSONNode lite = JSONNode.Parse(s.ToJsonLite());
      Assert.Equal(8, lite["storage.mapProxy.maps.1.stage"].AsInt);
      // Content 5 was added second, so its key uses index 1: list items go by position, not by id.
      Assert.Equal(2, lite["storage.mapProxy.maps.1.contents.1.lv"].AsInt);
      Assert.Equal(4, lite["storage.currency.prop.0.n"].AsInt);
      // owned is a dictionary. It goes out as one key whose value is an object keyed by item id.
      Assert.Equal(-1, lite["storage.avatar.owned"]["3001"].AsInt);
      // Exactly four keys are written, one for each change.
      Assert.Equal(4, lite.Count);
    }
  }
}
