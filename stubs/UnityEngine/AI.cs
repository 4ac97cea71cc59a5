// Stand-in for Unity's navigation API (UnityEngine.AI.NavMeshAgent): an enabled agent is on the NavMesh and walks straight to its destination.
namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        Vector3 _destination;
        bool _hasDestination;

        public float speed { get; set; } = 3.5f;
        public float angularSpeed { get; set; } = 120f;
        public float acceleration { get; set; } = 8f;
        public float stoppingDistance { get; set; }
        public bool isStopped { get; set; }
        public bool updateRotation { get; set; } = true;
        public bool autoTraverseOffMeshLink { get; set; } = true;
        public int areaMask { get; set; } = -1;
        public Vector3 velocity { get; set; }
        public bool isOnNavMesh { get { return isActiveAndEnabled; } }

        public Vector3 destination
        {
            get { return _hasDestination ? _destination : transform.position; }
            set { SetDestination(value); }
        }
        /// <summary>The straight-line distance left to the destination; 0 when there is none.</summary>
        public float remainingDistance { get { return _hasDestination ? Vector3.Distance(transform.position, _destination) : 0f; } }

        public bool SetDestination(Vector3 target)
        {
            if (!isOnNavMesh)
            {
                Debug.LogError("\"SetDestination\" can only be called on an active agent that has been placed on a NavMesh.");
                return false;
            }
            _destination = target;
            _hasDestination = true;
            return true;
        }
        [System.Obsolete("Set NavMeshAgent.isStopped to true instead.")] public void Stop() { isStopped = true; }
        [System.Obsolete("Set NavMeshAgent.isStopped to false instead.")] public void Resume() { isStopped = false; }

        /// <summary>
        /// Unity's agent follows a path planned over the NavMesh, speeds up by acceleration and
        /// turns by angularSpeed. This stub moves in a straight line at full speed, turns at once,
        /// and ignores areaMask.
        /// </summary>
        internal override void OnEngineFrame()
        {
            if (!_hasDestination || isStopped) { velocity = Vector3.zero; return; }
            Vector3 pos = transform.position;
            Vector3 to = _destination - pos;
            float dist = to.magnitude;
            float left = dist - stoppingDistance;
            if (left <= 0f || speed <= 0f || Time.deltaTime <= 0f) { velocity = Vector3.zero; return; }
            Vector3 dir = to / dist;
            transform.position = pos + dir * Mathf.Min(speed * Time.deltaTime, left);
            velocity = dir * speed;
            Vector3 flat = new Vector3(dir.x, 0f, dir.z);
            if (updateRotation && flat.sqrMagnitude > 1e-8f) transform.rotation = Quaternion.LookRotation(flat);
        }
    }
}
