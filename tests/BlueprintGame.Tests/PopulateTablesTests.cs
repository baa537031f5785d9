using System.Linq;
using BlueprintGame.Data;
using BlueprintGame.ResLib.Constants;
using Xunit;

namespace BlueprintGame.Tests
{
    public class PopulateTablesTests
    {
        [Fact]
        public void GetAllItems_GivesTheItemsPricedFromItemCosts()
        {
            var items = new PopulateTables().GetAllItems().ToArray();

            Assert.Equal(28, items.Length);
            Assert.All(items, x => Assert.Equal(GameConstants.ItemCosts[x.Level].Buy, x.Buy));
        }
    }
}
