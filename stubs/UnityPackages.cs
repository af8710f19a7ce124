// Plain stand-ins for the parts of Unity's packages that the game's scripts call: uGUI
// (UnityEngine.UI), UnityEngine.Events, UnityEngine.Serialization, the render pipeline's Volume
// (UnityEngine.Rendering), the navigation agent (UnityEngine.AI) and surface (Unity.AI.Navigation),
// TextMeshPro (TMPro) and Cinemachine. Nothing is drawn; nav agents walk straight to their destination.
using System;
using UnityEngine;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private event UnityAction _calls;

        public void AddListener(UnityAction call) => _calls += call;

        public void RemoveListener(UnityAction call) => _calls -= call;

        public void Invoke() => _calls?.Invoke();
    }
}

namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        public Sprite sprite { get; set; }
    }

    public class Button : MonoBehaviour
    {
        public UnityEvent onClick { get; } = new UnityEvent();
    }
}

namespace UnityEngine.Serialization
{
    public class FormerlySerializedAs : Attribute
    {
        public FormerlySerializedAs(string oldName)
        {
        }
    }
}

namespace UnityEngine.Rendering
{
    public class VolumeProfile : ScriptableObject
    {
    }

    public class Volume : MonoBehaviour
    {
        public VolumeProfile profile;
    }
}

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        private Vector3? _destination;

        public float speed { get; set; }

        public Vector3 destination
        {
            get => _destination ?? transform.position;
            set => _destination = value;
        }

        // Straight toward the destination at its speed: there is no nav mesh to follow.
        internal void Move(float deltaTime)
        {
            if (_destination == null) return;
            var offset = _destination.Value - transform.position;
            var step = speed * deltaTime;
            transform.position = offset.magnitude <= step ? _destination.Value : transform.position + offset.normalized * step;
        }
    }
}

namespace Unity.AI.Navigation
{
    public class NavMeshSurface : MonoBehaviour
    {
        // Nothing to bake: agents go straight.
        public void BuildNavMesh()
        {
        }
    }
}

namespace TMPro
{
    public class TMP_Text : MonoBehaviour
    {
        public string text { get; set; }
    }
}

namespace Cinemachine
{
    public struct AxisState
    {
        public float m_MaxSpeed;
    }

    public class CinemachinePOV
    {
        public AxisState m_VerticalAxis;
        public AxisState m_HorizontalAxis;
    }

    public class CinemachineVirtualCamera : MonoBehaviour
    {
        private readonly CinemachinePOV _pov = new CinemachinePOV();

        public T GetCinemachineComponent<T>() where T : class => _pov as T;
    }
}
