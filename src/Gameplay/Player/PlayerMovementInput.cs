/*
 * Samples the raw movement axes and the jump key each frame while enabled, for PlayerMovement to
 * read. GetAxisRaw applies no smoothing, and the jump flag is true only on the frame the key goes
 * down. Deactivate also zeroes all three values, so nothing read afterwards carries the last
 * input.
 */
using UnityEngine;

namespace Game.Gameplay.Player
{
    public class PlayerMovementInput : MonoBehaviour
    {
        [SerializeField] private KeyCode jumpKey = KeyCode.Space;

        public bool IsEnable { get; private set; } = false;
        public float HorizontalMove { get; private set; }
        public float VerticalMove { get; private set; }
        public bool IsJumpKeyPressed { get; private set; }

        private void Update()
        {
            if (!IsEnable)
            {
                return;
            }
            
            HorizontalMove = Input.GetAxisRaw("Horizontal");
            VerticalMove = Input.GetAxisRaw("Vertical");
            IsJumpKeyPressed = Input.GetKeyDown(jumpKey);
        }

        private void ClearInputs()
        {
            HorizontalMove = 0;
            VerticalMove = 0;
            IsJumpKeyPressed = false;
        }

        public void Activate()
        {
            IsEnable = true;
        }

        public void Deactivate()
        {
            IsEnable = false;
            ClearInputs();
        }
    }
}
