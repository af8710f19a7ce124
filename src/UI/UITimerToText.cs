/*
 * Shows the time left in the current phase as minutes and seconds on the attached TextMeshPro
 * text, pulsing its scale on each update. Awake caches the text component first. Start then
 * subscribes to the game manager's phase timer event, so the handler always has a text to write
 * to.
 */
using System;
using System.Globalization;
using DG.Tweening;
using TMPro;
using UnityEngine;
using _Project.Scripts.Shared;
using _Project.Scripts.Systems;
using _Project.Scripts.Systems.Dimension;

namespace _Project.Scripts.UI
{
    [RequireComponent(typeof(TMP_Text))]
    public class UITimerToText : MonoBehaviour
    {
        [SerializeField] private float _scaleUpEaseDuration = 0.1f;
        [SerializeField] private float _scaleUpFactor = 1.2f;

        [SerializeField] private Ease _scaleUpEase = Ease.OutBack;
        [SerializeField] private float _scaleDownEaseDuration = 0.1f;
        
        [SerializeField] private Ease _scaleDownEase = Ease.OutBack;
        private TMP_Text _text;


        private void Awake()
        {
            _text = GetComponent<TMP_Text>();
        }

        private void Start()
        {
            Singleton<GameManager>.Instance.OnPhaseTimerChanged += OnPhaseTimerChanged;
        }

        private void OnPhaseTimerChanged(int previousTime, int currentTime)
        {
            // Subtracts currentTime from the configured length of the current phase. For example,
            // a 60 s light phase with currentTime 15 shows 00:45. Any other dimension value
            // throws.
            var currentGameTime = Singleton<DimensionManager>.Instance.CurrentDimension switch
            {
                DimensionType.Light => Singleton<GameManager>.Instance.GameManagerData.LightPhaseDurationInSeconds - currentTime,
                DimensionType.Dark => Singleton<GameManager>.Instance.GameManagerData.DarkPhaseDurationInSeconds - currentTime,
                _ => throw new ArgumentOutOfRangeException()
            };

            // The mm\:ss format has no hours field, so a remainder of an hour or more wraps the
            // minutes.
            _text.text = TimeSpan.FromSeconds(currentGameTime).ToString(@"mm\:ss", CultureInfo.InvariantCulture);
            
            // Grows to _scaleUpFactor, then settles at scale 1 once the grow tween completes.
            _text.transform.DOScale(_scaleUpFactor, _scaleUpEaseDuration).SetEase(_scaleUpEase).OnComplete(() =>
            {
                _text.transform.DOScale(1, _scaleDownEaseDuration).SetEase(_scaleDownEase);
            });
        }
    }
}
