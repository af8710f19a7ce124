/*
 * Plays footstep and landing sounds through FMOD. Update adds frame time to a timer. Once the
 * timer passes a randomly drawn limit while the walking or running flag is set, a step plays, the
 * timer resets and a new limit is drawn. Each sound raycasts down for a SoundMaterial on the
 * ground and passes its type as the global "Ground" parameter before firing the event.
 */
using FMODUnity;
using UnityEngine;
using _Project.Scripts.Systems;

namespace _Project.Scripts.Player
{
    public class PlayerSounds : MonoBehaviour
    {
        public PlayerSoundData playerSoundData;
        public LayerMask groundLayer;

        private float footstepTime;
        private float currentMaxFootStepTime;

        public int groundType;

        [HideInInspector]
        public bool isWalking, isRunning;

        void Start()
        {
            currentMaxFootStepTime = Random.Range(playerSoundData.footStepTimeRange.x, playerSoundData.footStepTimeRange.y);
        }

        void Update()
        {
            ManageFootSteps();
        }

        private void ManageFootSteps()
        {
            footstepTime += Time.deltaTime;

            // While neither flag is set the timer keeps growing, so the first step after the
            // player starts moving plays on the next frame.
            if (footstepTime > currentMaxFootStepTime)
            {
                if (isWalking || isRunning)
                    PlayFootStepSound();
            }
        }

        public void PlayFootStepSound()
        {
            footstepTime = 0;

            // The next interval uses the run range if the player is running at this step, e.g. 0.3
            // to 0.4 s instead of 0.5 to 0.7 s.
            Vector2 soundTimeRange = isRunning ? playerSoundData.footStepRunTimeRange : playerSoundData.footStepTimeRange;

            currentMaxFootStepTime = Random.Range(soundTimeRange.x, soundTimeRange.y);

            // The ray reaches 0.1 units past the object's y scale below its pivot. A miss or a
            // ground without a SoundMaterial plays nothing, but the timer has already been reset.
            if (Physics.Raycast(new Ray(transform.position, Vector3.down), out var hit, transform.localScale.y + 0.1f, groundLayer))
            {
                var soundMaterial = hit.transform.GetComponent<SoundMaterial>();
                if (soundMaterial)
                {
                    groundType = (int)soundMaterial.soundMaterial; // convert SoundType en int
                    RuntimeManager.StudioSystem.setParameterByName("Ground", groundType);
                    RuntimeManager.PlayOneShot("event:/Player/PlayerStep");
                }
            }
        }

        public void PlayLandSound()
        {
            // Same ground lookup as the footstep, with no timer involved; it plays the land event
            // once per call.
            if (Physics.Raycast(new Ray(transform.position, Vector3.down), out var hit, transform.localScale.y + 0.1f, groundLayer))
            {
                var soundMaterial = hit.transform.GetComponent<SoundMaterial>();
                if (soundMaterial)
                {
                    groundType = (int)soundMaterial.soundMaterial; // convert SoundType en int
                    RuntimeManager.StudioSystem.setParameterByName("Ground", groundType);
                    RuntimeManager.PlayOneShot("event:/Player/PlayerLand");
                }
            }
        }
    }
}
