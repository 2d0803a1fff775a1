/*
 * Binds the inventory model, its views and presenter, the quest item service and the inventory
 * input handler.
 */
using Game.Meta.Inventory;
using Game.Meta.Quests;
using Zenject;

namespace Game.Core.Installers
{
    public class InventoryInstaller : MonoInstaller
    {
        public override void InstallBindings()
        {
            // A plain class constructed by Zenject and shared, so every injection, such as
            // PlayerModule's, gets the same inventory.
            Container
                .Bind<Meta.Inventory.Inventory>()
                .AsCached()
                .NonLazy();
            
            // Every InventoryView in the hierarchy, inactive ones included.
            Container
                .Bind<InventoryView>()
                .FromComponentsInHierarchy(includeInactive: true)
                .AsCached()
                .NonLazy();
            
            // Constructed by Zenject when the container is built.
            Container
                .BindInterfacesAndSelfTo<InventoryPresenter>()
                .AsCached()
                .NonLazy();

            Container
                .BindInterfacesAndSelfTo<QuestInventoryItemService>()
                .FromComponentInHierarchy(includeInactive: true)
                .AsCached()
                .NonLazy();

            // Keys 1 to 4 and the wheel are read on the game's update.
            Container
                .BindInterfacesTo<InventoryInputHandler>()
                .AsCached();
        }
    }
}
