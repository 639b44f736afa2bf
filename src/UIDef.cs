/*
 * Maps each UI screen, popup and effect to a string path of the form folder/Prefabs/name. The
 * paths are grouped into regions for startup, common dialogs, level and map screens, the store,
 * popups, activities and sales. The class holds only const strings, so each value is inlined into
 * the code that uses it. Several constant names differ from the folder or file in their path, so
 * find a screen by the constant's value, not its name. Each value must match the prefab's real
 * folder and file name, including letter case.
 */
using UnityEngine;

/// <summary>
/// UI勾选定义文件
/// </summary>
public static class UIDef
{
    /// <summary>
    /// loading界面
    /// </summary>
    public const string UILoading = "loading/Prefabs/loading";
    /// <summary>
    /// 登录界面
    /// </summary>
    public const string UILogin = "login/Prefabs/login";
    /// <summary>
    /// 版本检查界面
    /// </summary>
    public const string UIUpdating = "login/Prefabs/update";
	/// <summary>
	/// 网络连接转菊花
	/// </summary>
	public const string UIIndicator = "loading/Prefabs/indicator_spin";

    /// <summary>
    /// 选择档位相关界面
    /// </summary>
    public const string UIChooseProfile = "setting/Prefabs/Select_the_progress";


    #region Common
    /// <summary>
    /// Notice Message
    /// </summary>
    public const string UIMsgBox = "Common/Prefabs/common_notice";

    /// <summary>
    /// Notice Message with image
    /// </summary>
    public const string UIMsgBoxWithTexture = "Common/Prefabs/common_notice_image";

    /// <summary>
    /// 网络异常保护界面
    /// </summary>
    public const string UINetworkMsgBox = "Common/Prefabs/common_offline";

    /// <summary>
    /// 功能提示弹出界面
    /// </summary>
    public const string UITextureMsgBox = "Common/Prefabs/Get_common";

    /// <summary>
    /// 兑换商店
    /// </summary>
    public const string UIDiamondExchange = "Common/Prefabs/diamond_exchange";

    /// <summary>
    /// 道具奖励界面
    /// </summary>
    public const string UIShowBoxRewards = "Common/Prefabs/common_open_box";
    #endregion


    #region Level页
    /// <summary>
    /// 岛屿界面上层UI
    /// </summary>
    public const string UIIslandTop = "Island/top_ui/Prefabs/top_ui";

    /// <summary>
    /// 岛屿场景界面
    /// </summary>
    public const string UIIsland = "Island/Prefabs/island_scene";

    /// <summary>
    /// 大地图解锁界面
    /// </summary>
    public const string UIMapUnlock = "Island/Prefabs/Buy_restaurant";

    /// <summary>
    /// 地图通关界面
    /// </summary>
    public const string UIMapFinish = "level_up/Prefabs/chapter_achievement";

    /// <summary>
    /// 剧情界面
    /// </summary>
    public const string UIStoryFrame = "Story/Prefabs/StoryFrame";
    /// <summary>
    /// 新手引导对话框
    /// </summary>
    public const string UIGuideDialog = "Story/Prefabs/beginner_frame";
    /// <summary>
    /// 新手引导指示箭头
    /// </summary>
    public const string UIGuideArrow = "Story/Prefabs/arrow";
    /// <summary>
    /// 新手引导遮罩
    /// </summary>
    public const string UIGuideMask = "Story/Prefabs/GuideMask";
    /// <summary>
    /// 新手引导
    /// </summary>
    public const string UIGuider = "Story/Prefabs/UIGuider";
    /// <summary>
    /// 跳过
    /// </summary>
    public const string UIGuiderSkip = "Story/Prefabs/skip";
    /// <summary>
    /// 可点击View
    /// </summary>
    public const string UITargetMask = "Story/Prefabs/TargetMask";
	#endregion

	#region 商店
	/// <summary>
	/// 商店
	/// </summary>
	public const string UIStore = "store/Prefabs/store";
	/// <summary>
	/// 能量商店
	/// </summary>
	public const string UIStoreEnergy = "store/Prefabs/Buy_life";
	/// <summary>
	/// 道具商店
	/// </summary>
	public const string UIStoreProps = "store/Prefabs/Buy_buff";

	/// <summary>
	/// 去广告界面
	/// </summary>
	public const string UIRemoveAds = "store/Prefabs/RemoveAds";
	/// <summary>
	/// 去广告界面-商品UI
	/// </summary>
	public const string UIRemoveAdsItem = "store/Prefabs/RemoveAdsItem";
	#endregion

	#region 地图界面
	/// <summary>
	/// 地图界面
	/// </summary>
	public const string UIWorldLevelIcon = "map/choose_level/Prefabs/choose_level_icon";
    /// <summary>
    /// The map icon prefabs all sit in map/choose_level/Prefabs.
    /// </summary>
    public const string UIWorldUpgradeIcon = "map/choose_level/Prefabs/upgrade_icon";
    /// <summary>
    /// The key icon points at avatar_progress and the map icon on the next line at handrail, so
    /// their constant names and file names do not match.
    /// </summary>
    public const string UIWorldKeyIcon = "map/choose_level/Prefabs/avatar_progress";
	public const string UIWorldMapIcon = "map/choose_level/Prefabs/handrail";
    public const string UIWorldNextOrBackIcon = "map/choose_level/Prefabs/next_or_back_icon";
    /// <summary>
    /// The task panel and the task reward popup on the next constant share the choose_level folder
    /// with the map icons. The task prefab itself is named avatar_target.
    /// </summary>
    public const string UIWorldTask = "map/choose_level/Prefabs/avatar_target";

    public const string UIWorldTaskReward = "map/choose_level/Prefabs/task_reward";

    /// <summary>
    /// Level start screens come in three variants, normal, hard and bonus. Each is its own prefab:
    /// start, start_hard and start_bonus_level.
    /// </summary>
    public const string UILevelBegin = "Level/Prefabs/start";

    public const string UILevelBeginHard = "Level/Prefabs/start_hard";

	public const string UIBonusLevelBegin = "Level/Prefabs/start_bonus_level";
    /// <summary>
    /// Goal screens follow the same normal, hard and bonus split as the start screens.
    /// </summary>
    public const string UILevelGoal = "Level/Prefabs/goal";

    public const string UILevelGoalHard = "Level/Prefabs/goal_hard";
    public const string UILevelGoalBonus = "Level/Prefabs/goal_bonus";

    /// <summary>
    /// Success screens also have normal, hard and bonus prefabs.
    /// </summary>
    public const string UILevelSuccessful = "Level/Prefabs/level_successful";
    public const string UILevelSuccessfulHard = "Level/Prefabs/level_successful_hard";
    public const string UILevelSuccessfulBonus = "Level/Prefabs/level_successful_bonus";
    

    /// <summary>
    /// Fail screens have only normal and hard variants. No bonus fail prefab is defined in this
    /// class.
    /// </summary>
    public const string UILevelFail = "Level/Prefabs/level_fail";

	public const string UILevelFailHard = "Level/Prefabs/level_fail_hard";

    /// <summary>
    /// Extra quest popup, whose prefab file is more_quest.
    /// </summary>
    public const string UILevelExtra = "Level/Prefabs/more_quest";

    /// <summary>
    /// 地图离屏遮罩
    /// </summary>
    public const string UICurtain = "Level/Prefabs/curtain";

    /// <summary>
    /// 地图完成庆祝礼花
    /// </summary>
    public const string UICelebrateEffect = "Level/Prefabs/partical_fireworks";

    /// <summary>
    /// The left and right in-level side panels are separate prefabs.
    /// </summary>
    public const string UILevelMainLeft = "Level/Prefabs/main_left";

    public const string UILevelMainRight = "Level/Prefabs/main_right";

    /// <summary>
    /// Pause screen, whose prefab file is PausedFrame_stop.
    /// </summary>
    public const string UILevelPaused = "Level/Prefabs/PausedFrame_stop";

    public const string UILevelCurrency = "Level/Prefabs/currencyui";
	/// <summary>
	/// The order, pay and think frames all sit in Level/Prefabs. The think frame's file is
	/// Order_foodking.
	/// </summary>
	public const string UIOrderFrame = "Level/Prefabs/OrderFrame";
	public const string UIPayFrame = "Level/Prefabs/PayFrame";
    public const string UIThinkFrame = "Level/Prefabs/Order_foodking";

    /// <summary>
    /// Prefabs for floating combo text and for coin-gain text.
    /// </summary>
    public const string UICombo = "Level/Prefabs/Combo_font";

    public const string UICoinFont = "Level/Prefabs/add_font";
    #endregion

    #region Popup
    /// <summary>
    /// The chef level-up popup shares the level_up folder with UIMapFinish.
    /// </summary>
    public const string UIChefLevelUp = "level_up/Prefabs/level_up";

    public const string UIUpgrade = "cook_upgrade/Prefabs/upgrade";

    /// <summary>
    /// Dress-up screens. The main screen and the shop sit in dress_up. The share screen sits in the
    /// share folder instead, and the like screen's file is dress_up_challenge.
    /// </summary>
    public const string UIDressup = "dress_up/Prefabs/dress_up";

    public const string UIDressupShop = "dress_up/Prefabs/dress_up_buy";

    public const string UIDressupShare = "share/Prefabs/dress_up_share";

    public const string UIDressupLike = "dress_up/Prefabs/dress_up_challenge";

    public const string UIAchievement = "achievement/Prefabs/achievement_quest";

    /// <summary>
    /// The mailbox prefab sits in the Facebook folder and is named inbox.
    /// </summary>
    public const string UIMailBox = "Facebook/Prefabs/inbox";

    /// <summary>
	/// Debugger main
	/// </summary>
	public const string UIDebugger = "Debugger/Prefabs/DebuggerFrame";
	/// <summary>
	/// Debugger icon
	/// </summary>
	public const string UIDebuggerIcon = "Debugger/Prefabs/DebuggerIcon";



    /// <summary>
    /// The settings and language screens share the setting folder with UIChooseProfile.
    /// </summary>
    public const string UISetting = "setting/Prefabs/setting";

    public const string UILanguage = "setting/Prefabs/choose_language";

    public const string UIContactUs = "Contact_us/Prefabs/contact_us";

    /// <summary>
    /// 分享相关
    /// </summary>
    public const string UIShare = "share/Prefabs/share";

    /// <summary>
    /// Restaurant share screen and share survey. The survey prefab file is share_question_naire.
    /// </summary>
    public const string UIShareRestaurant = "share/Prefabs/share_restaurant";

    public const string UIShareSurvey = "share/Prefabs/share_question_naire";

    public const string UIShareDialog = "share/Prefabs/share_dialog";

    /// <summary>
    /// The friend invite screen sits in the Facebook folder, not in share.
    /// </summary>
    public const string UIFriend = "Facebook/Prefabs/invite_friends";

    /// <summary>
    /// The reward letter prefab in the popup folder is named thanks_letter.
    /// </summary>
    public const string UIRewardLetter = "popup/Prefabs/thanks_letter";
    /// <summary>
    /// 观看广告界面
    /// </summary>
    public const string UIRewrdVideo = "popup/Prefabs/Reward_video";

    /// <summary>
    /// The reward effects for coins, diamonds and energy sit in the island top UI folder. The coin
    /// effect's file is cions_effect.
    /// </summary>
    public const string UIRewardCoinsEffect = "Island/top_ui/Prefabs/cions_effect";

    public const string UIRewardDiamondEffect = "Island/top_ui/Prefabs/diamond_effect";

    public const string UIRewardEnergyEffect = "Island/top_ui/Prefabs/energy_effect";
    /// <summary>
    /// ValentinesDailyBonus
    /// </summary>
    public const string UIDailyBonus = "daily_bonus/Prefabs/daily_bonus";
    /// <summary>
    /// Rate-us popup. The like-us popup on the next line lives in the Facebook folder.
    /// </summary>
    public const string UIRateUs = "popup/Prefabs/rate_us";
    public const string UILikeUs = "Facebook/Prefabs/facebook_like";

    /// <summary>
    /// The Facebook login popup here is in the Facebook folder. The activity version, UIActivityFB,
    /// is a separate prefab in event_center.
    /// </summary>
    public const string UIFacebookLogin = "Facebook/Prefabs/facebook_login";
    public const string UIPromotion = "popup/Prefabs/Promotion";

    /// <summary>
    /// Delivery flow prefabs, all in delivery/Prefabs: the main screen, box choice, in-progress
    /// box, reward and buff item.
    /// </summary>
    public const string UIDelivery = "delivery/Prefabs/delivery";

    public const string UIDeliveryChooseBox = "delivery/Prefabs/choose_box";

    public const string UIDeliverying = "delivery/Prefabs/deliverying_box";

    public const string UIDeliveryGetReward = "delivery/Prefabs/get_reward";

    public const string UIDeliveryBuffItem = "delivery/Prefabs/delivery_buff_item";

    public const string UICommonHelp = "Common/Prefabs/common_help";

    /// <summary>
    /// Map popups in map/popup/Prefabs all carry the ck7_map_popup_ prefix. The coming-soon file is
    /// comming_soon.
    /// </summary>
    public const string UIWorldComingsoon = "map/popup/Prefabs/ck7_map_popup_comming_soon";
    public const string UIWorldUnlockNext = "map/popup/Prefabs/ck7_map_popup_unlock";
    public const string UIWorldLevelFin = "map/popup/Prefabs/ck7_map_popup_level_complete";
    public const string UIWorldUnlockNextMap = "map/popup/Prefabs/ck7_map_popup_unlock_restaurant";

    /// <summary>
    /// 岛屿选择界面
    /// </summary>
    public const string UISelectIsland = "IslandSelect/Prefabs/IslandSelect";

    #region Activity
    /// <summary>
    /// The Activity region is nested inside the Popup region. Most of its screens live in
    /// event_center, but the energy buff screen is in energy_activity.
    /// </summary>
    public const string UIActivityMain = "event_center/Prefabs/event_center";

    public const string UIActivityEnergy = "event_center/Prefabs/daily_energy";

    public const string UIActivityFB = "event_center/Prefabs/facebook_login";

    public const string UIActivitySurvey = "event_center/Prefabs/survey";

    public const string UIActivityEnergyBuff = "energy_activity/Prefabs/ck7_energy_activity";

    /// <summary>
    /// Referral screens: the invite panel and help panel are in event_center, and the claim reward
    /// screen is in referral.
    /// </summary>
    public const string UIActivityReferral = "event_center/Prefabs/invite_friend";
    public const string UIActivityReferralHelp = "event_center/Prefabs/invite_help";
    public const string UIActivityReferralClaimReward = "referral/Prefabs/invite_claim_reward";
	/// <summary>
	/// 活动界面-订关卡
	/// </summary>
	public const string UIActivityBonusLevel = "bonus_level/Prefabs/bonus_level";
    /// <summary>
    /// 调查问卷界面
    /// </summary>
    public const string UISurvey = "Survey/Prefabs/Survey";
    #endregion

    #region Sales
    /// <summary>
    /// Sale packs in the sale folder. The starter pack's file is first_charge.
    /// </summary>
    public const string UIStarterPack = "sale/Prefabs/first_charge";
    public const string UIValentinePack = "sale/Prefabs/valentine_sale";
    public const string UIEnergyBuffPack = "sale/Prefabs/energy_sale";
    #endregion

    /// <summary>
    /// The change-name screen is under PlayerProfile. The version update screen on the next
    /// constant has its own VersionUpdate folder.
    /// </summary>
    public const string UIChangeName = "PlayerProfile/Prefabs/ChangeName";

    public const string UIVersionUpdate = "VersionUpdate/Prefabs/VersionUpdate";
    /// <summary>
    /// 厨神挑战
    /// </summary>
    public const string UIChallenge = "challenge/Prefabs/cooking_challenge";

    /// <summary>
    /// The challenge win screen sits in the challenge folder. The lose screen on the next constant
    /// points at level_progress_fail in Level/Prefabs instead.
    /// </summary>
    public const string UIChallengeLevelWin = "challenge/Prefabs/cooking_challenge_in_level";

    public const string UIChallengeLevelLose = "Level/Prefabs/level_progress_fail";

    /// <summary>
    /// World Chef screens sit in WorldChef/Prefabs with the ck7_ prefix: tournament, help, stage
    /// change (ck7_league_upgrade) and leaderboard.
    /// </summary>
    public const string UIWorldChefStart = "WorldChef/Prefabs/ck7_tournament";
    public const string UIWorldChefHelp = "WorldChef/Prefabs/ck7_league_help";
    public const string UIWorldChefStageChange = "WorldChef/Prefabs/ck7_league_upgrade";
    public const string UIWorldChefLeardBoard = "WorldChef/Prefabs/ck7_leaderboard";

    #endregion
}
