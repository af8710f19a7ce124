/*
 * Editor-creatable ScriptableObject asset holding plain float tuning values for a monster; it has
 * no behaviour, so readers of each field decide its meaning.
 */
using UnityEngine;

namespace _Project.Scripts.Monster
{
    [CreateAssetMenu(fileName = "MonsterData", menuName = "ScriptableObjects/Datas/MonsterData", order = 1)]
    public class MonsterData : ScriptableObject
    {
        public float initialMoveSpeed;
        public float finalMoveSpeed;
        public float timeToGetMaxSpeed;
        public float jokeSlow;
        public float tagSlow;
        public float hearingDistance;
    }
}
