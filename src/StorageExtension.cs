/*
 * Extension methods over avatar and bonus-level storage. Avatar ownership lives in the `owned`
 * dictionary, keyed by the avatar id as a string. Each value is the expiry time in StableLocalTime
 * seconds, or -1 for a permanent item. Validate and ValidateAndNotifyWearing first call
 * CalculateLike, which credits like for every whole day spent wearing the current outfit. They
 * then take off items whose time has run out through SetWearing. Collections changed in place are
 * assigned back to themselves so the change goes through the property setter.
 */
using System.Collections.Generic;
using SimpleJSON;

public static class StorageExtension
{
	// ------------------------------ Avatar ------------------------------
	public static void SetOwned(this StorageAvatar _this, int avatarId, int durationDays)
	{
		string avatarIdStr = avatarId.ToString();
		int now = TimeUtil.StableLocalTime;

		if (_this.owned.ContainsKey(avatarIdStr))
		{
			// A permanent grant, or an avatar that is already permanent, stays -1. Otherwise the
			// new days are added on top of whatever time remains.
			if (durationDays == -1 || _this.owned[avatarIdStr] == -1)
				_this.owned[avatarIdStr] = -1;
			else
			{
				// Extends from the later of now and the stored expiry. For example, an expiry two
				// days ahead plus 3 days ends five days from now, but an expiry already past plus
				// 3 days ends three days from now.
				int timePoint = UnityEngine.Mathf.Max(now, _this.owned[avatarIdStr]) + durationDays * TimeUtil.SECOND_PER_DAY;
				_this.owned[avatarIdStr] = timePoint;
			}
		}
		else
		{
			if (durationDays == -1)
				_this.owned.Add(avatarIdStr, -1);
			else
			{
				int timePoint = now + durationDays * TimeUtil.SECOND_PER_DAY;
				_this.owned.Add(avatarIdStr, timePoint);
			}
		}

		// 强制刷一次owned
		_this.owned = _this.owned;
	}

	public static bool IsOwned(this StorageAvatar _this, int avatarId)
	{
		string avatarIdStr = avatarId.ToString();
		if (_this.owned.ContainsKey(avatarIdStr))
		{
			int timePoint = _this.owned[avatarIdStr];
			int now = TimeUtil.StableLocalTime;
			// An expiry equal to now already counts as not owned. Ids never granted fall through
			// to false.
			return timePoint == -1 || timePoint > now;
		}

		return false;
	}

	public static int GetValidityDays(this StorageAvatar _this, int avatarId)
	{
		string avatarIdStr = avatarId.ToString();
		if (_this.owned.ContainsKey(avatarIdStr))
		{
			int timePoint = _this.owned[avatarIdStr];
			// Returns -1 for permanent and 0 for never-granted or expired ids, so callers can tell
			// these cases apart.
			if (timePoint == -1)
				return timePoint;

			int now = TimeUtil.StableLocalTime;
			if (timePoint <= now)
				return 0;

			// Rounds up partial days: 1.5 days left gives 2, and a single second left gives 1.
			return UnityEngine.Mathf.CeilToInt((timePoint - now) * 1.0f / TimeUtil.SECOND_PER_DAY);
		}

		return 0;
	}

	public static void Validate(this StorageAvatar _this)
	{
		// Like is credited before expired items are taken off, so it still counts the outfit worn
		// up to this call.
		CalculateLike(_this);

		int now = TimeUtil.StableLocalTime;

		Dictionary<string, int>.Enumerator itr = _this.owned.GetEnumerator();
		while (itr.MoveNext())
		{
			if (itr.Current.Value != -1)
			{
				if (itr.Current.Value < now)
				{
					// Keys parse back to ints because SetOwned stores avatarId.ToString(). `owned`
					// itself is never changed inside the loop, so the enumerator stays valid.
					int avatarId = int.Parse(itr.Current.Key);
					TableAvatar table = TableManager.GetAvatarByID(avatarId);
					// Taking off only clears a slot that holds this id. Expired items that are not
					// worn are left as they are, and a null table returns early.
					SetWearing(_this, table, false);
				}
			}
		}
	}

	public static List<TableAvatar> ValidateAndNotifyWearing(this StorageAvatar _this)
	{
		CalculateLike(_this);

		List<TableAvatar> expiredWearingTables = new List<TableAvatar>();

		int now = TimeUtil.StableLocalTime;

		Dictionary<string, int>.Enumerator itr = _this.owned.GetEnumerator();
		while (itr.MoveNext())
		{
			if (itr.Current.Value != -1)
			{
				if (itr.Current.Value < now)
				{
					int avatarId = int.Parse(itr.Current.Key);
					TableAvatar table = TableManager.GetAvatarByID(avatarId);
					// checkValidity must be false here: with true, IsOwned would report the
					// expired item as not owned, and IsWearing would always return false.
					if (IsWearing(_this, table, false))
					{
						SetWearing(_this, table, false);
						expiredWearingTables.Add(table);
					}
				}
			}
		}

		return expiredWearingTables;
	}

	public static void CalculateLike(this StorageAvatar _this)
	{
		int now = TimeUtil.StableLocalTime;
		// The first call only stamps the start time and credits nothing.
		if(_this.likeTS == 0)
		{
			_this.likeTS = now;
			return;
		}

		int lastCalculateLikeTS = _this.likeTS;
		int likeDays = (now - lastCalculateLikeTS) / TimeUtil.SECOND_PER_DAY;
		if (likeDays <= 0)
			return;

		// The timestamp moves forward by whole days only, so the leftover part of a day carries
		// over. With 2.5 days elapsed, 2 days are credited and half a day remains for the next
		// call.
		_this.likeTS = lastCalculateLikeTS + likeDays * TimeUtil.SECOND_PER_DAY;

		// 衣服好感度
		TableAvatar clothesTable = null;
		// An empty slot (<= 0), or an id missing from the table, falls back to the default avatar
		// of that type.
		if (_this.clothes > 0)
			clothesTable = TableManager.GetAvatarByID(_this.clothes);
		if (clothesTable == null)
			clothesTable = GameUtils.GetDefaultAvatar(AvatarType.Clothes);
		if (clothesTable != null)
		{
			// One value is drawn per slot and multiplied by the day count; a fresh value is not
			// drawn for each day.
			int likeValue = clothesTable.likeRange.Value(true);
			_this.like += likeDays * likeValue;
		}

		// 头饰好感度
		TableAvatar hairTable = null;
		if (_this.hair > 0)
			hairTable = TableManager.GetAvatarByID(_this.hair);
		if (hairTable == null)
			hairTable = GameUtils.GetDefaultAvatar(AvatarType.HairStyle);
		if (hairTable != null)
		{
			int likeValue = hairTable.likeRange.Value(true);
			_this.like += likeDays * likeValue;
		}

		// 装饰品好感度
		if (_this.adorns != null)
		{
			for (int i = 0; i < _this.adorns.Count; ++i)
			{
				TableAvatar table = TableManager.GetAvatarByID(_this.adorns[i]);
				if (table != null)
				{
					int likeValue = table.likeRange.Value(true);
					_this.like += likeDays * likeValue;
				}
			}
		}

		// Only an upper cap is applied after all slots are added.
		if (_this.like > Singleton<Globals>.Instance.V.avatarLikeLimit)
			_this.like = Singleton<Globals>.Instance.V.avatarLikeLimit;
	}

	public static bool IsWearing(this StorageAvatar _this, TableAvatar table, bool checkValidity)
	{
		if (table == null)
			return false;

		if(checkValidity && !IsOwned(_this, table.id))
			return false;

		AvatarType avatarType = (AvatarType)table.avatarType;
		bool isWearing = false;
		switch (avatarType)
		{
			case AvatarType.Clothes:
				// A slot value <= 0 means nothing was chosen, so the default item counts as worn.
				isWearing = _this.clothes == table.id || (_this.clothes <= 0 && table.isDefault == 1);
				break;

			case AvatarType.HairStyle:
				isWearing = _this.hair == table.id || (_this.hair <= 0 && table.isDefault == 1);
				break;

			case AvatarType.Adornment:
				isWearing = _this.adorns.Contains(table.id);
				break;
		}

		return isWearing;
	}

	public static void SetWearing(this StorageAvatar _this, TableAvatar table, bool toWear)
	{
		if (table == null)
			return;

		switch ((AvatarType)table.avatarType)
		{
			case AvatarType.Clothes:
				if (toWear)
					_this.clothes = table.id;
				else
				{
					// -1 resets the slot, which IsWearing and CalculateLike then treat as the
					// default item.
					if (_this.clothes == table.id)
						_this.clothes = -1;
				}
				break;

			case AvatarType.HairStyle:
				if (toWear)
					_this.hair = table.id;
				else
				{
					if(_this.hair == table.id)
						_this.hair = -1;
				}
				break;

			case AvatarType.Adornment:
				if (toWear)
				{
					if (!_this.adorns.Contains(table.id))
					{
						if (_this.adorns.Count > 0)
						{
							// Before adding, this drops every worn adornment that shares a slot
							// with the new one, as well as any id that no longer resolves in the
							// table.
							_this.adorns.RemoveAll(adornId =>
							{
								TableAvatar adornTable = TableManager.GetAvatarByID(adornId);
								if (adornTable != null)
								{
									return GameUtils.UseSameSlot(adornTable, table);
								}
								else
								{
									return true;
								}
							});
						}
						_this.adorns.Add(table.id);
						_this.adorns = _this.adorns;//强制刷一次adorns
					}
				}
				else
				{
					if (_this.adorns.Contains(table.id))
					{
						_this.adorns.Remove(table.id);
						_this.adorns = _this.adorns;
					}
				}
				break;
		}
	}

	// ------------------------------ BonusLevel ------------------------------
	public static int GetStars(this StorageBonusLevel _this)
	{
		int stars = 0;
		// Counts one star per level whose `p` equals 1; other values add nothing.
		for (int i = 0; i < _this.lvs.Count; ++i)
		{
			if (_this.lvs[i].p == 1)
				stars++;
		}
		return stars;
	}

	public static StorageBonusLevelData GetOrCreateLevel(this StorageBonusLevel _this, int levelId)
	{
		if (_this.lvs == null)
		{
			_this.lvs = new List<StorageBonusLevelData>();
		}

		// Linear search by id; a missing level is created and appended, so later calls return that
		// same object.
		StorageBonusLevelData level = _this.lvs.Find(item => { return item.id == levelId; });
		if (level == null)
		{
			level = new StorageBonusLevelData(true)
			{
				id = levelId,
			};
			_this.lvs.Add(level);
		}

		return level;
	}
}
