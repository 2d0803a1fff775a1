/*
 * Serializable settings for one DOTween tween: start value, end value, duration and easing.
 */
using System;
using DG.Tweening;

namespace Game.Gameplay.NPC
{
    [Serializable]
    public class DialogTweenStat
    {
        public float StartValue;
        public float EndValue;
        public float Duration;
        public Ease Easing;
    }
}
