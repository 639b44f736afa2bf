/*
 * Keeps a tree of save data that can be written out whole, or as only the changed parts, with
 * SimpleJSON. Storage is the root and forwards each call to each of its 23 section objects;
 * sections with children, such as StorageAchieve and StorageActivity, pass calls on to those
 * children. Property setters raise dirty flags only while the instance switch and the static
 * StorageDirtyFlag.isDirtyActive are both on, and IsDirty getters OR those flags up the tree.
 * ToJson builds nested objects. ToJsonLite writes dirty parts as flat dotted keys into one shared
 * object. Parse rebuilds the tree through backing fields, so loading raises no dirty flags.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;

public class Storage
{
	/// <summary>
	/// Each section starts as a fresh default object. Storage's methods call into every field with
	/// no null check, so these fields must stay non-null. A new section has to be added by hand to
	/// every method below, and its JSON key must match between ToJson, ToJsonLite and Parse.
	/// </summary>
	public StorageCurrency   	currency   = new StorageCurrency  ();
	public StorageMapProxy   	mapProxy   = new StorageMapProxy  ();
	public StorageAvatar     	avatar     = new StorageAvatar    ();
	public StorageGlobal     	global     = new StorageGlobal    ();
	public StorageGuide      	guide      = new StorageGuide     ();
	public StorageAd         	ad         = new StorageAd        ();
	public StorageUpload     	upload     = new StorageUpload    ();
	public StorageBasic     	basic      = new StorageBasic     ();
	public StorageDevice     	device     = new StorageDevice    ();
	public StorageRateUs     	rate       = new StorageRateUs    ();
	public StorageLikeUs     	like       = new StorageLikeUs    ();
	public StorageFbBind     	fbbind     = new StorageFbBind    ();
	public StorageGift       	gift       = new StorageGift      ();
	public StorageVipCustomer   vipc       = new StorageVipCustomer();
	public StoragePromotion     promotion  = new StoragePromotion ();
	public StorageNewUpgrade    newUpgrade = new StorageNewUpgrade();
	public StorageDelivery      delivery   = new StorageDelivery  ();
	public StorageDeliveryItem  deliveryItem = new StorageDeliveryItem();
	public StorageActivity      activity   = new StorageActivity  ();
	public StorageOffer      	offer      = new StorageOffer     ();
	public StorageSurvey      	survey     = new StorageSurvey    ();
	public StorageNews      	news       = new StorageNews      ();
	public StorageDailyStore   	dailyStore = new StorageDailyStore();

	/// <summary>
	/// Forwards to every section in declaration order. Each section then forwards to its own
	/// children and per-field flags, as StorageAchieve and StorageAchieveItem do.
	/// </summary>
	public void CacheAndResetDirty()
	{
		currency  .CacheAndResetDirty();
		mapProxy  .CacheAndResetDirty();
		avatar    .CacheAndResetDirty();
		global    .CacheAndResetDirty();
		guide     .CacheAndResetDirty();
		ad        .CacheAndResetDirty();
		upload    .CacheAndResetDirty();
		basic     .CacheAndResetDirty();
		device    .CacheAndResetDirty();
		rate      .CacheAndResetDirty();
		like      .CacheAndResetDirty();
		fbbind    .CacheAndResetDirty();
		gift      .CacheAndResetDirty();
		vipc      .CacheAndResetDirty();
		promotion .CacheAndResetDirty();
		newUpgrade.CacheAndResetDirty();
		delivery  .CacheAndResetDirty();
		deliveryItem.CacheAndResetDirty();
		activity  .CacheAndResetDirty();
		offer     .CacheAndResetDirty();
		survey    .CacheAndResetDirty();
		news      .CacheAndResetDirty();
		dailyStore.CacheAndResetDirty();
	}

	/// <summary>
	/// Same fan-out as CacheAndResetDirty. Each section applies MergeDirty to its own flags and
	/// then to its children.
	/// </summary>
	public void MergeDirty()
	{
		currency  .MergeDirty();
		mapProxy  .MergeDirty();
		avatar    .MergeDirty();
		global    .MergeDirty();
		guide     .MergeDirty();
		ad        .MergeDirty();
		upload    .MergeDirty();
		basic     .MergeDirty();
		device    .MergeDirty();
		rate      .MergeDirty();
		like      .MergeDirty();
		fbbind    .MergeDirty();
		gift      .MergeDirty();
		vipc      .MergeDirty();
		promotion .MergeDirty();
		newUpgrade.MergeDirty();
		delivery  .MergeDirty();
		deliveryItem.MergeDirty();
		activity  .MergeDirty();
		offer     .MergeDirty();
		survey    .MergeDirty();
		news      .MergeDirty();
		dailyStore.MergeDirty();
	}

	/// <summary>
	/// Stops at the first dirty section. A section's IsDirty can itself walk a list or child
	/// objects, so this call costs more than a plain flag read.
	/// </summary>
	public bool IsDirty()
	{
		if(currency  .IsDirty) { return true; }
		if(mapProxy  .IsDirty) { return true; }
		if(avatar    .IsDirty) { return true; }
		if(global    .IsDirty) { return true; }
		if(guide     .IsDirty) { return true; }
		if(ad        .IsDirty) { return true; }
		if(upload    .IsDirty) { return true; }
		if(basic     .IsDirty) { return true; }
		if(device    .IsDirty) { return true; }
		if(rate      .IsDirty) { return true; }
		if(like      .IsDirty) { return true; }
		if(fbbind    .IsDirty) { return true; }
		if(gift      .IsDirty) { return true; }
		if(vipc      .IsDirty) { return true; }
		if(promotion .IsDirty) { return true; }
		if(newUpgrade.IsDirty) { return true; }
		if(delivery  .IsDirty) { return true; }
		if(deliveryItem.IsDirty) { return true; }
		if(activity  .IsDirty) { return true; }
		if(offer     .IsDirty) { return true; }
		if(survey    .IsDirty) { return true; }
		if(news      .IsDirty) { return true; }
		if(dailyStore.IsDirty) { return true; }
		return false;
	}

	/// <summary>
	/// The getter is true if any section reports an auto-dirty flag. The setter writes one value
	/// into all sections, and the section classes push it further down into children and per-field
	/// flags.
	/// </summary>
	public bool IsAutoDirty
	{
		get
		{
			if(currency  .IsAutoDirty) { return true; }
			if(mapProxy  .IsAutoDirty) { return true; }
			if(avatar    .IsAutoDirty) { return true; }
			if(global    .IsAutoDirty) { return true; }
			if(guide     .IsAutoDirty) { return true; }
			if(ad        .IsAutoDirty) { return true; }
			if(upload    .IsAutoDirty) { return true; }
			if(basic     .IsAutoDirty) { return true; }
			if(device    .IsAutoDirty) { return true; }
			if(rate      .IsAutoDirty) { return true; }
			if(like      .IsAutoDirty) { return true; }
			if(fbbind    .IsAutoDirty) { return true; }
			if(gift      .IsAutoDirty) { return true; }
			if(vipc      .IsAutoDirty) { return true; }
			if(promotion .IsAutoDirty) { return true; }
			if(newUpgrade.IsAutoDirty) { return true; }
			if(delivery  .IsAutoDirty) { return true; }
			if(deliveryItem.IsAutoDirty) { return true; }
			if(activity  .IsAutoDirty) { return true; }
			if(offer     .IsAutoDirty) { return true; }
			if(survey    .IsAutoDirty) { return true; }
			if(news      .IsAutoDirty) { return true; }
			if(dailyStore.IsAutoDirty) { return true; }
			return false;
		}
		// Children attached after this call keep their own flags. Set it again if a list grows and
		// every item must match.
		set
		{
			currency  .IsAutoDirty = value;
			mapProxy  .IsAutoDirty = value;
			avatar    .IsAutoDirty = value;
			global    .IsAutoDirty = value;
			guide     .IsAutoDirty = value;
			ad        .IsAutoDirty = value;
			upload    .IsAutoDirty = value;
			basic     .IsAutoDirty = value;
			device    .IsAutoDirty = value;
			rate      .IsAutoDirty = value;
			like      .IsAutoDirty = value;
			fbbind    .IsAutoDirty = value;
			gift      .IsAutoDirty = value;
			vipc      .IsAutoDirty = value;
			promotion .IsAutoDirty = value;
			newUpgrade.IsAutoDirty = value;
			delivery  .IsAutoDirty = value;
			deliveryItem.IsAutoDirty = value;
			activity  .IsAutoDirty = value;
			offer     .IsAutoDirty = value;
			survey    .IsAutoDirty = value;
			news      .IsAutoDirty = value;
			dailyStore.IsAutoDirty = value;
		}
	}

   	/// <summary>
   	/// Takes a full snapshot with no regard to flags. Its keys are the ones Parse looks up, so a
   	/// round trip through Parse restores every section that serialized.
   	/// </summary>
   	public string ToJson()
    {
		var json = new JSONObject();
		json["currency"] 	= currency.ToJson();
		json["mapProxy"] 	= mapProxy.ToJson();
		json["avatar"] 		= avatar.ToJson();
		json["global"] 		= global.ToJson();
		json["guide"] 		= guide.ToJson();
		json["ad"] 			= ad.ToJson();
		json["upload"] 		= upload.ToJson();
		json["basic"]  		= basic.ToJson();
		json["device"] 		= device.ToJson();
		json["rate"] 		= rate.ToJson();
		json["like"] 		= like.ToJson();
		json["fbbind"] 		= fbbind.ToJson();
		json["gift"] 		= gift.ToJson();
		json["vipc"] 		= vipc.ToJson();
		json["promotion"] 	= promotion.ToJson();
		json["newUpgrade"] 	= newUpgrade.ToJson();
		json["delivery"]  	= delivery.ToJson();
		json["deliveryItem"]  	= deliveryItem.ToJson();
		json["activity"] 	= activity.ToJson();
		json["offer"] 		= offer.ToJson();
		json["survey"] 		= survey.ToJson();
		json["news"] 		= news.ToJson();
		json["dailyStore"]  = dailyStore.ToJson();
		return json.ToString();
	}

	/// <summary>
	/// Only dirty sections write anything. Each section receives the prefix "storage.&lt;key&gt;"
	/// and writes its entries straight into jsonRoot, not into a nested object. If nothing is
	/// dirty, the result is an empty object. The output depends on the flags at the moment of the
	/// call.
	/// </summary>
	public string ToJsonLite()
	{
   		JSONObject jsonRoot = new JSONObject ();

		if(currency  .IsDirty) { currency.ToJsonLite("storage.currency", jsonRoot); }
		if(mapProxy  .IsDirty) { mapProxy.ToJsonLite("storage.mapProxy", jsonRoot); }
		if(avatar    .IsDirty) { avatar.ToJsonLite("storage.avatar", jsonRoot); }
		if(global    .IsDirty) { global.ToJsonLite("storage.global", jsonRoot); }
		if(guide     .IsDirty) { guide.ToJsonLite("storage.guide", jsonRoot); }
		if(ad        .IsDirty) { ad.ToJsonLite("storage.ad", jsonRoot); }
		if(upload    .IsDirty) { upload.ToJsonLite("storage.upload", jsonRoot); }
		if(basic     .IsDirty) { basic.ToJsonLite("storage.basic", jsonRoot); }
		if(device    .IsDirty) { device.ToJsonLite("storage.device", jsonRoot); }
		if(rate      .IsDirty) { rate.ToJsonLite("storage.rate", jsonRoot); }
		if(like      .IsDirty) { like.ToJsonLite("storage.like", jsonRoot); }
		if(fbbind    .IsDirty) { fbbind.ToJsonLite("storage.fbbind", jsonRoot); }
		if(gift      .IsDirty) { gift.ToJsonLite("storage.gift", jsonRoot); }
		if(vipc      .IsDirty) { vipc.ToJsonLite("storage.vipc", jsonRoot); }
		if(promotion .IsDirty) { promotion.ToJsonLite("storage.promotion", jsonRoot); }
		if(newUpgrade.IsDirty) { newUpgrade.ToJsonLite("storage.newUpgrade", jsonRoot); }
		if(delivery  .IsDirty) { delivery.ToJsonLite("storage.delivery", jsonRoot); }
		if(deliveryItem.IsDirty) { deliveryItem.ToJsonLite("storage.deliveryItem", jsonRoot); }
		if(activity  .IsDirty) { activity.ToJsonLite("storage.activity", jsonRoot); }
		if(offer     .IsDirty) { offer.ToJsonLite("storage.offer", jsonRoot); }
		if(survey    .IsDirty) { survey.ToJsonLite("storage.survey", jsonRoot); }
		if(news      .IsDirty) { news.ToJsonLite("storage.news", jsonRoot); }
		if(dailyStore.IsDirty) { dailyStore.ToJsonLite("storage.dailyStore", jsonRoot); }

		return jsonRoot.ToString();
	}

	/// <summary>
	/// A null node gives an all-default Storage. Each section is parsed only when its key passes
	/// the null check. A section that fails the check keeps the default from its field initializer,
	/// so an older or partial save still loads.
	/// </summary>
	public static Storage Parse(JSONNode N)
	{
		Storage value = new Storage ();

		if (N == null)
		{
			return value;
		}
        // Assigning the public field here raises no flag, because Storage fields have no setter
        // logic.
        if (N["currency"] != null)
        {
            value.currency = StorageCurrency.Parse(N["currency"]);
        }
        if (N["mapProxy"] != null)
        {
            value.mapProxy = StorageMapProxy.Parse(N["mapProxy"]);
        }
        if (N["avatar"] != null)
        {
            value.avatar = StorageAvatar.Parse(N["avatar"]);
        }
        if (N["global"] != null)
        {
            value.global = StorageGlobal.Parse(N["global"]);
        }
        if (N["guide"] != null)
        {
            value.guide = StorageGuide.Parse(N["guide"]);
        }
        if (N["ad"] != null)
        {
            value.ad = StorageAd.Parse(N["ad"]);
        }
        if (N["upload"] != null)
        {
            value.upload = StorageUpload.Parse(N["upload"]);
        }
        if (N["basic"] != null)
        {
            value.basic = StorageBasic.Parse(N["basic"]);
        }
        if (N["device"] != null)
        {
            value.device = StorageDevice.Parse(N["device"]);
        }
        if (N["rate"] != null)
        {
            value.rate = StorageRateUs.Parse(N["rate"]);
        }
        if (N["like"] != null)
        {
            value.like = StorageLikeUs.Parse(N["like"]);
        }
        if (N["fbbind"] != null)
        {
            value.fbbind = StorageFbBind.Parse(N["fbbind"]);
        }
        if (N["gift"] != null)
        {
            value.gift = StorageGift.Parse(N["gift"]);
        }
        if (N["vipc"] != null)
        {
            value.vipc = StorageVipCustomer.Parse(N["vipc"]);
        }
        if (N["promotion"] != null)
        {
            value.promotion = StoragePromotion.Parse(N["promotion"]);
        }
        if (N["newUpgrade"] != null)
        {
            value.newUpgrade = StorageNewUpgrade.Parse(N["newUpgrade"]);
        }
        if (N["delivery"] != null)
        {
            value.delivery = StorageDelivery.Parse(N["delivery"]);
        }
        if (N["deliveryItem"] != null)
        {
            value.deliveryItem = StorageDeliveryItem.Parse(N["deliveryItem"]);
        }
        if (N["activity"] != null)
        {
            value.activity = StorageActivity.Parse(N["activity"]);
        }
        if (N["offer"] != null)
        {
            value.offer = StorageOffer.Parse(N["offer"]);
        }
        if (N["survey"] != null)
        {
            value.survey = StorageSurvey.Parse(N["survey"]);
        }
        if (N["news"] != null)
        {
            value.news = StorageNews.Parse(N["news"]);
        }
        if (N["dailyStore"] != null)
        {
            value.dailyStore = StorageDailyStore.Parse(N["dailyStore"]);
        }
        return value;
	}
}

/// <summary>
/// Holds a list of StorageAchieveItem. A new list assigned through the setter makes the whole
/// object go out in the next lite write. Otherwise each item reports only its own changed fields.
/// </summary>
public class StorageAchieve : StorageItem {
	/// <summary>
	/// Set only by the bool constructor. Parse uses the parameterless one, so loaded objects never
	/// start with a full send pending.
	/// </summary>
	protected bool isFirstCreated = false;

	public StorageAchieve() {}
	public StorageAchieve(bool firstCreate)
	{
		isFirstCreated = firstCreate;
	}

	/// <summary>
	/// Starts as an empty list, but the setter accepts null. Every loop below checks for null
	/// first, and a null list is left out of ToJson.
	/// </summary>
	private List<StorageAchieveItem> _steps = new List<StorageAchieveItem>();
	public List<StorageAchieveItem> steps {
		get { return _steps; }
		set
		{
			// Marks only this object's own flag, and only while both the instance switch and the
			// static dirty switch are on; ToJsonLite then sends the whole list. Adding to or
			// removing from the list returned by the getter sets no flag.
			if(IsDirtyActive && StorageDirtyFlag.isDirtyActive) { IsDirty = true; }
			_steps = value;
		}
	}

	/// <summary>
	/// True if the object's own flag is set or any step reports dirty. Because the setter writes
	/// only the object's own flag, setting IsDirty = false can still leave the getter returning
	/// true while a step's field flags stay set.
	/// </summary>
	public override bool IsDirty
	{
		get
		{
			if(flag.isDirty) { return true; }
			if(steps != null) { for(int i=0;i<steps.Count;i++) { if(steps[i].IsDirty) { return true; } } }
			return false;
		}
		set { flag.isDirty = value; }
	}

	public override bool IsAutoDirty
	{
		get
		{
			if(flag.isAutoDirty) { return true; }
			if(steps != null) { for(int i=0;i<steps.Count;i++) { if(steps[i].IsAutoDirty) { return true; } } }
			return false;
		}
		// Copies the value onto the steps present now. Steps added to the list later keep whatever
		// flags they already had.
		set
		{
			flag.isAutoDirty = value;
			if(steps != null) { for(int i=0;i<steps.Count;i++) { steps[i].IsAutoDirty = value; } }
		}
	}

	/// <summary>
	/// The base flags are handled first, then each step in list order.
	/// </summary>
	public override void MergeDirty()
	{
		base.MergeDirty();
		if(steps != null) { for(int i=0;i<steps.Count;i++) { steps[i].MergeDirty(); } }
	}

	public override void CacheAndResetDirty()
	{
		base.CacheAndResetDirty();
		if(steps != null) { for(int i=0;i<steps.Count;i++) { steps[i].CacheAndResetDirty(); } }
	}

	/// <summary>
	/// Writes changes as flat dotted keys into one shared object rather than as nested JSON. On the
	/// first call after construction with firstCreate true, and after a new steps list was
	/// assigned, the whole object goes out under key; otherwise only changed step fields are sent.
	/// </summary>
	public void ToJsonLite(string key, JSONNode N)
	{
		if (isFirstCreated || flag.isDirty)
		{
			// Clearing this means later calls send only diffs. flag.isDirty is not touched here,
			// so a dirty list keeps going out whole on every call until something else clears that
			// flag.
			isFirstCreated = false;
			N [key] = ToJson ();
			return;
		}

		if(steps != null) {
			for (int i = 0; i < steps.Count; ++i) {
				// For example, with key "K" and i = 3 the step gets "K.steps.3", and a changed
				// step field then lands as "K.steps.3.step". Positions follow the list's current
				// order.
				string new_key = string.Format ("{0}.{1}.{2}", key, "steps", i);
				// Every step is visited. Each step decides for itself whether to write anything.
				steps [i].ToJsonLite (new_key, N);
   			}
   		}
	}

	public JSONNode ToJson()
	{
		JSONObject N = new JSONObject ();
        // A null list leaves out the "steps" key, while an empty list writes an empty array. On
        // Parse, an absent key keeps the default empty list, so null does not survive a round
        // trip.
        if (steps != null) {
            N["steps"] = new JSONArray();
            for (int i = 0; i < steps.Count; ++i)
            {
   				// In SimpleJSON, a negative index on an array appends, so the items keep the
   				// list's order.
   				N["steps"][-1] = steps[i].ToJson();
   			}
   		}
		return N;
	}
	public static StorageAchieve Parse(JSONNode N)
	{
		StorageAchieve value = new StorageAchieve();
		if(N["steps"] != null) {
			// Writes the backing field, so no flag is raised. Adds go through the getter, which
			// raises none either. If "steps" is not an array, AsArray gives null and the result is
			// an empty list.
			value._steps = new List<StorageAchieveItem>();
			var _array = N["steps"].AsArray;
			if (_array != null) {
				for (int i = 0; i < _array.Count; ++i) {
					// Skipped null entries shift later items down. A source array of three entries
					// whose middle one is null loads as a list of two, with indexes 0 and 1.
					if (_array[i] == null) { continue; }
					value.steps.Add(StorageAchieveItem.Parse(_array[i]));
				}
			}
   		}
		return value;
	}
}

public class StorageAchieveItem : StorageItem {
	/// <summary>
	/// Unlike its parent, this class sends itself whole on first creation only. Setting
	/// flag.isDirty does not cause a full send here.
	/// </summary>
	protected bool isFirstCreated = false;
	public StorageAchieveItem() {}
	public StorageAchieveItem(bool firstCreate)
	{
		isFirstCreated = firstCreate;
	}

	private int _id = 0;
	/// <summary>
	/// Each field has its own flag, so a lite write can send just the changed fields. There is no
	/// check against the old value, so setting id to the value it already holds still marks it.
	/// </summary>
	protected StorageDirtyFlag idFlag = new StorageDirtyFlag();
	public int id {
		get { return _id; }
		set
		{
			// Raises both the field flag, which ToJsonLite reads, and the object flag, which
			// parents read through IsDirty.
			if(IsDirtyActive && StorageDirtyFlag.isDirtyActive) { idFlag.isDirty = true; IsDirty = true; }
			_id = value;
		}
	}

	private int _step = 0;
	protected StorageDirtyFlag stepFlag = new StorageDirtyFlag();
	public int step {
		get { return _step; }
		set
		{
			if(IsDirtyActive && StorageDirtyFlag.isDirtyActive) { stepFlag.isDirty = true; IsDirty = true; }
			_step = value;
		}
	}

	private int _v = 0;
	protected StorageDirtyFlag vFlag = new StorageDirtyFlag();
	public int v {
		get { return _v; }
		set
		{
			if(IsDirtyActive && StorageDirtyFlag.isDirtyActive) { vFlag.isDirty = true; IsDirty = true; }
			_v = value;
		}
	}

	/// <summary>
	/// Any one field flag makes the item dirty. The setter writes only the object flag, so IsDirty
	/// = false leaves the getter true while any field flag is still set.
	/// </summary>
	public override bool IsDirty
	{
		get
		{
			if(flag.isDirty) { return true; }
			if(idFlag.isDirty) { return true; }
			if(stepFlag.isDirty) { return true; }
			if(vFlag.isDirty) { return true; }
			return false;
		}
		set { flag.isDirty = value; }
	}

	public override bool IsAutoDirty
	{
		get
		{
			if(flag.isAutoDirty) { return true; }
			if(idFlag.isAutoDirty) { return true; }
			if(stepFlag.isAutoDirty) { return true; }
			if(vFlag.isAutoDirty) { return true; }
			return false;
		}
		set
		{
			flag.isAutoDirty = value;
			idFlag.isAutoDirty = value;
			stepFlag.isAutoDirty = value;
			vFlag.isAutoDirty = value;
		}
	}

	/// <summary>
	/// The object flag is merged through the base call, then each field flag in turn.
	/// </summary>
	public override void MergeDirty()
	{
		base.MergeDirty();
		idFlag.Merge();
		stepFlag.Merge();
		vFlag.Merge();
	}

	public override void CacheAndResetDirty()
	{
		base.CacheAndResetDirty();
		idFlag.CacheAndReset();
		stepFlag.CacheAndReset();
		vFlag.CacheAndReset();
	}

   	/// <summary>
   	/// Called by StorageAchieve with a key such as "K.steps.0". It writes one flat entry per dirty
   	/// field and returns having written nothing if no field flag is set.
   	/// </summary>
   	public void ToJsonLite(string key, JSONNode N)
   	{
   		if (isFirstCreated) {
   			isFirstCreated = false;
   			N [key] = ToJson ();
   			return;
		}
		// For example, after step = 5 on the item under "K.steps.0", this writes
		// N["K.steps.0.step"] = 5 as a number. id and v are not sent.
		if(idFlag.isDirty) { var new_key = string.Format("{0}.{1}", key, "id");             N[new_key] = id;     }
		if(stepFlag.isDirty) { var new_key = string.Format("{0}.{1}", key, "step");             N[new_key] = step;     }
		if(vFlag.isDirty) { var new_key = string.Format("{0}.{1}", key, "v");             N[new_key] = v;     }
	}

	public JSONNode ToJson()
	{
		JSONObject N = new JSONObject ();
	N["id"] = id;
	N["step"] = step;
	N["v"] = v;
		return N;
	}
	/// <summary>
	/// Fills backing fields directly, so a loaded item has no dirty flags. A missing key keeps that
	/// field at 0.
	/// </summary>
	public static StorageAchieveItem Parse(JSONNode N)
	{
		StorageAchieveItem value = new StorageAchieveItem();
        if (N["id"] != null) { value._id = N["id"].AsInt; }

        if (N["step"] != null) { value._step = N["step"].AsInt; }

        if (N["v"] != null) { value._v = N["v"].AsInt; }

		return value;
	}
}

public class StorageActivity : StorageItem {
	protected bool isFirstCreated = false;

	public StorageActivity() {}
	public StorageActivity(bool firstCreate)
	{
		isFirstCreated = firstCreate;
	}

	/// <summary>
	/// Each child starts as a fresh default object. Replacing one through its setter raises only
	/// this object's flag, and the new child's own flags are kept as they are.
	/// </summary>
	private StorageDailyEnergy _energy = new StorageDailyEnergy();
	public StorageDailyEnergy energy {
		get { return _energy; }
		set
		{
			if(IsDirtyActive && StorageDirtyFlag.isDirtyActive) { IsDirty = true; }
			_energy = value;
		}
	}

	private StorageWorldChef _worldChef = new StorageWorldChef();
	public StorageWorldChef worldChef {
		get { return _worldChef; }
		set
		{
			if(IsDirtyActive && StorageDirtyFlag.isDirtyActive) { IsDirty = true; }
			_worldChef = value;
		}
	}

	private StorageEnergyBuff _energyBuff = new StorageEnergyBuff();
	public StorageEnergyBuff energyBuff {
		get { return _energyBuff; }
		set
		{
			if(IsDirtyActive && StorageDirtyFlag.isDirtyActive) { IsDirty = true; }
			_energyBuff = value;
		}
	}

	private StorageBonusLevel _bonusLevel = new StorageBonusLevel();
	public StorageBonusLevel bonusLevel {
		get { return _bonusLevel; }
		set
		{
			if(IsDirtyActive && StorageDirtyFlag.isDirtyActive) { IsDirty = true; }
			_bonusLevel = value;
		}
	}

	private StorageChallenge _challenge = new StorageChallenge();
	public StorageChallenge challenge {
		get { return _challenge; }
		set
		{
			if(IsDirtyActive && StorageDirtyFlag.isDirtyActive) { IsDirty = true; }
			_challenge = value;
		}
	}

	private StorageReferral _referral = new StorageReferral();
	public StorageReferral referral {
		get { return _referral; }
		set
		{
			if(IsDirtyActive && StorageDirtyFlag.isDirtyActive) { IsDirty = true; }
			_referral = value;
		}
	}

	/// <summary>
	/// Null children are skipped here and in every method below, so a setter may store null without
	/// any of them throwing.
	/// </summary>
	public override bool IsDirty
	{
		get
		{
			if(flag.isDirty) { return true; }
			if(energy != null && energy.IsDirty) { return true; }
			if(worldChef != null && worldChef.IsDirty) { return true; }
			if(energyBuff != null && energyBuff.IsDirty) { return true; }
			if(bonusLevel != null && bonusLevel.IsDirty) { return true; }
			if(challenge != null && challenge.IsDirty) { return true; }
			if(referral != null && referral.IsDirty) { return true; }
			return false;
		}
		set { flag.isDirty = value; }
	}

	public override bool IsAutoDirty
	{
		get
		{
			if(flag.isAutoDirty) { return true; }
			if(energy != null && energy.IsAutoDirty) { return true; }
			if(worldChef != null && worldChef.IsAutoDirty) { return true; }
			if(energyBuff != null && energyBuff.IsAutoDirty) { return true; }
			if(bonusLevel != null && bonusLevel.IsAutoDirty) { return true; }
			if(challenge != null && challenge.IsAutoDirty) { return true; }
			if(referral != null && referral.IsAutoDirty) { return true; }
			return false;
		}
		// Children that are null at this moment get no value. A child assigned later keeps the
		// flags it already had.
		set
		{
			flag.isAutoDirty = value;
			if(energy != null) { energy.IsAutoDirty = value; }
			if(worldChef != null) { worldChef.IsAutoDirty = value; }
			if(energyBuff != null) { energyBuff.IsAutoDirty = value; }
			if(bonusLevel != null) { bonusLevel.IsAutoDirty = value; }
			if(challenge != null) { challenge.IsAutoDirty = value; }
			if(referral != null) { referral.IsAutoDirty = value; }
		}
	}

	public override void MergeDirty()
	{
		base.MergeDirty();
		if(energy != null) { energy.MergeDirty(); }
		if(worldChef != null) { worldChef.MergeDirty(); }
		if(energyBuff != null) { energyBuff.MergeDirty(); }
		if(bonusLevel != null) { bonusLevel.MergeDirty(); }
		if(challenge != null) { challenge.MergeDirty(); }
		if(referral != null) { referral.MergeDirty(); }
	}

	public override void CacheAndResetDirty()
	{
		base.CacheAndResetDirty();
		if(energy != null) { energy.CacheAndResetDirty(); }
		if(worldChef != null) { worldChef.CacheAndResetDirty(); }
		if(energyBuff != null) { energyBuff.CacheAndResetDirty(); }
		if(bonusLevel != null) { bonusLevel.CacheAndResetDirty(); }
		if(challenge != null) { challenge.CacheAndResetDirty(); }
		if(referral != null) { referral.CacheAndResetDirty(); }
	}

   	public void ToJsonLite(string key, JSONNode N)
   	{
   		// A child replaced or set to null through its setter marks this object, which then goes
   		// out whole.
   		if (isFirstCreated || flag.isDirty) {
   			isFirstCreated = false;
   			N [key] = ToJson ();
   			return;
		}
		// Called from Storage, this passes the key "storage.activity.energy". The child decides
		// which of its own keys go under that prefix.
		if(energy != null)
		{
			var new_key = string.Format("{0}.{1}", key, "energy");
			energy.ToJsonLite(new_key, N);
		}
		if(worldChef != null)
		{
			var new_key = string.Format("{0}.{1}", key, "worldChef");
			worldChef.ToJsonLite(new_key, N);
		}
		if(energyBuff != null)
		{
			var new_key = string.Format("{0}.{1}", key, "energyBuff");
			energyBuff.ToJsonLite(new_key, N);
		}
		if(bonusLevel != null)
		{
			var new_key = string.Format("{0}.{1}", key, "bonusLevel");
			bonusLevel.ToJsonLite(new_key, N);
		}
		if(challenge != null)
		{
			var new_key = string.Format("{0}.{1}", key, "challenge");
			challenge.ToJsonLite(new_key, N);
		}
		if(referral != null)
		{
			var new_key = string.Format("{0}.{1}", key, "referral");
			referral.ToJsonLite(new_key, N);
		}
	}

	/// <summary>
	/// A null child is left out. On Parse the missing key leaves a fresh default child, so setting
	/// energy to null and reloading gives a default StorageDailyEnergy, not null.
	/// </summary>
	public JSONNode ToJson()
	{
		JSONObject N = new JSONObject ();
		if(energy != null) { N["energy"] = energy.ToJson(); }
		if(worldChef != null) { N["worldChef"] = worldChef.ToJson(); }
		if(energyBuff != null) { N["energyBuff"] = energyBuff.ToJson(); }
		if(bonusLevel != null) { N["bonusLevel"] = bonusLevel.ToJson(); }
		if(challenge != null) { N["challenge"] = challenge.ToJson(); }
		if(referral != null) { N["referral"] = referral.ToJson(); }
		return N;
	}
	/// <summary>
	/// Children are parsed into backing fields, so no flag on this object is raised. A key that
	/// fails the null check keeps the default child.
	/// </summary>
	public static StorageActivity Parse(JSONNode N)
	{
		StorageActivity value = new StorageActivity();
        if (N["energy"] != null) { value._energy = StorageDailyEnergy.Parse(N["energy"]); }
        if (N["worldChef"] != null) { value._worldChef = StorageWorldChef.Parse(N["worldChef"]); }
        if (N["energyBuff"] != null) { value._energyBuff = StorageEnergyBuff.Parse(N["energyBuff"]); }
        if (N["bonusLevel"] != null) { value._bonusLevel = StorageBonusLevel.Parse(N["bonusLevel"]); }
        if (N["challenge"] != null) { value._challenge = StorageChallenge.Parse(N["challenge"]); }
        if (N["referral"] != null) { value._referral = StorageReferral.Parse(N["referral"]); }
		return value;
	}
}
