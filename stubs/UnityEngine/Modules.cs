// A stand-in for the Unity engine, no part of the game: navigation, which only moves an agent straight
// to its destination, and the UI text.
namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public Vector3 destination;
        bool hasDestination;

        public void SetDestination(Vector3 target)
        {
            destination = target;
            hasDestination = true;
        }

        internal void Move(float deltaTime)
        {
            Vector3 way = destination - transform.position;
            if (hasDestination)
            {
                transform.position = way.magnitude <= speed * deltaTime ? destination : transform.position + way * (speed * deltaTime / way.magnitude);
            }
        }
    }

    // Navigation is the engine's; building only records that it was asked for.
    public class NavMeshSurface : Behaviour
    {
        public bool built;

        public void BuildNavMesh() => built = true;
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
        public Color color;
    }
}
