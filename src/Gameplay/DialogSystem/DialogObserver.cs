/*
 * Declares an empty component with no fields or behaviour.
 */
using Game.Meta;
using UnityEngine;

namespace Game.Gameplay.DialogSystem
{
    public class DialogObserver : MonoBehaviour
    {
    }
}
