/*
 * Binds the audio storage asset assigned in the inspector, along with the music and sound setting
 * presenters found in the scene.
 */
using Game.Audio;
using UnityEngine;
using Zenject;

namespace Game.Core.Installers
{
    public class AudioInstaller : MonoInstaller
    {
        [SerializeField] private AudioStorageSO _audioStorage;

        public override void InstallBindings()
        {
            Container
                .Bind<AudioStorageSO>()
                .FromInstance(_audioStorage)
                .AsSingle();

            // Bound by interfaces only, so consumers reach the presenters through those
            // interfaces; NonLazy resolves them when the container is built.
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
