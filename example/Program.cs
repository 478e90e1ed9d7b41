using System.Reflection;

using Eco.Gameplay.Components;
using Eco.Gameplay.Components.Auth;
using Eco.Gameplay.Items;
using Eco.Gameplay.Objects;
using Eco.Gameplay.Skills;
using Eco.Mods.TechTree;

namespace Example
{
    // Plays the server's part: loads the recipe, places a Stockpile, stores goods and picks it up.
    public static class Program
    {
        public static void Main()
        {
            // The recipe is built only for what its constructor does; the tests expect a new
            // recipe to be listed by RecipesOf for the Workbench.
            new JDStockpileRecipe();
            foreach (var recipe in CraftingComponent.RecipesOf(typeof(WorkbenchObject)))
            {
                // The skill requirement is read from the recipe's class attribute, not from the
                // recipe object.
                var skill = recipe.GetType().GetCustomAttribute<RequiresSkillAttribute>();
                Console.WriteLine($"Workbench recipe {recipe.Name}, needs {skill.Skill.Name} {skill.Level}");
                foreach (var ingredient in recipe.Ingredients)
                {
                    // GetValue multiplies by the strategy's factor for the level, or returns the
                    // value as is when there is no strategy, so an element built from a bare int
                    // prints the same number at both levels.
                    Console.WriteLine($"  ingredient {ingredient.Item.FriendlyName}: {ingredient.Quantity.GetValue(0)} at level 0, {ingredient.Quantity.GetValue(5)} at level 5");
                }
                Console.WriteLine($"  {recipe.CraftMinutes.Text}: {recipe.CraftMinutes.GetValue(0)} minutes at level 0, {recipe.CraftMinutes.GetValue(5)} at level 5");
                Console.WriteLine($"  product: {string.Join(", ", recipe.Products.Select(product => $"{product.Quantity.GetValue(0)} {product.Item.FriendlyName}"))}");
            }

            // Place creates one component for each [RequireComponent] on the object's class, runs
            // Initialize and adds the object to WorldObject.All.
            var stockpile = Item.Get<JDStockpileItem>().Place();
            var cells = stockpile.Occupancy.Select(cell => cell.Offset).ToList();
            // The tests expect 32 cells spanning x 0..3, y 0..1 and z -4..-1.
            Console.WriteLine($"Placed {stockpile.FriendlyName}: {cells.Count} blocks, x {cells.Min(o => o.X)}..{cells.Max(o => o.X)}, y {cells.Min(o => o.Y)}..{cells.Max(o => o.Y)}, z {cells.Min(o => o.Z)}..{cells.Max(o => o.Z)}");
            var storage = stockpile.GetComponent<PublicStorageComponent>().Storage;
            // GetComponent gives null for a component type that was never attached, so each lookup
            // here relies on that component being required by the stockpile.
            Console.WriteLine($"  minimap: {stockpile.GetComponent<MinimapComponent>().Category}, access: {stockpile.GetComponent<PropertyAuthComponent>().Mode}, slots: {storage.Slots}");

            // Item.Get caches one instance per type, so both Logs are the same object, yet each
            // call adds its own stack and takes its own slot. Log is carried, so a
            // CarriedRestriction passes it; the tests expect the stockpile item to be refused.
            foreach (var item in new Item[] { Item.Get<LogItem>(), Item.Get<LogItem>(), Item.Get<JDStockpileItem>() })
            {
                Console.WriteLine($"Store {item.FriendlyName}: {(storage.TryAddStack(item, 10) ? "taken" : "refused")}");
            }
            // The loop starts from the slots already used, so it adds exactly the free ones: with
            // 30 slots and 2 Log stacks stored, it adds 28.
            for (var used = storage.Stacks.Count; used < storage.Slots; used++)
            {
                storage.TryAddStack(Item.Get<LogItem>(), 10);
            }
            // Once the stack count reaches Slots, TryAddStack returns false, so the 31st stack is
            // refused.
            Console.WriteLine($"Filled {storage.Stacks.Count} of {storage.Slots} slots; one Log more: {(storage.TryAddStack(Item.Get<LogItem>(), 10) ? "taken" : "refused")}");

            stockpile.Destroy();
            // Destroy only drops the object from WorldObject.All; the local variable still refers
            // to it, which is what lets Contains test it.
            Console.WriteLine($"Picked up: {(WorldObject.All.Contains(stockpile) ? "still in the world" : "removed from the world")}");
        }
    }
}
