/*
 * A ScriptableObject asset, created from the Audio/Audio Storage menu, that holds one AudioClip
 * per game event so code can pick clips by field.
 */
using UnityEngine;

namespace Game.Audio
{
    [CreateAssetMenu(fileName = "AudioStorage", menuName = "Audio/Audio Storage")]
    public class AudioStorageSO : ScriptableObject
    {
        public AudioClip FootstepSound;
        public AudioClip JumpSound;
        public AudioClip InteractionSound;
        public AudioClip ItemChooseSound;
        public AudioClip FishSound;
        public AudioClip PosterSound;
        public AudioClip CannonShotSound;
        public AudioClip DomeBreakingSound;
        public AudioClip HelicopterSound;
        public AudioClip QuestStartedSound;
        public AudioClip QuestCompletedSound;
    }
}
