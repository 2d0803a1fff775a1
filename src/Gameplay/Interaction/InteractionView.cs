/*
 * Prompt view showing an interaction key and description, faded in and out through a CanvasGroup
 * with DOTween. Show activates the base view and fades alpha from 0 to the configured target. Hide
 * fades to 0 and calls the base Hide only when that fade completes. Each call kills the running
 * tween first, so a Show during a fade-out cancels the pending base Hide.
 */
using DG.Tweening;
using Game.UI;
using Modules.BaseUI;
using TMPro;
using UnityEngine;

namespace Game.Gameplay.Interaction
{
    public class InteractionView : BaseUIView
    {
        [SerializeField] private CanvasGroup _content;
        [SerializeField] private TextMeshProUGUI interactionKeyLabel;
        [SerializeField] private TextMeshProUGUI interactionDescriptionLabel;
        [SerializeField] private TweenStat _showTweenStat;
        private Tween _tween;

        public override void Show()
        {
            base.Show();
            _tween?.Kill();
            _tween = _content.DOFade(_showTweenStat.TargetValue, _showTweenStat.Duration)
                .From(0.0f)
                .SetLink(gameObject)
                .SetEase(_showTweenStat.Easing);
        }

        public override void Hide()
        {
            _tween?.Kill();
            _tween = _content.DOFade(0f, _showTweenStat.Duration)
                .SetLink(gameObject)
                .SetEase(_showTweenStat.Easing)
                .OnComplete(() => { base.Hide(); });
        }
        public void SetKey(string key)
        {
            interactionKeyLabel.text = key;
        }
        
        public void SetDescription(string description)
        {
            interactionDescriptionLabel.text = description;
        }

        public void Clear()
        {
            // Both labels are emptied before the fade starts, so the fading panel shows no text.
            interactionKeyLabel.text = string.Empty;
            interactionDescriptionLabel.text = string.Empty;
            Hide();
        }
    }
}
