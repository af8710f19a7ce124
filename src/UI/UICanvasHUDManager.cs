/*
 * Drives the in-game HUD as a scene singleton. It shows interaction prompts, fades a full-screen
 * cover in and out, reveals victory or defeat panels and updates key, paint and candy counters.
 * Counter callbacks receive the new total from their caller, write it to the text and pulse the
 * icon and number. All motion runs as DOTween tweens on CanvasGroup alpha or transform scale.
 * Start makes the cover fully opaque, so the scene stays hidden until FadeIn is called.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;
using _Project.Scripts.Shared;

namespace _Project.Scripts.UI
{
    public class UICanvasHUDManager : Singleton<UICanvasHUDManager>
    {
        [SerializeField] private CanvasGroup _canvasGroupPaintInteraction;
        [SerializeField] private CanvasGroup _canvasGroupCandyInteraction;
        [SerializeField] private CanvasGroup _canvasGroupRestartInteraction;

        /// <summary>
        /// Full-screen cover: alpha 1 hides the scene and alpha 0 shows it.
        /// </summary>
        [SerializeField] private CanvasGroup _fadeCanvasGroup;
        [SerializeField] private float _fadeInDuration = 1;
        [SerializeField] private Ease _fadeInEase = Ease.OutBack;
        [SerializeField] private float _fadeOutDuration = 1;
        [SerializeField] private Ease _fadeOutEase = Ease.OutBack;
        [SerializeField] private CanvasGroup _victoryCanvasGroup;
        
        [SerializeField] private CanvasGroup _defeatCanvasGroup;

        [Header("Key")]
        [SerializeField] private Image _keyImage;
        [SerializeField] private TMP_Text _keyCountText;

        [Header("Paint")]
        [SerializeField] private Image _paintImage;
        [SerializeField] private TMP_Text _paintCountText;
        
        [Header("Candy")]
        [SerializeField] private Image _candyImage;
        [SerializeField] private TMP_Text _candyCountText;
        
        
        
        [Header("Animation")]
        [SerializeField] private float _imageAnimationDuration = 1;
        [SerializeField] private Ease _imageAnimationEase = Ease.OutBack;
        [SerializeField] private float _textAnimationDuration = 1;
        [SerializeField] private Ease _textAnimationEase = Ease.OutBack;
        /// <summary>
        /// Uniform scale an icon or count text settles at after each pulse, whatever scale it
        /// started from.
        /// </summary>
        [SerializeField] private float _originalScale = 1.5f;
        /// <summary>
        /// Absolute scale at the peak of a pulse, not a multiple of the current scale. With the
        /// defaults an element grows to 2, then returns to 1.5.
        /// </summary>
        [SerializeField] private float _scaleUpFactor = 2f;

        
        
        
        
        
        private void Start()
        {
            _fadeCanvasGroup.alpha = 1f;
        }
        
        /// <summary>
        /// Each Show call hides the other two prompts, so at most one prompt is visible right after
        /// any Show call.
        /// </summary>
        public void ShowPaintInteraction()
        {
            _canvasGroupPaintInteraction.alpha = 1;
            
            HideCandyInteraction();
            HideRestartInteraction();
        }
        public void HidePaintInteraction()
        {
            _canvasGroupPaintInteraction.alpha = 0;
        }
        
        public void ShowCandyInteraction()
        {
            _canvasGroupCandyInteraction.alpha = 1;
            
            HidePaintInteraction();
            HideRestartInteraction();
        }
        public void HideCandyInteraction()
        {
            _canvasGroupCandyInteraction.alpha = 0;
        }
        
        public void ShowRestartInteraction()
        {
            _canvasGroupRestartInteraction.alpha = 1;
            
            HidePaintInteraction();
            HideCandyInteraction();
        }
        
        public void HideRestartInteraction()
        {
            _canvasGroupRestartInteraction.alpha = 0;
        }
        
        
        
        
        public void ShowVictory()
        {
            _victoryCanvasGroup.DOFade(2, _fadeInDuration).SetEase(_fadeInEase);
        }

        public void ShowDefeat()
        {
            _defeatCanvasGroup.DOFade(2, _fadeInDuration).SetEase(_fadeInEase);
        }
        
        
        
        public void FadeIn()
        {
            // Tweens the cover from its current alpha down to 0, revealing the scene. Reading the
            // current alpha means a call made mid-fade continues from where the cover is instead
            // of jumping.
            DOTween.To(() => _fadeCanvasGroup.alpha, x => _fadeCanvasGroup.alpha = x, 0f, _fadeInDuration).SetEase(_fadeInEase);
        }
        
        /// <summary>
        /// Lets callers schedule work to begin after FadeOut's tween has had time to finish.
        /// </summary>
        public float GetFadeOutDuration()
        {
            return _fadeOutDuration;
        }
        
        public void FadeOut()
        {
            // Tweens the cover from its current alpha up to 1 over _fadeOutDuration.
            DOTween.To(() => _fadeCanvasGroup.alpha, x => _fadeCanvasGroup.alpha = x, 1f, _fadeOutDuration).SetEase(_fadeOutEase);
        }
        
        
        
        /// <summary>
        /// Added and removed handlers behave identically. Each takes the new total rather than a
        /// change and plays the same pulse.
        /// </summary>
        public void OnKeyAdded(int keyCount)
        {
            _keyCountText.text = keyCount.ToString();
            PlayAnimation(_keyImage, _keyCountText);
        }
        
        public void OnKeyRemoved(int keyCount)
        {
            _keyCountText.text = keyCount.ToString();
            PlayAnimation(_keyImage, _keyCountText);
        }


        public void OnPaintAdded(int paintCount)
        {
            _paintCountText.text = paintCount.ToString();
            PlayAnimation(_paintImage, _paintCountText);
        }
        
        public void OnPaintRemoved(int paintCount)
        {
            _paintCountText.text = paintCount.ToString();
            PlayAnimation(_paintImage, _paintCountText);
        }
        
        
        public void OnCandyAdded(int candyCount)
        {
            _candyCountText.text = candyCount.ToString();
            PlayAnimation(_candyImage, _candyCountText);
        }
        
        public void OnCandyRemoved(int candyCount)
        {
            _candyCountText.text = candyCount.ToString();
            PlayAnimation(_candyImage, _candyCountText);
        }
        
        
        
        
        /// <summary>
        /// Image and text pulse independently, each with its own duration and ease. Nothing here
        /// kills a pulse that is already running, so rapid calls start further scale tweens on the
        /// same transforms.
        /// </summary>
        private void PlayAnimation(Image image, TMP_Text text)
        {
            // Image animation
            image.transform.DOScale(Vector3.one * _scaleUpFactor, _imageAnimationDuration).SetEase(_imageAnimationEase).OnComplete(() =>
            {
                // The shrink leg starts only after the grow tween completes.
                image.transform.DOScale(_originalScale, _imageAnimationDuration).SetEase(_imageAnimationEase);
            });
            
            // Text animation
            text.transform.DOScale(Vector3.one * _scaleUpFactor, _textAnimationDuration).SetEase(_textAnimationEase).OnComplete(() =>
            {
                text.transform.DOScale(_originalScale, _textAnimationDuration).SetEase(_textAnimationEase);
            });
        }
        
    }
}
