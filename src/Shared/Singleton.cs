/*
 * Generic base for scene-wide components reached through a static Instance. The getter uses the
 * cached instance first, then searches the scene. Failing that, it looks for an object named after
 * the type with an auto-created suffix, and finally creates that object with the component. A
 * subclass's Awake registers itself as the instance, replacing any earlier one.
 */
using UnityEngine;

namespace _Project.Scripts.Shared
{
    public class Singleton<T> : MonoBehaviour where T : Component
    {
        protected static T _instance;

        /// <summary>
        /// HasInstance, TryGetInstance and CurrentInstance never search or create; they only read
        /// the cached value, which may be null.
        /// </summary>
        public static bool HasInstance => _instance != null;
        public static T TryGetInstance => HasInstance ? _instance : null;

        public static T CurrentInstance => _instance;
        
        public static T Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = FindAnyObjectByType<T>();
                    if (_instance == null)
                    {
                        // Reuses an object auto-created earlier, found by name, before making
                        // another.
                        var existingInstance = GameObject.Find(typeof(T).Name + " (Singleton | AutoCreated)");
                        if (existingInstance != null)
                        {
                            Debug.Log("[Singleton] Using instance already created : " + existingInstance.name);
                            _instance = existingInstance.GetComponent<T>();
                            return _instance;
                        }

                        // The new object carries only T. AddComponent runs T's Awake, which sets
                        // the cached instance through InitializeSingleton.
                        var singletonObject = new GameObject();
                        singletonObject.name = typeof(T).Name + " (Singleton | AutoCreated)";
                        _instance = singletonObject.AddComponent<T>();
                    } else
                    {
                        Debug.Log("[Singleton] Using instance already created : " + _instance.gameObject.name);
                    }
                }

                return _instance;
            }
        }
        
        protected virtual void Awake()
        {
            InitializeSingleton();
        }

        protected virtual void InitializeSingleton()
        {
            // Outside play mode the static field is left unchanged.
            if (!Application.isPlaying)
            {
                return;
            }

            _instance = this as T;
        }
    }
}
