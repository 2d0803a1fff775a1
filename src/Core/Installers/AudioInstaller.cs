using Game.Audio;
using Zenject;

namespace Game.Core.Installers
{
    public class AudioInstaller : MonoInstaller
    {
        public override void InstallBindings()
        {            
            // Only the presenters' interfaces are bound, so they are resolved through those, for
            // example as game listeners.
            Container
                .BindInterfacesTo<MusicSettingPresenter>()
                .FromComponentInHierarchy(true)
                .AsCached()
                .NonLazy();
            
            Container
                .BindInterfacesTo<SoundSettingPresenter>()
                .FromComponentInHierarchy(true)
                .AsCached()
                .NonLazy();
        }
    }
}
