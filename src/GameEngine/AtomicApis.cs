/*
 * Defines string keys for values exposed on atomic entities; through nameof, each key equals its
 * constant's name. The Contract attribute records that the trigger keys carry
 * IAtomicEvent<Collider> values, the type TriggerObserver subscribes with.
 */
using Atomic.Elements;
using Atomic.Extensions;
using UnityEngine;

namespace Game.GameEngine
{
    public class MoveAPI
    {
        public const string IS_MOVING = nameof(IS_MOVING);
    }

    public class AnimationAPI
    {
        public const string FIRE_ACTION = nameof(FIRE_ACTION);
        public const string FIRE_EVENT = nameof(FIRE_EVENT);
    }

    public class TriggerAPI
    {
        [Contract(typeof(IAtomicEvent<Collider>))]
        public const string ENTERED_EVENT = nameof(ENTERED_EVENT);

        [Contract(typeof(IAtomicEvent<Collider>))]
        public const string EXITED_EVENT = nameof(EXITED_EVENT);
    }
}
