/*
 * Binds the gameplay, dialog, quest, menu, HUD and world-place objects of the game scene. Scene
 * components come from the hierarchy, inactive objects included. The plural form binds every match
 * and the singular form only the first. A binding with no From clause makes Zenject construct a
 * new plain instance, shared within that binding. NonLazy resolves a binding when the container is
 * built. The others wait until something requests them, such as the listener list injected into
 * GameListenerInstaller.
 */
using cherrydev;
using Game.Gameplay.DialogSystem;
using Game.Gameplay.Hero;
using Game.Gameplay.Interaction;
using Game.Gameplay.Player;
using Game.Gameplay.ResourcesStorage;
using Game.Gameplay.WorldPlaces;
using Game.GameEngine;
using Game.Meta;
using Game.Meta.Quests;
using Game.UI;
using Game.UI.CompassBar;
using Modules.BaseUI;
using Zenject;

namespace Game.Core.Installers
{
    public class GameInstaller : MonoInstaller
    {
        public override void InstallBindings()
        {
            // Binds every PlayerService in the scene as itself and as IPlayerService;
            // TriggerObserver injects the concrete type.
            Container.
                BindInterfacesAndSelfTo<PlayerService>()
                .FromComponentsInHierarchy(includeInactive: true)
                .AsCached()
                .NonLazy();

            Container.
                BindInterfacesAndSelfTo<PlayerController>()
                .FromComponentsInHierarchy(includeInactive: true)
                .AsCached()
                .NonLazy();

            Container
                .Bind<ResourceStorage>()
                .FromComponentsInHierarchy(includeInactive: true)
                .AsCached()
                .NonLazy();

            // No From clause: Zenject constructs the observer itself and fills its constructor or
            // injected members.
            Container
                .BindInterfacesAndSelfTo<InteractionViewObserver>()
                .AsCached()
                .NonLazy();

            Container
                .Bind<InteractionView>()
                .FromComponentsInHierarchy(includeInactive: true)
                .AsCached()
                .NonLazy();

            Container
                .BindInterfacesAndSelfTo<ChainQuestStarter>()
                .FromComponentsInHierarchy(includeInactive: true)
                .AsCached()
                .NonLazy();

            // Taken from the first DialogBehaviour found; NPCDialogStarter and GameEndController
            // both receive this same instance.
            Container
                .Bind<DialogBehaviour>()
                .FromComponentInHierarchy(true)
                .AsCached();

            Container
                .BindInterfacesAndSelfTo<AnswerDialogQuest>()
                .FromComponentsInHierarchy(includeInactive: true)
                .AsCached()
                .NonLazy();
            
            Container
                .BindInterfacesAndSelfTo<DialogStartQuestObserver>()
                .FromComponentsInHierarchy(includeInactive: true)
                .AsCached()
                .NonLazy();

            Container
                .BindInterfacesAndSelfTo<QuestChainDialogController>()
                .FromComponentInHierarchy(includeInactive: true)
                .AsCached()
                .NonLazy();
            
            // The menu, presenter, end-controller and bootstrapper bindings let other scene
            // objects inject them, as GameBootstrapper does with MenuService and
            // MainMenuPresenter.
            Container
                .Bind<MenuService>()
                .FromComponentInHierarchy(includeInactive: true)
                .AsCached()
                .NonLazy();
            
            Container
                .Bind<MenuController>()
                .FromComponentInHierarchy(includeInactive: true)
                .AsCached()
                .NonLazy();
            
            Container
                .Bind<MainMenuPresenter>()
                .FromComponentInHierarchy(includeInactive: true)
                .AsCached()
                .NonLazy();
            
            Container
                .Bind<GameEndController>()
                .FromComponentInHierarchy(includeInactive: true)
                .AsCached()
                .NonLazy();
            
            Container
                .Bind<GameBootstrapper>()
                .FromComponentInHierarchy(includeInactive: true)
                .AsCached()
                .NonLazy();
            
            // Bound as itself and by its interfaces, so ComicController can be injected directly
            // and also reached through any listener interface it implements.
            Container
                .BindInterfacesAndSelfTo<ComicController>()
                .FromComponentInHierarchy(includeInactive: true)
                .AsCached()
                .NonLazy();

            Container
                .Bind<HudService>()
                .FromComponentInHierarchy(includeInactive: true)
                .AsCached();

            Container
                .Bind<Compass>()
                .FromComponentInHierarchy(includeInactive: true)
                .AsCached();

            // World places: the plain interactors are shared, and every place component is a game
            // listener.
            Container
                .Bind<WorldPlaceInteractor>()
                .AsCached();

            Container
                .Bind<WorldPlaceVisitInteractor>()
                .AsCached();

            // A plain class created by Zenject when the container is built, bound as its own type,
            // which PlayerModule injects, as well as by its interfaces.
            Container
                .BindInterfacesAndSelfTo<WorldPlaceVisitor>()
                .AsCached()
                .NonLazy();

            Container
                .Bind<WorldPlaceService>()
                .FromComponentInHierarchy(includeInactive: true)
                .AsCached();

            // Only its interfaces are bound, so the installer is reached as an IGameInitListener,
            // whose InitGame fills WorldPlaceService with the scene's places.
            Container
                .BindInterfacesTo<WorldPlaceInstaller>()
                .FromComponentInHierarchy(includeInactive: true)
                .AsCached();

            // Binds all interaction components found in the scene, each by its interfaces only.
            Container
                .BindInterfacesTo<BaseInteractComponent>()
                .FromComponentsInHierarchy(includeInactive: true)
                .AsCached();

            Container
                .BindInterfacesTo<WorldPlaceAddItemComponent>()
                .FromComponentsInHierarchy(includeInactive: true)
                .AsCached();

            Container
                .BindInterfacesTo<WorldPlaceBringItemComponent>()
                .FromComponentsInHierarchy(includeInactive: true)
                .AsCached();

            // CannonPlace and HelicopterController use the singular form, so only the first of
            // each in the hierarchy is bound.
            Container
                .Bind<CannonPlace>()
                .FromComponentInHierarchy(includeInactive: true)
                .AsCached();

            Container
                .BindInterfacesAndSelfTo<HelicopterController>()
                .FromComponentInHierarchy(includeInactive: true)
                .AsCached();
        }
    }
}
