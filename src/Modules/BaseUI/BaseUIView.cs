/*
 * A base view that shows and hides itself by activating its GameObject; subclasses may override
 * both.
 */
using UnityEngine;

namespace Modules.BaseUI
{
    public class BaseUIView : MonoBehaviour
    {
        public virtual void Show()
        {
            gameObject.SetActive(true);
        }

        public virtual void Hide()
        {
            gameObject.SetActive(false);
        }
    }
}
