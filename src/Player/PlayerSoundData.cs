/*
 * Asset with the minimum (x) and maximum (y) seconds between footstep sounds, one pair for walking
 * and one for running.
 */
using UnityEngine;

namespace _Project.Scripts.Player
{
    [CreateAssetMenu(fileName = "PlayerSoundData", menuName = "ScriptableObjects/Datas/PlayerSoundData", order = 1)]
    public class PlayerSoundData : ScriptableObject
    {
        public Vector2 footStepTimeRange;
        public Vector2 footStepRunTimeRange;
    }
}
