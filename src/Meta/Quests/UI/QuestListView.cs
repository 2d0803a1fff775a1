/*
 * HUD panel that lists active quests. Each added quest gets a pooled QuestView under the parent
 * transform, shown with the quest's description, and removing the quest hides that view.
 */
using System.Collections.Generic;
using DG.Tweening;
using Modules.BaseUI;
using NTC.Pool;
using UnityEngine;

namespace Game.Meta.Quests.UI
{
    public class QuestListView : HudView
    {
        [SerializeField] private Transform _parent;
        [SerializeField] private QuestView _questViewPrefab;

        [SerializeField, Header("Showing")] private RectTransform _title;
        [SerializeField] private Game.UI.TweenStat _tweenStat;

        /// <summary>
        /// Keyed by quest instance. Adding the same quest again replaces the stored view, and
        /// RemoveView hides only the stored one.
        /// </summary>
        private readonly Dictionary<Quest, QuestView> _views = new();

        public override void Show()
        {
            base.Show();

            // The title scales up from zero to the configured target; SetLink kills the tween if
            // the title object is destroyed.
            _title.DOScale(_tweenStat.TargetValue, _tweenStat.Duration).From(0)
                .SetEase(_tweenStat.Easing).SetLink(_title.gameObject);
        }

        public void AddView(Quest quest)
        {
            var questView = NightPool.Spawn(_questViewPrefab, _parent);

            questView.SetDescription(quest.Description);

            questView.Show();
            _views[quest] = questView;
        }
        
        public void RemoveView(Quest quest)
        {
            // Removing a quest that has no view throws, so every RemoveView needs an earlier
            // AddView for the same instance.
            if (!_views.ContainsKey(quest))
                throw new System.ArgumentNullException($"View for quest {quest.QuestType} doesn't exist");

            _views[quest].Hide();
            _views.Remove(quest);
        }
    }
}
