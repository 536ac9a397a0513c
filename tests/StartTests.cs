/*
 * Checks that Game.Boot finishes Main's setup and fills the item, NPC, buff, quest and location
 * catalogues from the dialogue database. A second test boots under a comma-decimal locale and
 * checks that a fractional database constant still reads correctly.
 */
using System;
using System.Globalization;
using System.Linq;
using Xunit;

public class StartTests
{
    [Fact]
    public void MainInitBuildsTheCataloguesFromTheDialogueDatabase()
    {
        Game.Boot();

        Assert.True(Main.IsFinishSetup);
        ItemPod items = Main.ItemManager.ItemPod;
        Assert.Equal(3, items.SeedBeanDict[40].HarvestDay);
        Assert.Equal(15, Main.NpcManager.NpcPod.NpcBeanDict["neng"].FriendPoint);
        // Both key sets are sorted, so the check needs exactly one buff per BuffType whatever
        // order the dictionary holds them in.
        Assert.Equal(Enum.GetValues<BuffType>().OrderBy(t => t), Main.BuffManager.BuffBeanDict.Keys.OrderBy(t => t));
        Assert.All(Main.BuffManager.BuffBeanDict.Values, buff => Assert.NotNull(buff.SpecialKeyItemBean));
        Assert.Equal("hair_default", items.PlayerEquipped.Hair.Name);
        Assert.Equal("body_default", items.PlayerEquipped.Body.Name);
        Assert.Equal(QuestType.Daily, Main.QuestManager.QuestPod.QuestBeanDict["quest_daily_bread"].QuestType);
        Assert.Contains("photo_1", Main.LocationManager.LocationPod.PhotoDict.Keys);
        Assert.Contains("column_1", Main.LocationManager.LocationPod.GlyphDict.Keys);
    }

    [Fact]
    public void MainInitReadsTheDatabaseConstantsOnADeviceWithACommaDecimalSeparator()
    {
        // On a device whose locale writes decimals with a comma.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        Game.Boot();
        // The constant comes out as 1.5 even though the current culture uses a comma as its
        // decimal separator.
        Assert.Equal(1.5f, Main.LuaConstantVariableManager.PlayGameSkipTime);
    }
}
