// Stand-in for the Unity engine's UI, events, navigation and UI Toolkit modules (not Unity itself): only
// the members that src/, host/ and tests/ call. The namespaces that src/ only imports are declared empty.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => listeners.Add(call);
        public void RemoveListener(UnityAction call) => listeners.Remove(call);

        public void Invoke()
        {
            foreach (var listener in listeners.ToList()) listener();
        }
    }
}

namespace UnityEngine.UI
{
    public class Button : Behaviour
    {
        public UnityEvent onClick { get; } = new UnityEvent();

        /// <summary>False when a CanvasGroup on its object or a parent is not interactable.</summary>
        public bool IsInteractable()
        {
            for (var t = transform; t != null; t = t.parent)
                if (t.GetComponent<CanvasGroup>() is CanvasGroup group && !group.interactable) return false;
            return true;
        }
    }
}

namespace UnityEngine.AI
{
    /// <summary>Moves straight toward its destination while not stopped.</summary>
    public class NavMeshAgent : Behaviour
    {
        Vector3? destination;

        public float speed = 3.5f;
        public bool isStopped { get; set; }

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return true;
        }

        internal void Move(float deltaTime)
        {
            if (!isStopped && destination is Vector3 target)
                transform.position = Vector3.MoveTowards(transform.position, target, speed * deltaTime);
        }
    }
}

namespace UnityEngine.UIElements
{
    public class ClickEvent { }
}

namespace UnityEngine.SocialPlatforms { }

namespace UnityEngine.EventSystems { }

namespace Unity.VisualScripting { }
