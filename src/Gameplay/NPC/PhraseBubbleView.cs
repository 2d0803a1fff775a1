/*
 * Speech bubble view. Show activates the base view and plays two DOTween animations from
 * configured start to end values: a local Y move and a scale. Only the scale tween is stored, so a
 * later Show kills the previous scale tween but not the previous move.
 */
using DG.Tweening;
using Modules.BaseUI;
using TMPro;
using UnityEngine;

namespace Game.Gameplay.NPC
{
    public class PhraseBubbleView : BaseUIView
    {
        [SerializeField] private TextMeshProUGUI label;
        [SerializeField] private DialogTweenStat positionTweenStat;
        [SerializeField] private DialogTweenStat scaleTweenStat;
        private Tween tween;

        public void SetText(string text)
        {
            label.text = text;
        }

        public override void Show()
        {
            base.Show();
            tween?.Kill();

            transform
                .DOLocalMoveY(positionTweenStat.EndValue, positionTweenStat.Duration)
                .From(positionTweenStat.StartValue)
                .SetEase(positionTweenStat.Easing);
            
            tween = transform
                .DOScale(scaleTweenStat.EndValue, scaleTweenStat.Duration)
                .From(scaleTweenStat.StartValue)
                .SetEase(scaleTweenStat.Easing);
        }
    }
}
