/*
 * Registers the quest system with the Zenject container: the catalog asset, the factory and
 * manager, scene components taken from the hierarchy, the observers that react to quest events,
 * and the quest list UI. Most bindings are NonLazy, so those objects are created when the
 * container is built rather than on first request.
 */
using Game.Meta.Quests.Content.FireToCupola;
using Game.Meta.Quests.UI;
using UnityEngine;
using Zenject;

namespace Game.Meta.Quests.Core
{
    public class QuestInstaller : MonoInstaller
    {
        [SerializeField] private QuestCatalog _questCatalog;

        public override void InstallBindings()
        {
            Container.Bind<QuestCatalog>().FromInstance(_questCatalog).AsSingle().NonLazy();
            Container.Bind<QuestFactory>().AsCached().NonLazy();
            Container.BindInterfacesAndSelfTo<QuestManager>().AsCached().NonLazy();
            // FromComponentInHierarchy takes an existing scene component instead of creating one,
            // so the scene must contain a QuestModule.
            Container.BindInterfacesAndSelfTo<QuestModule>().FromComponentInHierarchy().AsCached().NonLazy();
            Container.BindInterfacesAndSelfTo<QuestCompassController>().AsCached().NonLazy();
            
            // The plural form binds every CompletingChainQuestController found in the hierarchy,
            // not just the first one.
            Container.BindInterfacesAndSelfTo<CompletingChainQuestController>().FromComponentsInHierarchy().AsCached().NonLazy();
            Container.BindInterfacesAndSelfTo<ChainCompletingObserver>().AsCached().NonLazy();
            Container.BindInterfacesAndSelfTo<QuestAudioObserver>().FromComponentInHierarchy().AsCached().NonLazy();
            
            Container.BindInterfacesAndSelfTo<CannonQuestCupolaController>().FromComponentInHierarchy().AsCached().NonLazy();
            Container.BindInterfacesAndSelfTo<HoleTriggerSensor>().FromComponentInHierarchy().AsCached().NonLazy();

            Container.Bind<QuestListView>().FromComponentInHierarchy().AsCached();
            // BindInterfacesTo exposes these observers only through their interfaces, so they
            // cannot be injected by their concrete type. Without NonLazy, they are built only when
            // something resolves those interfaces.
            Container.BindInterfacesTo<QuestViewObserver>().AsCached();
            Container.BindInterfacesTo<QuestViewStartObserver>().AsCached();
        }
    }
}
