/*
 * Tags a GameObject with a sound material value for other code to read.
 */
using _Project.Scripts.Monster;
using FMODUnity;
using UnityEngine;

namespace _Project.Scripts.Systems
{
    public class SoundMaterial : MonoBehaviour
    {
        public SoundMaterialEnum soundMaterial;
    }
}
