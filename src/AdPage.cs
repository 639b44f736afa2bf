/// <summary>
/// Five ad-page values, numbered zero to four in the order they are declared.
/// </summary>
public enum AdPage
{
	PAGE_REWARD_AD_STATISTIC, 
	PAGE_REWARD_AD_SHOW, 
	PAGE_AD_SHOW, 
	PAGE_AD_STATISTIC, 
	PAGE_REWARD_AD_SHOW_BEGIN, 
}
