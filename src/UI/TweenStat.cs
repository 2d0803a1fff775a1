/*
 * Settings for one tween, serializable so the inspector can edit them.
 */
using System;
using DG.Tweening;

namespace Game.UI
{
    [Serializable]
    public class TweenStat
    {
        public float TargetValue;
        public float Duration;
        public Ease Easing;
    }
}
