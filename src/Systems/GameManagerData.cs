/*
 * Asset holding the enemy prefab and the light and dark phase lengths in seconds, created from the
 * editor menu.
 */
using UnityEngine;

namespace _Project.Scripts.Systems
{
    [CreateAssetMenu(fileName = "GameManagerData", menuName = "Custom/New Game Manager Data")]
    public class GameManagerData : ScriptableObject
    {
        public GameObject EnemyPrefab;
        public int LightPhaseDurationInSeconds = 60;
        public int DarkPhaseDurationInSeconds = 180;
    }
}
