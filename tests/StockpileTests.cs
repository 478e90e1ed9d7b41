/*
 * Checks the stockpile mod with xUnit: the recipe's listing, amounts and skill links, the placed
 * object's footprint and components, what its storage accepts, and removal on Destroy. The stubs
 * keep static registries (recipes, cached items, WorldObject.All) that live across tests. For that
 * reason the tests look for their own object with Contains, or work on a freshly placed stockpile,
 * instead of counting shared lists.
 */
using System.Reflection;

using Eco.Gameplay.Components;
using Eco.Gameplay.Components.Auth;
using Eco.Gameplay.DynamicValues;
using Eco.Gameplay.Items;
using Eco.Gameplay.Objects;
using Eco.Gameplay.Skills;
using Eco.Mods.TechTree;
using Eco.World;
using Xunit;

namespace Tests
{
    public class StockpileTests
    {
        [Fact]
        public void RecipeIsListedAtTheWorkbenchWithItsSkillScaledAmounts()
        {
            var recipe = new JDStockpileRecipe();

            Assert.Contains(recipe, CraftingComponent.RecipesOf(typeof(WorkbenchObject)));
            var product = Assert.Single(recipe.Products);
            // A product quantity of 1 at level 5 means the product count does not shrink with
            // skill.
            Assert.True(product.Item is JDStockpileItem && product.Quantity.GetValue(5) == 1);
            var logs = Assert.Single(recipe.Ingredients);
            // GetValue(0) can equal 20 exactly because the first factor in the Woodworking tables
            // is 1; the later factors are below 1, so level 5 must give less.
            Assert.True(logs.Item is LogItem && logs.Quantity.Skill == typeof(WoodworkingEfficiencySkill) && logs.Quantity.GetValue(0) == 20 && logs.Quantity.GetValue(5) < 20);
            Assert.True(recipe.CraftMinutes.Skill == typeof(WoodworkingSpeedSkill) && recipe.CraftMinutes.GetValue(0) == 10 && recipe.CraftMinutes.GetValue(5) < 10);
            var required = typeof(JDStockpileRecipe).GetCustomAttribute<RequiresSkillAttribute>();
            Assert.True(required.Skill == typeof(WoodworkingSkill) && required.Level == 1);
            // The same SkillModifiedValue instance must be registered both as the recipe's object
            // benefit and as the skill benefit under that benefit's link; Assert.Same compares
            // references, not values.
            var benefit = SkillModifiedValueManager.ObjectBenefits[typeof(JDStockpileRecipe)];
            Assert.Same(recipe.CraftMinutes, benefit.Value);
            Assert.Same(recipe.CraftMinutes, SkillModifiedValueManager.SkillBenefits[benefit.Link]);
        }

        [Fact]
        public void PlacedStockpileHasItsFootprintMinimapAccessAndSlots()
        {
            var stockpile = Item.Get<JDStockpileItem>().Place();

            // 32 different cells inside the 4 x 2 x 4 box fill it.
            Assert.Equal(32, stockpile.Occupancy.Select(cell => cell.Offset).Distinct().Count());
            // Every cell must also use BuildingWorldObjectBlock; z runs negative, from -4 to -1.
            Assert.All(stockpile.Occupancy, cell => Assert.True(cell.Offset is { X: >= 0 and <= 3, Y: >= 0 and <= 1, Z: >= -4 and <= -1 } && cell.BlockType == typeof(BuildingWorldObjectBlock)));
            Assert.Equal("Storage", stockpile.GetComponent<MinimapComponent>().Category);
            Assert.Equal(AuthModeType.Inherited, stockpile.GetComponent<PropertyAuthComponent>().Mode);
            Assert.Equal(30, stockpile.GetComponent<PublicStorageComponent>().Storage.Slots);
        }

        [Fact]
        public void StorageTakesCarriedGoodsUntilItsSlotsAreUsed()
        {
            var storage = Item.Get<JDStockpileItem>().Place().GetComponent<PublicStorageComponent>().Storage;

            // The stockpile item is not carried, so it is refused before any slot is used, which
            // leaves all 30 slots for the Logs.
            Assert.False(storage.TryAddStack(Item.Get<JDStockpileItem>(), 1));
            // Each of the 30 Log stacks takes one slot, and the 31st fails because the stack count
            // has reached Slots.
            Assert.All(Enumerable.Range(0, 30), _ => Assert.True(storage.TryAddStack(Item.Get<LogItem>(), 10)));
            Assert.False(storage.TryAddStack(Item.Get<LogItem>(), 10));
        }

        [Fact]
        public void DestroyRemovesThePlacedStockpile()
        {
            var stockpile = Item.Get<JDStockpileItem>().Place();
            Assert.Contains(stockpile, WorldObject.All);

            // Destroy removes the object from the static WorldObject.All.
            stockpile.Destroy();

            Assert.DoesNotContain(stockpile, WorldObject.All);
        }
    }
}
