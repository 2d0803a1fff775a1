/*
 * Binds the MonoHelper components found in the scene hierarchy, inactive ones included, and
 * resolves them when the container is built.
 */
using Modules.Elementary;
using Zenject;

namespace Game.Core.Installers
{
    public class ApplicationInstaller : MonoInstaller
    {
        public override void InstallBindings()
        {
            Container.Bind<MonoHelper>()
                .FromComponentsInHierarchy(includeInactive: true)
                .AsSingle()
                .NonLazy();
        }
    }
}
