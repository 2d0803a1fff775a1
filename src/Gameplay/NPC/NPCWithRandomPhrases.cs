/*
 * Shows a random phrase in a bubble when the player enters this NPC's trigger, and keeps the
 * bubble turned towards the player's camera. A Timer of minimumPhraseTime sets the shortest
 * display time. On exit, the bubble hides only if the timer has ended; when the timer ends, it
 * hides only if the player is outside. Re-entering while the timer runs restarts it without
 * picking a new phrase.
 */
using Game.GameEngine;
using Modules.Elementary.Time;
using UnityEngine;
using Zenject;

namespace Game.Gameplay.NPC
{
    public class NPCWithRandomPhrases : MonoBehaviour
    {
        [SerializeField] private PhrasesStorageSO phrasesStorage;
        [SerializeField] private PhraseBubbleView phraseView;
        [SerializeField] private float minimumPhraseTime = 3.0f;
        private Timer timer;
        private bool isPlayerInTrigger;
        private Transform playerCameraTransform;

        [Inject]
        public void Construct(IPlayerService playerService)
        {
            playerCameraTransform = playerService.GetPlayer().CameraController.DefaultCamera.transform;
        }

        private void Start()
        {
            timer = new Timer(minimumPhraseTime);
            timer.OnEnded += OnTimerEnded;
        }

        private void OnTimerEnded()
        {
            if (!isPlayerInTrigger)
            {
                phraseView.Hide();
            }
        }

        private void Update()
        {
            // The timer advances only through this call with frame time, so it stops whenever this
            // component stops updating.
            timer.OnUpdate(UnityEngine.Time.deltaTime);
            UpdatePhraseViewRotation();
        }

        private void UpdatePhraseViewRotation()
        {
            if (!phraseView.isActiveAndEnabled)
            {
                return;
            }
            
            // The camera offset is flattened so the bubble turns only around Y. It then faces
            // along the reversed offset: for a camera at (3, 5, 0) and the NPC at the origin, the
            // bubble looks along (-3, 0, 0).
            var direction = playerCameraTransform.position - transform.position;
            direction.y = 0;
            phraseView.transform.rotation = Quaternion.LookRotation(-direction);
        }

        private void OnTriggerEnter(Collider collider)
        {
            if (!collider.CompareTag("Player"))
            {
                return;
            }

            isPlayerInTrigger = true;

            if (timer.IsPlaying)
            {
                timer.ResetTime();
                return;
            }
            
            phraseView.SetText(phrasesStorage.GetRandomPhrase());
            phraseView.Show();
            timer.ResetTime();
            timer.Play();
        }

        private void OnTriggerExit(Collider collider)
        {
            if (!collider.CompareTag("Player"))
            {
                return;
            }
            
            isPlayerInTrigger = false;
            
            if (timer.IsPlaying)
            {
                return;
            }
            
            phraseView.Hide();
        }
    }
}
