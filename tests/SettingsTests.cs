/*
 * Checks that random player names follow the settings weights and name tables, and that settings,
 * tables and texts load from resources. FormOf sorts a generated name into a form by matching it
 * against the name table columns and the player id range, so tests count forms instead of exact
 * strings. OnlyWeights rewrites weights on the shared settings object and reinitialises
 * PlayerNameManager, whose later RandomName calls read them. Each test begins with World.Fresh
 * before reading or changing that state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
  public class SettingsTests
  {
    /// <summary>
    /// Mirrors the bonus level activity's JSON args for JsonUtility, which reads only serializable
    /// types and their public fields.
    /// </summary>
    [Serializable]
    class BonusArgs { public List<int> rewards; public int startLevel; public List<int> levelRule; }

    // The form of a random name as the tables make it: "player", "us", "jp", "kr", "cn", "ru", "fr";
    // anything else comes back as "bad:<name>".
    static string FormOf(string name)
    {
      var rows = TableManager.GetPlayerNameList();
      // col turns one column into a list and drops null or empty cells, so a blank cell never
      // matches as an empty name part.
      Func<Func<TablePlayerName, string>, List<string>> col = f => rows.Select(f).Where(s => !string.IsNullOrEmpty(s)).ToList();
      // Player ids are "Player" plus digits, and the number must lie inside playeridRange with
      // both ends included: with 7..8, Player7 and Player8 pass and Player9 comes back as bad.
      var m = Regex.Match(name, @"^Player(\d+)$");
      var range = Singleton<Globals>.Instance.V.playeridRange;
      if (m.Success)
        return int.Parse(m.Groups[1].Value) >= range.min && int.Parse(m.Groups[1].Value) <= range.max ? "player" : "bad:" + name;
      // English names are a given name, one space, then a surname; every pair of non-empty cells
      // is tried, so a name built from two different rows still matches.
      if (col(r => r.usName).Any(g => col(r => r.usSurname).Any(f => name == g + " " + f))) return "us";
      // Japanese, Korean and Chinese names are a surname directly followed by a given name with no
      // space; each tuple pairs the form tag with its two columns.
      var asian = new (string, Func<TablePlayerName, string>, Func<TablePlayerName, string>)[] {
        ("jp", r => r.jpSurname, r => r.jpName), ("kr", r => r.krSurname, r => r.krName), ("cn", r => r.cnSurname, r => r.cnName) };
      foreach (var (lang, family, given) in asian)
        if (col(family).Any(f => col(given).Any(g => name == f + g))) return lang;
      // Russian and French names come from one column and must match a whole cell.
      if (col(r => r.ruName).Contains(name)) return "ru";
      if (col(r => r.frName).Contains(name)) return "fr";
      return "bad:" + name;
    }

    /// <summary>
    /// Sets the player id probability and the English, Russian and French weights, zeroes the other
    /// three, then calls Initialize(true) so the manager takes the new values; the settings object
    /// is returned for further edits.
    /// </summary>
    static GlobalsValue OnlyWeights(int prob, int us, int ru, int fr)
    {
      var v = Singleton<Globals>.Instance.V;
      v.playerIdProb = prob;
      v.usNameWeight = us; v.jpNameWeight = 0; v.krNameWeight = 0; v.cnNameWeight = 0; v.ruNameWeight = ru; v.frNameWeight = fr;
      PlayerNameManager.Instance.Initialize(true);
      return v;
    }

    [Fact]
    public void RandomNameTakesEveryFormOfTheSettingsAndTables()
    {
      World.Fresh();
      // A fixed seed makes the 400 draws repeat exactly, so the count ranges below hold for this
      // sequence.
      UnityEngine.Random.InitState(7);
      var forms = Enumerable.Range(0, 400).Select(_ => FormOf(PlayerNameManager.Instance.RandomName())).ToList();
      Assert.Equal(new[] { "cn", "fr", "jp", "kr", "player", "ru", "us" }, forms.Distinct().OrderBy(s => s));
      // playerIdProb 30 of 100; English weighs 50 of 100 of the rest.
      Assert.InRange(forms.Count(f => f == "player"), 80, 160);
      // With 400 draws, 30 of 100 gives about 120 player ids and English about 400 × 0.7 × 0.5 =
      // 140; each range allows about 40 either way.
      Assert.InRange(forms.Count(f => f == "us"), 100, 180);
    }

    [Fact]
    public void SettingsTablesAndTextsLoadFromResources()
    {
      World.Fresh();
      var v = Singleton<Globals>.Instance.V;
      Assert.StartsWith("http://127.0.0.1:", v.serverUrls[(int)ServerURLType.LOGIN_SERVER_URL]);
      // Each entry is digits, a dash, then three colon-separated numbers.
      Assert.All(v.dailyEnergy.Split(','), e => Assert.Matches(@"^\d+-\d+:\d+:\d+$", e));
      Assert.Equal(3, v.dailyEnergy.Split(',').Length);
      // A text equal to the key's own name counts as missing.
      foreach (EnumTextKey key in Enum.GetValues(typeof(EnumTextKey)))
        Assert.NotEqual(key.ToString(), key.L());
      Assert.Equal("Ends in", Slots3.L(EnumTextKey.UI_starlevel_endin));
      Assert.NotNull(GameUtils.GetDefaultAvatar(AvatarType.Clothes));
      Assert.NotNull(GameUtils.GetDefaultAvatar(AvatarType.HairStyle));

      // The bonus level draws levelRule[i] stages from the startLevel-th level on of maps other than 1,
      // and gives the reward packs of its boxes.
      var acts = TableManager.GetActivityList();
      Assert.Equal(new[] { 1, 2, 3 }, acts.Select(a => a.type).OrderBy(t => t));
      var args = JsonUtility.FromJson<BonusArgs>(acts.Find(a => a.type == (int)EnumActivityType.BonusLevel).args);
      Assert.All(args.rewards, id => Assert.NotEmpty(TableManager.GetRewardPack(id)));
      var maps = TableManager.GetMapList().Where(m => m.id != 1).ToList();
      // levelRule needs at least one candidate map per entry.
      Assert.True(maps.Count >= args.levelRule.Count);
      foreach (var map in maps)
      {
        var data = Singleton<MainDataManager>.Instance.GetMapDataById(map.id);
        // startLevel counts from 1, so Skip(startLevel - 1); with startLevel 3 the first two
        // levels are skipped.
        var stages = data.levelIds.Skip(args.startLevel - 1).SelectMany(l => data.GetWorldLevelData(l).stages).ToList();
        Assert.True(stages.Count >= args.levelRule.Max());
        Assert.All(stages, s => Assert.Equal(map.id, GameUtils.GetMapIdByStageId(s.id)));
        // Same checks that the timeline lookup hands back the very stage object.
        Assert.All(stages, s => Assert.Same(s, data.tableManager.GetTimelineByID(s.id)));
      }
      Assert.Equal(0, GameUtils.GetMapIdByStageId(-5));
    }

    [Fact]
    public void ZeroWeightsLeaveTheirLanguagesOut()
    {
      World.Fresh();
      // All weights zero: the draw falls through to English.
      OnlyWeights(0, 0, 0, 0);
      Assert.All(Enumerable.Range(0, 30), _ => Assert.Equal("us", FormOf(PlayerNameManager.Instance.RandomName())));
      // Only French has weight here, so every name is French.
      OnlyWeights(0, 0, 0, 3);
      Assert.All(Enumerable.Range(0, 30), _ => Assert.Equal("fr", FormOf(PlayerNameManager.Instance.RandomName())));
      // A player id probability of 100 wins over any language weight.
      OnlyWeights(100, 0, 0, 3);
      Assert.All(Enumerable.Range(0, 30), _ => Assert.Equal("player", FormOf(PlayerNameManager.Instance.RandomName())));
    }

    [Fact]
    public void AnEmptyColumnLeavesItsPartBlank()
    {
      World.Fresh();
      var rows = TableManager.GetPlayerNameList();
      var keep = rows.Select(r => (r.usSurname, r.ruName)).ToList();
      // The rows are shared table objects, so the finally block puts the blanked cells back for
      // later tests.
      try
      {
        foreach (var r in rows) { r.usSurname = ""; r.ruName = null; }
        OnlyWeights(0, 1, 1, 0);
        var names = Enumerable.Range(0, 60).Select(_ => PlayerNameManager.Instance.RandomName()).ToList();
        var given = rows.Select(r => r.usName).Where(s => !string.IsNullOrEmpty(s)).Select(s => s + " ");
        // A blank surname leaves the given name with its trailing space, and a blank Russian name
        // gives the empty string.
        Assert.All(names, n => Assert.Contains(n, given.Append("")));
        Assert.Contains("", names);
        // Both languages must be drawn at least once.
        Assert.Contains(names, n => n != "");
      }
      finally
      {
        for (int i = 0; i < rows.Count; i++) (rows[i].usSurname, rows[i].ruName) = keep[i];
      }
    }

    [Fact]
    public void PlayerIdSkipsTheOwnIdThenFallsBackToMaxPlusOne()
    {
      World.Fresh();
      var v = OnlyWeights(100, 1, 0, 0);
      v.playeridRange = new IntRange { min = 7, max = 7 };
      Assert.Equal("Player7", PlayerNameManager.Instance.RandomName());
      Singleton<NetworkManager>.Instance.playerId = 7;
      // Once the own id equals the only id in range, the name falls back to max + 1, here 8.
      Assert.Equal("Player8", PlayerNameManager.Instance.RandomName());
      // With 7..8 the own id 7 is drawn again (up to three times) and never returned.
      v.playeridRange.max = 8;
      var ids = Enumerable.Range(0, 200).Select(_ => PlayerNameManager.Instance.RandomName()).Distinct().OrderBy(s => s);
      // 8 comes from a direct draw; 9 is max + 1 when every redraw lands on 7.
      Assert.Equal(new[] { "Player8", "Player9" }, ids);
    }
  }
}
