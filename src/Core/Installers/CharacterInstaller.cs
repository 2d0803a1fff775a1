/*
 * Binds the character components found in the scene, inactive objects included. They then receive
 * injection and are reachable through their interfaces, such as the game listener interfaces that
 * FarmerController and SoloAnimationController implement.
 */
using Game.Gameplay.Characters;
using Game.Gameplay.Characters.Farmer;
using Game.Gameplay.Interaction;
using Zenject;

namespace Game.Core.Installers
{
    public class CharacterInstaller : MonoInstaller
    {
        public override void InstallBindings()
        {
            // The plural FromComponentsInHierarchy binds every SoloAnimationController, while the
            // farmer and fishing bindings take only the first match.
            Container
                .BindInterfacesAndSelfTo<SoloAnimationController>()
                .FromComponentsInHierarchy(includeInactive: true)
                .AsCached()
                .NonLazy();

            Container
                .BindInterfacesAndSelfTo<FarmerController>()
                .FromComponentInHierarchy(includeInactive: true)
                .AsCached()
                .NonLazy();

            Container
                .BindInterfacesAndSelfTo<FishingInteraction>()
                .FromComponentInHierarchy(includeInactive: true)
                .AsCached()
                .NonLazy();

            // Without NonLazy, these are resolved only when something asks for one of their
            // interfaces.
            Container
                .BindInterfacesTo<PermanentParticle>()
                .FromComponentsInHierarchy(includeInactive: true)
                .AsCached();
        }
    }
}
