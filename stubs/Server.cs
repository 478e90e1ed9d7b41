// Stand-in for the game server that loads this mod: a plain replacement, not the server itself.
// It holds only the types and members that the mod and its example call.
namespace Eco.Shared.Serialization
{
    public class SerializedAttribute : Attribute
    {
    }
}

namespace Eco.Shared.Math
{
    public record struct Vector3i(int X, int Y, int Z);
}

namespace Eco.Shared.Localization
{
    public static class Localizer
    {
        // The stand-in has one language, so a string is its own localization.
        public static string DoStr(string text) => text;
    }
}

namespace Eco.World
{
    public class BuildingWorldObjectBlock
    {
    }
}

namespace Eco.Gameplay.Civics.Objects
{
}

namespace Eco.Gameplay.Property
{
}

namespace Eco.Gameplay.Players
{
}

namespace Eco.Gameplay.Objects
{
    using Eco.Shared.Math;

    public record BlockOccupancy(Vector3i Offset, Type BlockType);

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponentAttribute(Type componentType) : Attribute
    {
        public Type ComponentType => componentType;
    }

    public abstract class WorldObject
    {
        static readonly Dictionary<Type, List<BlockOccupancy>> occupancies = new();
        readonly Dictionary<Type, object> components = new();

        public static readonly List<WorldObject> All = new();
        public virtual string FriendlyName => GetType().Name;
        public List<BlockOccupancy> Occupancy => occupancies[GetType()];

        protected static void AddOccupancy<T>(List<BlockOccupancy> occupancy) where T : WorldObject => occupancies[typeof(T)] = occupancy;

        // Placing: one component for each [RequireComponent] on the class, then Initialize.
        internal static T Place<T>() where T : WorldObject, new()
        {
            var worldObject = new T();
            foreach (RequireComponentAttribute required in typeof(T).GetCustomAttributes(typeof(RequireComponentAttribute), true))
            {
                worldObject.components[required.ComponentType] = Activator.CreateInstance(required.ComponentType);
            }
            worldObject.Initialize();
            All.Add(worldObject);
            return worldObject;
        }

        public T GetComponent<T>() => components.TryGetValue(typeof(T), out var component) ? (T)component : default;

        protected virtual void Initialize()
        {
        }

        public virtual void Destroy() => All.Remove(this);
    }
}

namespace Eco.Gameplay.Components
{
    using Eco.Gameplay.Items;

    public class AttachmentComponent
    {
    }

    public class LinkComponent
    {
    }

    public class MinimapComponent
    {
        public string Category { get; private set; }
        public void Initialize(string category) => Category = category;
    }

    public class PublicStorageComponent
    {
        public Inventory Storage { get; private set; }
        public void Initialize(int slots) => Storage = new Inventory(slots);
    }

    public class CraftingComponent
    {
        static readonly List<(Type Table, Recipe Recipe)> recipes = new();

        public static void AddRecipe(Type table, Recipe recipe) => recipes.Add((table, recipe));
        public static List<Recipe> RecipesOf(Type table) => recipes.Where(entry => entry.Table == table).Select(entry => entry.Recipe).ToList();
    }
}

namespace Eco.Gameplay.Components.Auth
{
    public enum AuthModeType
    {
        Inherited,
    }

    public class PropertyAuthComponent
    {
        public AuthModeType Mode { get; private set; }
        public void Initialize(AuthModeType mode) => Mode = mode;
    }
}

namespace Eco.Gameplay.Items
{
    using Eco.Gameplay.DynamicValues;
    using Eco.Gameplay.Objects;

    public abstract class Item
    {
        static readonly Dictionary<Type, Item> items = new();

        public static T Get<T>() where T : Item, new() => (T)(items.TryGetValue(typeof(T), out var item) ? item : items[typeof(T)] = new T());

        public virtual string FriendlyName => GetType().Name;
        public virtual string Description => FriendlyName;
        // Goods a player carries by hand, such as logs.
        public virtual bool IsCarried => false;
    }

    public class WorldObjectItem<T> : Item where T : WorldObject, new()
    {
        public T Place() => WorldObject.Place<T>();
    }

    public abstract class CraftingElement(Item item, SkillModifiedValue quantity)
    {
        public Item Item => item;
        public SkillModifiedValue Quantity => quantity;
    }

    public class CraftingElement<T>(Type skill, float quantity, MultiplicativeStrategy strategy) : CraftingElement(Item.Get<T>(), new SkillModifiedValue(quantity, strategy, skill, "quantity")) where T : Item, new()
    {
        public CraftingElement(int quantity) : this(null, quantity, null)
        {
        }
    }

    public class Recipe
    {
        public string Name { get; private set; }
        public CraftingElement[] Products { get; set; }
        public CraftingElement[] Ingredients { get; set; }
        public SkillModifiedValue CraftMinutes { get; set; }

        public void Initialize(string name, Type recipeType) => Name = name;
    }

    public class CarriedRestriction
    {
        public bool Allows(Item item) => item.IsCarried;
    }

    // Storage of n slots, one stack to a slot.
    public class Inventory(int slots)
    {
        readonly List<CarriedRestriction> restrictions = new();
        readonly List<(Item Item, int Quantity)> stacks = new();

        public int Slots => slots;
        public IReadOnlyList<(Item Item, int Quantity)> Stacks => stacks;

        public void AddInvRestriction(CarriedRestriction restriction) => restrictions.Add(restriction);

        public bool TryAddStack(Item item, int quantity)
        {
            if (stacks.Count >= Slots || !restrictions.All(restriction => restriction.Allows(item)))
            {
                return false;
            }
            stacks.Add((item, quantity));
            return true;
        }
    }
}

namespace Eco.Gameplay.Skills
{
    public class RequiresSkillAttribute(Type skill, int level) : Attribute
    {
        public Type Skill => skill;
        public int Level => level;
    }
}

namespace Eco.Gameplay.DynamicValues
{
    // A skill's factor by level; levels past the table keep its last factor.
    public class MultiplicativeStrategy(params float[] factors)
    {
        public float Factor(int level) => factors[Math.Min(level, factors.Length - 1)];
    }

    public class SkillModifiedValue(float value, MultiplicativeStrategy strategy, Type skill, string text)
    {
        public Type Skill => skill;
        public string Text => text;

        // Without a strategy the value is fixed.
        public float GetValue(int level) => strategy == null ? value : value * strategy.Factor(level);
    }

    public static class SkillModifiedValueManager
    {
        public static readonly Dictionary<Type, (string Link, SkillModifiedValue Value)> ObjectBenefits = new();
        public static readonly Dictionary<string, SkillModifiedValue> SkillBenefits = new();

        public static void AddBenefitForObject(Type type, string link, SkillModifiedValue value) => ObjectBenefits[type] = (link, value);
        public static void AddSkillBenefit(string link, SkillModifiedValue value) => SkillBenefits[link] = value;
    }
}

namespace Eco.Gameplay.Systems.TextLinks
{
    using Eco.Gameplay.Items;

    public static class TextLinkExtensions
    {
        public static string UILink(this Item item) => $"[{item.FriendlyName}]";
    }
}

namespace Eco.Mods.TechTree
{
    using Eco.Gameplay.DynamicValues;
    using Eco.Gameplay.Items;
    using Eco.Gameplay.Objects;

    public class LogItem : Item
    {
        public override string FriendlyName => "Log";
        public override bool IsCarried => true;
    }

    public class WorkbenchObject : WorldObject
    {
    }

    public class WoodworkingSkill
    {
    }

    public class WoodworkingEfficiencySkill
    {
        public static readonly MultiplicativeStrategy MultiplicativeStrategy = new MultiplicativeStrategy(1f, 0.9f, 0.8f, 0.7f, 0.6f, 0.5f);
    }

    public class WoodworkingSpeedSkill
    {
        public static readonly MultiplicativeStrategy MultiplicativeStrategy = new MultiplicativeStrategy(1f, 0.9f, 0.8f, 0.7f, 0.6f, 0.5f);
    }
}
