/*
 * Keeps the object it sits on alive across scene loads by marking it in Awake.
 */
using UnityEngine;

namespace _Project.Scripts.Shared
{
    public class DontDestroyOnLoad : MonoBehaviour
    {
        private void Awake()
        {
            DontDestroyOnLoad(gameObject);
        }
    }
}
