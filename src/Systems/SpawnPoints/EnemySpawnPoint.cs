/*
 * Draws a red sphere of radius 0.5 at the object's position as an editor gizmo.
 */
using UnityEngine;

namespace _Project.Scripts.Systems.SpawnPoints
{
    public class EnemySpawnPoint : MonoBehaviour
    {
        private void OnDrawGizmos()
        {
            Gizmos.color = Color.red;
            Gizmos.DrawSphere(transform.position, 0.5f);
        }
    }
}
