/*
 * Generates random display names for players. RandomName builds the name makers on its first call,
 * then either returns "Player" plus a random id, with a chance of playerIdProb percent, or picks
 * one of six per-language makers by weighted roulette over their configured weights. Initialize
 * fills the makers from the player name table, skipping empty cells, and runs only once unless
 * forceClear is passed. FullNameMaker puts the given name first with a space, ChineseNameMaker
 * puts the surname first with no space, and SimpleNameMaker returns a single name.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerNameManager : Singleton<PlayerNameManager>
{
    /// <summary>
    /// Sum of all maker weights, rebuilt in Initialize; the exclusive upper bound of the roulette
    /// roll.
    /// </summary>
    private int totalWeight;
    private IPlayerNameMaker debugMaker;

    /// <summary>
    /// Order of this list is the roulette order; an empty list means Initialize still has to build
    /// it.
    /// </summary>
    private List<IPlayerNameMaker> makerList = new List<IPlayerNameMaker>();

    public string RandomName()
    {
        this.Initialize(false);
        // r1 is 0..99, so playerIdProb works as a percentage: with 30, rolls 0..29 return a
        // "Player" name.
        int r1 = Random.Range(0, 100);
        if(r1 < Singleton<Globals>.Instance.V.playerIdProb)
        {
            int id = this.RandomPlayerId();
            return string.Format("Player{0}", id);
        }
            
        // Roulette walk: with weights 50,10,10,20,5,5 and r2 = 65, the first maker leaves 15, the
        // second leaves 5, and 5 < 10 selects the third (Korean) maker.
        int r2 = Random.Range(0, totalWeight);
        for (int i = 0; i < this.makerList.Count; i++)
        {
            if (r2 < this.makerList[i].GetWeight())
            {
                return this.makerList[i].RandomName();
            }
            else
            {
                r2 -= this.makerList[i].GetWeight();
            }
        }
        // Reached only if no weight ever exceeded the remaining roll, for example when all weights
        // are zero; the English maker is then used.
        return this.makerList[0].RandomName();
    }

    private int RandomPlayerId()
    {
        var playingPlayerId = Singleton<NetworkManager>.Instance.playerId;
        var playerId = 0;
        var idRange = Singleton<Globals>.Instance.V.playeridRange;
        // Up to three draws try to avoid the local player's own id.
        for (int i = 0; i < 3; i++)
        {
            playerId = idRange.Value(true);
            if (playerId != playingPlayerId)
            {
                break;
            }
        }
        // All three draws hit the local id, so one past the range's max is used instead.
        if(playerId == playingPlayerId)
        {
            playerId = idRange.max + 1;
        }

        return playerId;
    }

    public void Initialize(bool forceClear = false)
    {
        // Clearing only drops the old makers; fresh ones with empty lists are created below, and
        // totalWeight is reset.
        if (forceClear) makerList.Clear();
        if(this.makerList.Count > 0)
        {
            return;
        }

        this.totalWeight = 0;
        var tableList = TableManager.GetPlayerNameList();
        var usMaker = new FullNameMaker(SystemLanguage.English) { weight = Singleton<Globals>.Instance.V.usNameWeight };
        this.makerList.Add(usMaker);
        var jpMaker = new ChineseNameMaker(SystemLanguage.Japanese) { weight = Singleton<Globals>.Instance.V.jpNameWeight };
        this.makerList.Add(jpMaker);
        var krMaker = new ChineseNameMaker(SystemLanguage.Korean) { weight = Singleton<Globals>.Instance.V.krNameWeight };
        this.makerList.Add(krMaker);
        var cnMaker = new ChineseNameMaker(SystemLanguage.Chinese) { weight = Singleton<Globals>.Instance.V.cnNameWeight };
        this.makerList.Add(cnMaker);
        var ruMaker = new SimpleNameMaker(SystemLanguage.Russian) { weight = Singleton<Globals>.Instance.V.ruNameWeight };
        this.makerList.Add(ruMaker);
        var frMaker = new SimpleNameMaker(SystemLanguage.French) { weight = Singleton<Globals>.Instance.V.frNameWeight };
        this.makerList.Add(frMaker);

        // Weights come from Globals, not from how many names a maker holds, so a maker with no
        // names can still win and returns "" (simple or Chinese style) or " " (English style).
        for (int i = 0; i < this.makerList.Count; i++)
        {
            this.totalWeight += this.makerList[i].GetWeight();
        }

        // A row may fill any subset of columns; Russian and French take given names only.
        for (int i = 0; i < tableList.Count; i++)
        {
            var table = tableList[i];
            if (!string.IsNullOrEmpty(table.usName))
            {
                usMaker.AddName(table.usName);
            }
            if (!string.IsNullOrEmpty(table.usSurname))
            {
                usMaker.AddSurname(table.usSurname);
            }
            if (!string.IsNullOrEmpty(table.jpName))
            {
                jpMaker.AddName(table.jpName);
            }
            if (!string.IsNullOrEmpty(table.jpSurname))
            {
                jpMaker.AddSurname(table.jpSurname);
            }
            if (!string.IsNullOrEmpty(table.krName))
            {
                krMaker.AddName(table.krName);
            }
            if (!string.IsNullOrEmpty(table.krSurname))
            {
                krMaker.AddSurname(table.krSurname);
            }
            if (!string.IsNullOrEmpty(table.cnName))
            {
                cnMaker.AddName(table.cnName);
            }
            if (!string.IsNullOrEmpty(table.cnSurname))
            {
                cnMaker.AddSurname(table.cnSurname);
            }
            if (!string.IsNullOrEmpty(table.ruName))
            {
                ruMaker.AddName(table.ruName);
            }
            if (!string.IsNullOrEmpty(table.frName))
            {
                frMaker.AddName(table.frName);
            }
        }
    }

    public void MarkDebug(SystemLanguage language)
    {

    }

    /// <summary>
    /// Returns one name chosen uniformly, or an empty string when it has none.
    /// </summary>
    public class SimpleNameMaker : IPlayerNameMaker
    {
        protected SystemLanguage language;
        protected List<string> names = new List<string>();
        public int weight;

        public SimpleNameMaker(SystemLanguage language)
        {
            this.language = language;
        }

        public SystemLanguage GetLanguage()
        {
            return this.language;
        }

        public virtual string RandomName()
        {
            if(this.names.Count == 0)
            {
                return string.Empty;
            }
            var index = Random.Range(0, this.names.Count);
            return this.names[index];
        }

        public virtual void AddName(string name)
        {
            this.names.Add(name);
        }

        public virtual void Clear()
        {
            this.names.Clear();
        }

        public virtual int GetWeight()
        {
            return this.weight;
        }
    }

    public class FullNameMaker : SimpleNameMaker
    {
        private List<string> surnames = new List<string>();

        public FullNameMaker(SystemLanguage language) : base(language)
        {
        }

        /// <summary>
        /// Name and surname are drawn independently; a missing part stays empty, so name "Anna"
        /// with no surnames gives "Anna " with a trailing space.
        /// </summary>
        public override string RandomName()
        {
            string surname = string.Empty;
            string name = string.Empty;
            int randomIndex = 0;
            if (this.names.Count > 0)
            {
                randomIndex = Random.Range(0, this.names.Count);
                name = this.names[randomIndex];
            }
            if (this.surnames.Count > 0)
            {
                randomIndex = Random.Range(0, this.surnames.Count);
                surname = this.surnames[randomIndex];
            }
            return this.GetFullName(surname, name);
        }

        /// <summary>
        /// Virtual so subclasses can change the order and separator.
        /// </summary>
        public virtual string GetFullName(string surname, string name)
        {
            return string.Format("{0} {1}", name, surname);
        }

        public virtual void AddSurname(string surname)
        {
            this.surnames.Add(surname);
        }

        /// <summary>
        /// Also clears surnames, which the base Clear would leave.
        /// </summary>
        public override void Clear()
        {
            this.names.Clear();
            this.surnames.Clear();
        }
    }

    /// <summary>
    /// Used for Japanese, Korean and Chinese makers: surname then name, joined with no space.
    /// </summary>
    public class ChineseNameMaker : FullNameMaker
    {
        public ChineseNameMaker(SystemLanguage language) : base(language)
        {
        }

        public override string GetFullName(string surname, string name)
        {
            return string.Format("{0}{1}", surname, name);
        }
    }

    /// <summary>
    /// GetWeight sets a maker's relative chance in the roulette in RandomName.
    /// </summary>
    public interface IPlayerNameMaker
    {
        SystemLanguage GetLanguage();

        string RandomName();

        void AddName(string name);

        void Clear();

        int GetWeight();
    }
}
