/*
 * Marks a player spawn position, drawn in the Scene view as a blue sphere of radius 0.5.
 */
using UnityEngine;

namespace _Project.Scripts.Systems.SpawnPoints
{
    public class PlayerSpawnPoint : MonoBehaviour
    {
        private void OnDrawGizmos()
        {
            Gizmos.color = Color.blue;
            Gizmos.DrawSphere(transform.position, 0.5f);
        }
    }
}
