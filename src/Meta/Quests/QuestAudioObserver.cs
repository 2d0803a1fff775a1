/*
 * Plays a sound whenever the quest manager reports that a quest started or finished. The
 * subscriptions exist only between StartGame and FinishGame. Playback goes through the static
 * AudioManager instance rather than an injected service.
 */
using System.Collections.Generic;
using Game.Audio;
using Modules.GameManagement;
using UnityEngine;
using Zenject;

namespace Game.Meta.Quests
{
    public class QuestAudioObserver : MonoBehaviour, IGameStartListener, IGameFinishListener
    {
        [SerializeField] private List<ChainQuestConfig> _configs;
        [Inject] private AudioStorageSO _audioStorage;
        [Inject] private QuestManager _questManager;

        public void StartGame()
        {
            _questManager.QuestStarted += OnQuestStarted;
            _questManager.QuestFinished += OnQuestFinished;
        }

        public void FinishGame()
        {
            _questManager.QuestStarted -= OnQuestStarted;
            _questManager.QuestFinished -= OnQuestFinished;
        }

        private void OnQuestFinished(Quest obj)
        {
            // Every finished quest plays the same stored clip; the handler ignores which quest it
            // was.
            AudioManager.Instance.PlaySound(_audioStorage.QuestCompletedSound, 0.5f);
        }

        private void OnQuestStarted(Quest obj)
        {
            AudioManager.Instance.PlaySound(_audioStorage.QuestStartedSound, 0.5f);
        }
    }
}
