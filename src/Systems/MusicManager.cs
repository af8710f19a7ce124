using FMODUnity;
using UnityEngine;
using UnityEngine.Serialization;
using _Project.Scripts.Shared;

namespace _Project.Scripts.Systems
{
    public class MusicManager : Singleton<MusicManager>
    {
        [SerializeField] private EventReference _menuMusic;
        [FormerlySerializedAs("_gameMusic")] [SerializeField] private EventReference _gameMusicNormal;
        [SerializeField] private EventReference _gameMusicHorror;
        
        
        
        private void Start()
        {
            RuntimeManager.PlayOneShot(_menuMusic);
        }

        public void OnLightPhaseStarted()
        {
            RuntimeManager.PlayOneShotAttached(_gameMusicNormal, gameObject);
        }

        public void OnDarkPhaseStarted()
        {
            RuntimeManager.PlayOneShotAttached(_gameMusicHorror, gameObject);
        }
        
    }
}
