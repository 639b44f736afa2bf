/// <summary>
/// Buff queries: energy cost, end time per int buff type, updates.
/// </summary>
public interface IPlayerBuff
{
	int GetEnergyCost();

	int GetBuffEndTime(int buffType);

	bool UpdateUnique(StorageBuff data);

	void Test();
}
