/*
 * On game init, this passes every change of the slider's value to AudioManager as the music
 * volume.
 */
using Modules.GameManagement;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Audio
{
    public class MusicSettingPresenter : MonoBehaviour, IGameInitListener
    {
        [SerializeField] private Slider _slider;

        void IGameInitListener.InitGame()
        {
            // AudioManager.Instance must already be set, which its Awake does.
            _slider.onValueChanged.AddListener(AudioManager.Instance.SetMusicVolume);
        }
    }
}
