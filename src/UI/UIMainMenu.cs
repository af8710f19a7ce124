/*
 * Runs the main menu. It wires the play and quit buttons and, on scene start, fades a full-screen
 * cover away. When play is clicked it fades the cover back in, then loads the main scene by name.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using _Project.Scripts.Shared;

namespace _Project.Scripts.UI
{
    public class UIMainMenu : MonoBehaviour
    {
        [SerializeField] private Button _playButton;
        [SerializeField] private Button _quitButton;
        
        [SerializeField] private CanvasGroup _fadeCanvasGroup;
        [SerializeField] private float _fadeInDuration = 1;
        [SerializeField] private Ease _fadeInEase = Ease.InOutSine;
        [SerializeField] private float _fadeOutDuration = 1;
        [SerializeField] private Ease _fadeOutEase = Ease.InOutSine;
        
        
        private void Awake()
        {
            // Listeners are added in Awake and removed in OnDestroy, so the buttons keep no
            // callbacks into a destroyed menu.
            _playButton.onClick.AddListener(OnPlayButtonClicked);
            _quitButton.onClick.AddListener(OnQuitButtonClicked);
        }

        private void Start()
        {
            // Fades the cover from whatever alpha the scene gives it down to 0.
            DOTween.To(() => _fadeCanvasGroup.alpha, x => _fadeCanvasGroup.alpha = x, 0f, _fadeInDuration).SetEase(_fadeInEase);
        }

        private void OnDestroy()
        {
            _playButton.onClick.RemoveListener(OnPlayButtonClicked);
            _quitButton.onClick.RemoveListener(OnQuitButtonClicked);
        }

        private void OnPlayButtonClicked()
        {
            // The load runs in OnComplete, so the cover is fully opaque before the scene changes.
            // The scene name is the enum member's name.
            DOTween.To(() => _fadeCanvasGroup.alpha, x => _fadeCanvasGroup.alpha = x, 1f, _fadeOutDuration).SetEase(_fadeOutEase).OnComplete(() =>
            {
                SceneManager.LoadScene(SceneType.MainScene.ToString());
            });
        }

        private void OnQuitButtonClicked()
        {
            // Has no effect when running in the editor.
            Application.Quit();
        }
        
        
    }
}
