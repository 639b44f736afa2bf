/*
 * Names the log event types as string constants, one for each kind of record collected, such as
 * logins, level results, purchases, shop use, energy, tasks, sharing, avatars and UI clicks. The
 * class holds 35 constants, and every value is distinct. Because they are const, each value is
 * inlined into the code that reads it. Some values differ in wording or casing from the constant's
 * name, so go by the value.
 */
namespace GameLog
{
    public static class LogType
    {
        /// <summary>
        /// 收集玩家每次登录的时间， 游戏等级（当前关卡）， 游戏参与积分， 以及当前背包携带的Ticket数目。 当这个等级提高的时候， 玩家也可以多带一个Ticket参与游戏活动
        /// </summary>
        public const string LOG_LOGIN_RECORD = "LoginRecord";

        /// <summary>
        /// 收集玩家每次游戏关卡的表现, 包括完成时间, 服务概率, 现有金币, 三星得胜概率, 连击得分等等.  这个日志信息可以比较全面真实反映游戏的循环状况
        /// </summary>
        public const string LOG_LEVEL_INFO = "LevelInfo";

        /// <summary>
        /// 收集玩家通过金币和钻石购买游戏道具的信息
        /// </summary>
        public const string LOG_BUY_ITEM = "BuyItem";

        /// <summary>
        /// 收集玩家在游戏中使用购买的道具的情况
        /// </summary>
        public const string LOG_USE_ITEM = "UseItem";

        /// <summary>
        /// 收集玩家在游戏商店中购买游戏道具的信息
        /// </summary>
        public const string LOG_PURCHASE_RECORD = "PurchaseRecord";

        /// <summary>
        /// A separate event from LOG_PURCHASE_RECORD, with its own value, PurchaseDetail.
        /// </summary>
        public const string LOG_PURCHASE_DETAIL = "PurchaseDetail";

        /// <summary>
        /// 收集玩家在商店通过金币， 钻石以及Ticket 兑换食物， 道具的情况
        /// </summary>
        public const string LOG_SHOP = "ShopOperation";


        /// <summary>
        /// The values for ads, tutorial steps and UI clicks (adInfo, userStep, uiClick) start in
        /// lowercase, unlike most others. The casing is part of the value.
        /// </summary>
        public const string LOG_AD_INFO = "adInfo";

        /// <summary>
        /// Tutorial step event. LOG_NEW_FTE further down keeps a separate value, userStepNew, so
        /// the two are distinct event types.
        /// </summary>
        public const string LOG_FTE = "userStep";

        public const string LOG_ENTER_LEVEL = "EnterLevel";

        public const string LOG_ENTER_TOURNAMENT = "EnterTournament";
        /// <summary>
        /// 收集玩家在赛事活动中获得奖励
        /// </summary>
        public const string LOG_TOURNAMENT_REWARD = "TournamentReward";

        public const string LOG_USER_ACTION = "UserAction";

        public const string LOG_UPGRADE = "Upgrade";

        public const string LOG_SUPERCOOKER = "SuperCooker";

        public const string LOG_ITEM_CHANGE = "ItemChange";

        public const string LOG_ENERGY_EXCHANGE = "EnergyExchange";

        public const string LOG_ENERGY_PURCHASE = "EnergyPurchase";

        public const string LOG_ENERGY_RECOVERY = "EnergyRecovery";

        public const string LOG_TASK_OPERATION = "TaskOperation";

        public const string LOG_TASK_BONUS = "TaskBonus";

        /// <summary>
        /// The value is NewDailyBonus, which does not follow the constant's name.
        /// </summary>
        public const string LOG_DAILY_BONUS = "NewDailyBonus";

        public const string LOG_LEVEL_UP = "LevelUp";

        public const string LOG_MAP_PURCHASE = "MapPurchase";

        public const string LOG_SHARE = "Share";

        public const string LOG_LIKEUS = "LikeUs";

        public const string LOG_UI_CLICK = "uiClick";

        public const string LOG_ERROR = "ErrorInfo";

        /// <summary>
        /// The avatar events keep the Avata spelling in both their names and their values.
        /// </summary>
        public const string LOG_AVATA_BUY = "AvataBuy";

        public const string LOG_AVATA_SELECT = "AvataSelect";

        public const string LOG_AVATA_WEAR = "AvataWear";

        public const string LOG_LOGIN_STAT = "LoginStat";
        /// <summary>
        /// Generic event whose value is just Event.
        /// </summary>
        public const string LOG_EVENT = "Event";

        public const string LOG_NEW_FTE = "userStepNew";
        public const string LOG_APP_START_PARAM = "AppStartParam";
    }
}
