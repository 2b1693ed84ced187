// A plain stand-in for the Unity engine, which can't run here: meshes, colliders, bodies, lines,
// events and pointer input, with only the members that the game's scripts, the example and the
// tests call. Nothing is drawn and no physics runs: the example delivers the contacts.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Mesh
    {
        Vector3[] points = new Vector3[0];

        public Vector3[] vertices
        {
            get => (Vector3[])points.Clone();
            set => points = (Vector3[])value.Clone();
        }

        /// <summary>Bounds and normals serve culling and the renderer only, which the stand-in hasn't.</summary>
        public void RecalculateBounds() { }

        public void RecalculateNormals() { }
    }

    public class MeshFilter : Component
    {
        public Mesh mesh;
    }

    public class Collider : Component { }

    public class MeshCollider : Collider
    {
        public Mesh sharedMesh;
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
    }

    public class LineRenderer : Component
    {
        // Two points to begin with, as Unity's has.
        readonly List<Vector3> points = new List<Vector3> { Vector3.zero, Vector3.forward };

        public void SetPositions(Vector3[] positions)
        {
            points.Clear();
            points.AddRange(positions);
        }

        public Vector3 GetPosition(int index) => points[index];
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        event UnityAction listeners;
        public void AddListener(UnityAction call) => listeners += call;
        public void Invoke() => listeners?.Invoke();
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position;
    }

    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
}

namespace UnityEngine.UI
{
    // Only `using` lines name this namespace; a namespace needs a type to exist.
    internal class Placeholder { }
}
