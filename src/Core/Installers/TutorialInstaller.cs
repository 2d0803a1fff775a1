/*
 * Binds a Zenject-built tutorial view observer and the first TutorialView in the scene, both
 * resolved when the container is built.
 */
using Game.Tutorial;
using Zenject;

namespace Game.Core.Installers
{
    public class TutorialInstaller : MonoInstaller
    {
        public override void InstallBindings()
        {
            Container
                .BindInterfacesAndSelfTo<TutorialViewObserver>()
                .AsCached()
                .NonLazy();
            
            Container
                .Bind<TutorialView>()
                .FromComponentInHierarchy(true)
                .AsCached()
                .NonLazy();
        }
    }
}
