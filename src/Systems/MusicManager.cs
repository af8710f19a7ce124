/*
 * Keeps a single FMOD music event playing at a time. It plays the menu track at Start, then the
 * normal and horror tracks when GameManager starts the light and dark phases.
 */
using FMOD.Studio;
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
        private EventInstance _music;
        
        
        
        private void Start()
        {
            PlayMusic(_menuMusic);
        }

        public void OnLightPhaseStarted()
        {
            PlayMusic(_gameMusicNormal);
        }

        public void OnDarkPhaseStarted()
        {
            PlayMusic(_gameMusicHorror);
        }

        private void PlayMusic(EventReference music)
        {
            // The previous instance fades out and is released before the new one is created, so
            // tracks never stack.
            _music.stop(STOP_MODE.ALLOWFADEOUT);
            _music.release();
            _music = RuntimeManager.CreateInstance(music);
            _music.start();
        }
        
    }
}
