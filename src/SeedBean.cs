/// <summary>
/// Seed that is consumed on use. It also carries a harvest day and the reward item ID, both parsed
/// by ItemBeanFactory.
/// </summary>
public class SeedBean : ItemBean
{
    public SeedBean(int id, string name, PriceBean priceBean, string path, int harvestDay, int rewardID)
        : base(id, name, new ItemUseAndDestroy(), priceBean, path, ItemType.Seed)
    {
        HarvestDay = harvestDay;
        RewardID = rewardID;
    }

    public int HarvestDay { get; private set; }
    public int RewardID { get; private set; }

}
