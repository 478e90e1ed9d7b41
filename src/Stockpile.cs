using System.Collections.Generic;

using Eco.Gameplay.Civics.Objects;
using Eco.Gameplay.Components;
using Eco.Gameplay.Components.Auth;
using Eco.Gameplay.DynamicValues;
using Eco.Gameplay.Items;
using Eco.Gameplay.Objects;
using Eco.Gameplay.Property;
using Eco.Gameplay.Skills;
using Eco.Gameplay.Systems.TextLinks;
using Eco.Shared.Localization;
using Eco.Shared.Math;
using Eco.Shared.Serialization;
using Eco.Gameplay.Players;
using Eco.World;

namespace Eco.Mods.TechTree
{
    [Serialized]
    [RequireComponent(typeof(AttachmentComponent))] // Required to pick the item up when deconstructing
    [RequireComponent(typeof(PropertyAuthComponent))] // Optional to add protection along with PublicStorageComponent
    [RequireComponent(typeof(MinimapComponent))] // Optional to show the object on the minimap
    [RequireComponent(typeof(LinkComponent))] // Optional to show the objects allowances to be used in things like Trebuchet
    [RequireComponent(typeof(PublicStorageComponent))] // Optional to add an item storage inventory. Change this out with CraftingComponent to make it a workbench etc.
    public class JDStockpileObject : WorldObject
    {
        public override string FriendlyName => "Stockpile";

        static JDStockpileObject()
        {
            // Occupancy is how big the object is in the world, this means the physical build space as well as the spaces that allow for attachments like hitching posts.
            var occupancyList = new List<BlockOccupancy>();

            // Offsets run x 0..3 and z -1..-4, so the footprint sits wholly on the negative-z side
            // of the origin block. Example: 4 x 4 cells per layer, for 16 blocks.
            occupancyList.Add(new BlockOccupancy(new Vector3i(0, 0, -1), typeof(BuildingWorldObjectBlock)));
            occupancyList.Add(new BlockOccupancy(new Vector3i(0, 0, -2), typeof(BuildingWorldObjectBlock)));
            occupancyList.Add(new BlockOccupancy(new Vector3i(0, 0, -3), typeof(BuildingWorldObjectBlock)));
            occupancyList.Add(new BlockOccupancy(new Vector3i(0, 0, -4), typeof(BuildingWorldObjectBlock)));
            occupancyList.Add(new BlockOccupancy(new Vector3i(1, 0, -1), typeof(BuildingWorldObjectBlock)));
            occupancyList.Add(new BlockOccupancy(new Vector3i(1, 0, -2), typeof(BuildingWorldObjectBlock)));
            occupancyList.Add(new BlockOccupancy(new Vector3i(1, 0, -3), typeof(BuildingWorldObjectBlock)));
            occupancyList.Add(new BlockOccupancy(new Vector3i(1, 0, -4), typeof(BuildingWorldObjectBlock)));
            occupancyList.Add(new BlockOccupancy(new Vector3i(2, 0, -1), typeof(BuildingWorldObjectBlock)));
            occupancyList.Add(new BlockOccupancy(new Vector3i(2, 0, -2), typeof(BuildingWorldObjectBlock)));
            occupancyList.Add(new BlockOccupancy(new Vector3i(2, 0, -3), typeof(BuildingWorldObjectBlock)));
            occupancyList.Add(new BlockOccupancy(new Vector3i(2, 0, -4), typeof(BuildingWorldObjectBlock)));
            occupancyList.Add(new BlockOccupancy(new Vector3i(3, 0, -1), typeof(BuildingWorldObjectBlock)));
            occupancyList.Add(new BlockOccupancy(new Vector3i(3, 0, -2), typeof(BuildingWorldObjectBlock)));
            occupancyList.Add(new BlockOccupancy(new Vector3i(3, 0, -3), typeof(BuildingWorldObjectBlock)));
            occupancyList.Add(new BlockOccupancy(new Vector3i(3, 0, -4), typeof(BuildingWorldObjectBlock)));

            // Second layer at y = 1 repeats the same 16 cells, bringing the total to 32 blocks in
            // a 4 x 4 x 2 box. Removing a layer lets other blocks be built into that space.
            occupancyList.Add(new BlockOccupancy(new Vector3i(0, 1, -1), typeof(BuildingWorldObjectBlock)));
            occupancyList.Add(new BlockOccupancy(new Vector3i(0, 1, -2), typeof(BuildingWorldObjectBlock)));
            occupancyList.Add(new BlockOccupancy(new Vector3i(0, 1, -3), typeof(BuildingWorldObjectBlock)));
            occupancyList.Add(new BlockOccupancy(new Vector3i(0, 1, -4), typeof(BuildingWorldObjectBlock)));
            occupancyList.Add(new BlockOccupancy(new Vector3i(1, 1, -1), typeof(BuildingWorldObjectBlock)));
            occupancyList.Add(new BlockOccupancy(new Vector3i(1, 1, -2), typeof(BuildingWorldObjectBlock)));
            occupancyList.Add(new BlockOccupancy(new Vector3i(1, 1, -3), typeof(BuildingWorldObjectBlock)));
            occupancyList.Add(new BlockOccupancy(new Vector3i(1, 1, -4), typeof(BuildingWorldObjectBlock)));
            occupancyList.Add(new BlockOccupancy(new Vector3i(2, 1, -1), typeof(BuildingWorldObjectBlock)));
            occupancyList.Add(new BlockOccupancy(new Vector3i(2, 1, -2), typeof(BuildingWorldObjectBlock)));
            occupancyList.Add(new BlockOccupancy(new Vector3i(2, 1, -3), typeof(BuildingWorldObjectBlock)));
            occupancyList.Add(new BlockOccupancy(new Vector3i(2, 1, -4), typeof(BuildingWorldObjectBlock)));
            occupancyList.Add(new BlockOccupancy(new Vector3i(3, 1, -1), typeof(BuildingWorldObjectBlock)));
            occupancyList.Add(new BlockOccupancy(new Vector3i(3, 1, -2), typeof(BuildingWorldObjectBlock)));
            occupancyList.Add(new BlockOccupancy(new Vector3i(3, 1, -3), typeof(BuildingWorldObjectBlock)));
            occupancyList.Add(new BlockOccupancy(new Vector3i(3, 1, -4), typeof(BuildingWorldObjectBlock)));

            // Registers the 32 offsets above once per type, so every placed stockpile shares this
            // footprint; editing the list changes all of them, including ones already placed.
            AddOccupancy<JDStockpileObject>(occupancyList);
        }

        /// <summary>
        /// Runs on every server start as well as on placement, so anything added here must give the
        /// same result when it runs again on an object that is already set up.
        /// </summary>
        protected override void Initialize() // Called once the world object is placed or the server is started.
        {
            // The "Storage" string picks the minimap category the pile is listed under.
            GetComponent<MinimapComponent>().Initialize("Storage");
            // Inherited mode takes access rights from the claim the object stands on rather than
            // from the object itself.
            GetComponent<PropertyAuthComponent>().Initialize(AuthModeType.Inherited); // Only members of the claim that this structure has authority to will be able to access.

            var storageComponent = GetComponent<PublicStorageComponent>();
            // Sets the slot count; each of the 30 slots holds one stack under the carried
            // restriction below.
            storageComponent.Initialize(30);
            // Limits the 30 slots to carried items, so only goods a player carries by hand can be
            // stored here; removing this line lets any item in.
            storageComponent.Storage.AddInvRestriction(new CarriedRestriction());
        }

        public override void Destroy() // Called when the world object is removed, typically when the item is picked up via deconstructing or similar.
        {
            // Calls the base so the engine's normal removal steps still run.
            base.Destroy();
        }
    }

    [Serialized]
    public class JDStockpileItem : WorldObjectItem<JDStockpileObject>
    {
        public override string FriendlyName => "Stockpile";
        public override string Description => "Stockpile";
    }

    // Defines a recipe to be used in a workbench or above. Make the recipe your own however you like. Create multiple to have different stuff craftable in different crafting stations
    [RequiresSkill(typeof(WoodworkingSkill), 1)]
    public class JDStockpileRecipe : Recipe
    {
        public JDStockpileRecipe()
        {
            this.Products = new CraftingElement[] 
            {
                new CraftingElement<JDStockpileItem>(1),
            };

            this.Ingredients = new CraftingElement[] 
            {
                new CraftingElement<LogItem>(typeof(WoodworkingEfficiencySkill), 20, WoodworkingEfficiencySkill.MultiplicativeStrategy),
            };

            // Base craft time is 10 minutes; the woodworking speed skill scales it through its
            // multiplicative strategy.
            SkillModifiedValue value = new SkillModifiedValue(10, WoodworkingSpeedSkill.MultiplicativeStrategy, typeof(WoodworkingSpeedSkill), Localizer.DoStr("craft time"));
            // Both registrations use the same value object, so the shown benefit and the real
            // craft time stay in step.
            SkillModifiedValueManager.AddBenefitForObject(typeof(JDStockpileRecipe), Item.Get<JDStockpileItem>().UILink(), value);
            SkillModifiedValueManager.AddSkillBenefit(Item.Get<JDStockpileItem>().UILink(), value);
            this.CraftMinutes = value;

            // Runs after Products, Ingredients and CraftMinutes are set, so the recipe is
            // registered with its final values.
            this.Initialize("Stockpile", typeof(JDStockpileRecipe));

            // Only the workbench gets this recipe; add more AddRecipe calls to offer it at other
            // stations.
            CraftingComponent.AddRecipe(typeof(WorkbenchObject), this);
        }
    }
}
