/*
 * Base class for quests that holds a config and a state, and maps Start, Stop and Complete onto
 * the subclass hooks OnStart and OnStop plus the Started and Completed events. Subclasses
 * implement only the hooks; the state checks here decide which hook runs.
 */
using System;
using UnityEngine;

namespace Game.Meta.Quests
{
    public abstract class Quest
    {
        public string Id => _config.Id;
        public string Description => _config.Description;
        public bool IsCompleted => _isCompleted;
        public QuestType QuestType => _config.QuestType;
        public QuestState State;
        public event Action<Quest> Started;
        public event Action<Quest> Completed;

        private readonly QuestConfig _config;
        private bool _isCompleted;

        protected Quest(QuestConfig config)
        {
            _config = config;
            State = QuestState.NotStarted;
        }

        public void Start()
        {
            // Only a quest already in Started is rejected, so a NotStarted or Completed quest can
            // be started again.
            if (State == QuestState.Started)
                throw new Exception("Quest is already started!");

            State = QuestState.Started;
            
            // Started is raised before OnStart, and it is raised even when the quest is marked
            // completed, in which case OnStart is skipped.
            Started?.Invoke(this);

            if (_isCompleted)
                return;

            Debug.Log($"Start quest = {QuestType}");
            OnStart();
        }

        public void Stop()
        {
            // Stop does nothing on a quest that is NotStarted or Completed, so OnStop does not run
            // a second time after Complete.
            if (State != QuestState.Started)
                return;

            State = QuestState.NotStarted;
            OnStop();
        }

        protected void TryComplete()
        {
            Complete();
        }

        public void Complete()
        {
            if (State != QuestState.Started)
                throw new Exception("Quest is not started!");

            Debug.Log($"Quest {QuestType} is completed");
            
            State = QuestState.Completed;
            // OnStop runs before Completed is raised, so the quest's subscriptions are released
            // before listeners react to the completion.
            OnStop();
            Completed?.Invoke(this);
        }

        public abstract void OnStart();

        public abstract void OnStop();
    }
}
