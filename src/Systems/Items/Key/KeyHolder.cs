/*
 * Counts the keys the player holds. AddKey and ConsumeKey change the count by one, play the
 * matching FMOD sound and send the new count to the HUD. KeyConsumer calls ConsumeKey only when
 * the count is above zero.
 */
using FMODUnity;
using UnityEngine;
using _Project.Scripts.Shared;
using _Project.Scripts.UI;

namespace _Project.Scripts.Systems.Items.Key
{
    [DisallowMultipleComponent]
    public class KeyHolder : MonoBehaviour
    {
        public int KeyCount;

        public EventReference _keyAddSound;
        public EventReference _keyUsedSound;

        private void Awake()
        {
            // Reset to zero on Awake, overriding any inspector value.
            KeyCount = 0;
        }
        public void AddKey()
        {
            KeyCount++;

            RuntimeManager.PlayOneShot(_keyAddSound);

            Singleton<UICanvasHUDManager>.Instance.OnKeyAdded(KeyCount);

            Debug.Log("[KeyHolder] Added key. Current key count : " + KeyCount);
        }
        public void ConsumeKey()
        {
            KeyCount--;

            RuntimeManager.PlayOneShot(_keyUsedSound);

            Singleton<UICanvasHUDManager>.Instance.OnKeyRemoved(KeyCount);

            Debug.Log("[KeyHolder] Consumed key. Current key count : " + KeyCount);
        }
    }
}
