/// <summary>
/// UI Click Log ID List
/// </summary>
public enum UIClick
{
    /// <summary>
    /// 点击打开GDPR弹窗，31000前的ID都属于业务代码
    /// </summary>
    UI_CLICK_GDPR_POP = 30100,
    /// <summary>
    /// 点击确定
    /// </summary>
    UI_CLICK_GDPR_ACCEPT,
    /// <summary>
    /// These four are set explicitly, so their place in the file does not affect their values.
    /// </summary>
    UI_CLICK_LOBBY_REWARD_VIDE = 38007,
    UI_CLICK_CLOSE_REWARD_VIDEO = 38004,
    UI_CLICK_POPUP_WATCHMORE = 38005,
    UI_CLICK_CLICKED_WATCHMORE = 38006,

    /// <summary>
    /// 点击打开评分弹窗
    /// </summary>
    UI_CLICK_RATE_OPEN = 30200,
    /// <summary>
    /// Implicit values continue from 30200: STAR4 is 30201, STAR5 30202, CLOSE 30203.
    /// </summary>
    UI_CLICK_RATE_STAR4,
    UI_CLICK_RATE_STAR5,
    UI_CLICK_RATE_CLOSE,
    /// <summary>
    /// 打开评分页面
    /// </summary>
    UI_CLICK_RATE_SETTING = 32304,

    UI_CLICK_CHOOSE_PROFILE = 38400,
    UI_CLICK_CMP_PROFILE = 38401,
    UI_CLICK_LIKE_OPEN = 38500,
    /// <summary>
    /// These follow 38500: LATER is 38501, LIKE 38502, NOTHANKS 38503.
    /// </summary>
    UI_CLICK_LIKE_LATER,
    UI_CLICK_LIKE_LIKE,
    UI_CLICK_LIKE_NOTHANKS,


    UI_CLICK_BUYMORE_WATCH_VIDEO = 39600,
    /// <summary>
    /// These follow 39600: USE_DIAMOND is 39601 and CLOSE is 39602.
    /// </summary>
    UI_CLICK_BUYMORE_USE_DIAMOND,
    UI_CLICK_BUYMORE_CLOSE,

    /// <summary>
    /// 点击打开设置界面
    /// </summary>
    UI_CLICK_SETTING_OPEN = 30300,
    /// <summary>
    /// Implicitly 30301, one after SETTING_OPEN.
    /// </summary>
    UI_CLICK_CHANGE_LANGUAGE,

    /// <summary>
    /// 打开能量商店
    /// </summary>
    UI_CLICK_ENERGY_STORE_OPEN = 32000,
    /// <summary>
    /// 打开能量弹窗
    /// </summary>
    UI_CLICK_ENERGY_STORE_POP,
    /// <summary>
    /// 打开道具商店
    /// </summary>
    UI_CLICK_STORE_POP = 32100,
    /// <summary>
    /// 打开道具商店购买界面
    /// </summary>
    UI_CLICK_STORE_OPEN,
    /// <summary>
    /// 打开道具商店充值界面
    /// </summary>
    UI_CLICK_STORE_OPEN_PLUS,

    /// <summary>
    /// These continue after STORE_OPEN_PLUS (32102): AD_POP is 32103 and AD_SHOW 32104. A member
    /// added above them shifts both.
    /// </summary>
    UI_CLICK_STORE_AD_POP,
    UI_CLICK_STORE_AD_SHOW,

    /// <summary>
    /// 打开外卖系统
    /// </summary>
    UI_CLICK_DELIVERY_OPEN = 32200,

    /// <summary>
    /// 打开岛屿选择界面 
    /// </summary>
    UI_CLICK_ISLAND_SELECT_ENTRY_BUTTON = 33000,
    /// <summary>
    /// 关闭岛屿选择界面
    /// </summary>
    UI_CLICK_ISLAND_SELECT_CLOSE,
    /// <summary>
    /// 切换岛屿
    /// </summary>
    UI_CLICK_ISLAND_SELECT_CHANGE_ISLAND,

    /// <summary>
    /// 打开去广告界面
    /// </summary>
    UI_CLICK_REMOVE_ADS_OPEN = 34000,
    /// <summary>
    /// 选择第一个去广告界面
    /// </summary>
    UI_CLICK_REMOVE_ADS_SELECT_FIRST,
    /// <summary>
    /// 选择第二个去广告界面
    /// </summary>
    UI_CLICK_REMOVE_ADS_SELECT_SECOND,
    /// <summary>
    /// 查看更多
    /// </summary>
    UI_CLICK_REMOVE_ADS_CLICK_MORE,
    /// <summary>
    /// 关闭
    /// </summary>
    UI_CLICK_REMOVE_ADS_CLOSE,
    /// <summary>
    /// 购买第一个礼包
    /// </summary>
    UI_CLICK_REMOVE_ADS_BUY_FIRST,
    /// <summary>
    /// 购买第二个礼包
    /// </summary>
    UI_CLICK_REMOVE_ADS_BUY_SECOND,

    /// <summary>
    /// 点击分享设置
    /// </summary>
    UI_CLICK_SHARE_CLICK_SETTING = 35000,

    /// <summary>
    /// 打开选择分享类型
    /// </summary>
    UI_CLICK_SHARE_SETTING_BEGIN,

    /// <summary>
    /// 关闭选择分享类型
    /// </summary>
    UI_CLICK_SHARE_SETTING_OVER,

    /// <summary>
    /// 点击打开分享
    /// </summary>
    UI_CLICK_SHARE_RESTAURANT_BEGIN,

    /// <summary>
    /// 关闭分享界面
    /// </summary>
    UI_CLICK_SHARE_RESTAURANT_OVER,

    /// <summary>
    /// 点击打开分享调查问卷
    /// </summary>
    UI_CLICK_SHARE_SURVEY_BEGIN,

    /// <summary>
    /// 关闭分享调查问卷
    /// </summary>
    UI_CLICK_SHARE_SURVEY_OVER,

    /// <summary>
    /// 点击厨神挑战
    /// </summary>
    UI_CLICK_SHARE_CHALLENGE_BEGIN,

    /// <summary>
    /// 关闭厨神挑战
    /// </summary>
    UI_CLICK_SHARE_CHALLENGE_OVER,

    /// <summary>
    /// 服装入口
    /// </summary>
    UI_CLICK_AVATAR_ENTRANCE = 36000,
    /// <summary>
    /// 服装tab头饰
    /// </summary>
    UI_CLICK_AVATAR_TAB_ADORN,
    /// <summary>
    /// 服装Tab衣服
    /// </summary>
    UI_CLICK_AVATAR_TAB_CLOTHES,
    /// <summary>
    /// 试穿
    /// </summary>
    UI_CLICK_AVATAR_TRY_WEAR,
    /// <summary>
    /// 试买
    /// </summary>
    UI_CLICK_AVATAR_TRY_BUY,
    /// <summary>
    /// 选择服装购买
    /// </summary>
    UI_CLICK_AVATAR_BUY_SELECT,
    /// <summary>
    /// 购买
    /// </summary>
    UI_CLICK_AVATAR_BUY,
    /// <summary>
    /// 打开邻居界面
    /// </summary>
    UI_CLICK_AVATAR_NEIGHBOR,
    /// <summary>
    /// 邻居-like
    /// </summary>
    UI_CLICK_AVATAR_NEIGHBOR_LIKE,
    /// <summary>
    /// 邻居-dislike
    /// </summary>
    UI_CLICK_AVATAR_NEIGHBOR_DISLIKE,
    /// <summary>
    /// Implicitly 36010. The chain runs on to UI_CLICK_SHARE_AVATAR_OVER at 36013, below the
    /// explicit 36021 of TAB_HAIR.
    /// </summary>
    UI_CLICK_AVATAR_NEIGHBOR_CLOSE,

    /// <summary>
    /// 点击分享按钮
    /// </summary>
    UI_CLICK_AVATAR_SHARE,
    /// <summary>
    /// 打开分享面板
    /// </summary>
    UI_CLICK_SHARE_AVATAR_BEGIN,
    /// <summary>
    /// 关闭分享面板
    /// </summary>
    UI_CLICK_SHARE_AVATAR_OVER,
    /// <summary>
    /// 服装Tab发型
    /// </summary>
    UI_CLICK_AVATAR_TAB_HAIR = 36021,
    /// <summary>
    /// 点击修改名字
    /// </summary>
    UI_CLICK_CHANGENAME_SETTING_CLICK = 37000,

    /// <summary>
    /// This follows 37000, so CONFIRM is 37001 and CLOSE is 37002.
    /// </summary>
    UI_CLICK_CHANGENAME_CONFIRM,

    UI_CLICK_CHANGENAME_CLOSE,

    /// <summary>
    /// 点击news系统
    /// </summary>
    UI_CLICK_NEWS_CLICK_TAB = 38000,

    /// <summary>
    /// 点击查看更多->FB主页
    /// </summary>
    UI_CLICK_NEWS_CLICK_ITEM_LEARN_MORE,

    /// <summary>
    /// 点击领取news领取功能
    /// </summary>
    UI_CLICK_NEWS_CLICK_DETAIL_CLAIM,
    /// <summary>
    /// uri跳转GP
    /// </summary>
    UI_CLICK_NEWS_CLICK_DETAIL_GOTO_UPDATE_APP,

    /// <summary>
    /// referral界面切换标签
    /// </summary>
    UI_CLICK_REFERRAL_CLICK_TAB = 39000,

    /// <summary>
    /// 点击invite按钮
    /// </summary>
    UI_CLICK_REFERRAL_CLICK_INVITE_BTN,

    /// <summary>
    /// invite操作的结果：如果玩家分享了，则会产生invite_id
    /// </summary>
    UI_CLICK_REFERRAL_SHARE_INVITE_OVER,
}
