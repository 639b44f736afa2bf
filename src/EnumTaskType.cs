/// <summary>
/// Task kinds numbered one to twenty-five, so no member is zero and a default value matches none of
/// them. The explicit numbers keep each value fixed even if members are reordered.
/// </summary>
public enum EnumTaskType
{
    unlockLevel = 1,
    completeLevel = 2,
    level3star = 3,
    earnCoins = 4,
    serviceCustomer = 5,
    serviceDish = 6,
    serviceVIPCustomer = 7,
    customerHappy = 8,
    keepOnline = 9,
    completeLvIn12Hour = 10,
    earnTip = 11,
    upgradeContent = 12,        //升级任意的配方
    upgradeFood = 13,
    upgradeItem = 14,
    usePropsA = 15,
    usePropsB = 16,
    usePropsC = 17,
    usePropsD = 18,
    useAddCustomer = 19,
    useAddLevelTime = 20,
    friendHelpCoins = 21, 
    useFriendHelp = 22,
    presentEnergy = 23,
    invalidFriends = 24,
    watchAd = 25,//看广告
}
