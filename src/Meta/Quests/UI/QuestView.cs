/*
 * A single quest entry that pops in by scaling from zero to one. On Hide, it shrinks to zero and
 * then returns itself to the pool.
 */
using DG.Tweening;
using Modules.BaseUI;
using NTC.Pool;
using TMPro;
using UnityEngine;

namespace Game.Meta.Quests.UI
{
    public class QuestView : BaseUIView
    {
        [SerializeField] private RectTransform _rect;
        [SerializeField] private TMP_Text _descriptionText;
        [SerializeField] private Game.UI.TweenStat _tweenStat;
        [SerializeField] private Ease _hideEase;

        public void SetDescription(string textProgress)
        {
            _descriptionText.text = textProgress;
        }

        public override void Show()
        {
            base.Show();
            _rect
                .DOScale(Vector3.one, _tweenStat.Duration)
                .From(0)
                .SetEase(_tweenStat.Easing)
                .SetLink(gameObject);
        }

        public override void Hide()
        {
            // Hide does not call the base Hide. Despawning in OnComplete returns the view to the
            // pool only after the shrink has finished playing.
            _rect
                .DOScale(Vector3.zero, _tweenStat.Duration)
                .SetEase(_hideEase)
                .SetLink(gameObject)
                .OnComplete(() => NightPool.Despawn(this));
        }
    }
}
