/*
 * Shows one inventory slot on screen. Setup and Clear show or hide the item's icon and name.
 * Activate and Deactivate toggle the highlight borders and tween the content up, or back down to
 * its rest height. The rest position is captured in Start, and both tweens are measured from it.
 */
using DG.Tweening;
using Game.UI;
using Modules.BaseUI;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Meta.Inventory
{
    public class InventoryItemCell : BaseUIView
    {
        [SerializeField] private TMP_Text _itemName;
        [SerializeField] private Image _itemImage;
        [SerializeField] private Image _borderImage;
        [SerializeField] private Image _borderTextImage;
        [SerializeField] private RectTransform _content;
        [SerializeField] private TweenStat _tweenStat;

        private Vector3 _startPosition;
        private Tween _tween;

        private void Start()
        {
            // This is the rest height both tweens are relative to; the Vector2 anchored position
            // converts to a Vector3 with z 0.
            _startPosition = _content.anchoredPosition;
        }

        public void Setup(InventoryItem inventoryItem)
        {
            _itemImage.gameObject.SetActive(true);
            _itemImage.sprite = inventoryItem.Sprite;
            _itemName.text = inventoryItem.Name;
        }

        public void Clear()
        {
            _itemImage.sprite= null;
            _itemName.text = string.Empty;
            _itemImage.gameObject.SetActive(false);
        }

        public void Activate()
        {
            _borderImage.enabled = true;
            _borderTextImage.enabled = true;
            // The target is an offset from rest, not from the current height. For example, with
            // rest y 0 and TargetValue 20 the tween always ends at 20, even if the cell was
            // mid-tween.
            var anchorPos = _startPosition.y + _tweenStat.TargetValue;
            // Killing the running tween keeps two tweens from driving the same anchor at once.
            _tween?.Kill();
            // SetLink ties the tween to this GameObject, so DOTween kills it when the object is
            // destroyed.
            _tween = _content.DOAnchorPosY(anchorPos, _tweenStat.Duration)
                .SetEase(_tweenStat.Easing)
                .SetLink(gameObject);

        }

        public void Deactivate()
        {
            _borderImage.enabled = false;
            _borderTextImage.enabled = false;
            _tween?.Kill();
            
            _tween = _content.DOAnchorPosY(_startPosition.y, _tweenStat.Duration)
                .SetEase(_tweenStat.Easing)
                .SetLink(gameObject);
            
        }
    }
}
