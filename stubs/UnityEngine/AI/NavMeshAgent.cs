// Stand-in for Unity's NavMeshAgent: with no navigation mesh here, the whole world is walkable and
// the path to the destination is a straight line, followed at the agent's speed each frame.
namespace UnityEngine.AI
{
	public class NavMeshAgent : Behaviour
	{
		[SerializeField]
		private float m_Speed = 3.5f;

		[SerializeField]
		private float m_StoppingDistance;

		[SerializeField]
		private int m_WalkableMask = -1;

		[SerializeField]
		private ObstacleAvoidanceType m_ObstacleAvoidanceType = ObstacleAvoidanceType.HighQualityObstacleAvoidance;

		private Vector3 destination;
		private bool hasPath;
		private Vector3 position;

		public float speed
		{
			get { return m_Speed; }
			set { m_Speed = value; }
		}

		public float stoppingDistance
		{
			get { return m_StoppingDistance; }
			set { m_StoppingDistance = value; }
		}

		public int areaMask
		{
			get { return m_WalkableMask; }
			set { m_WalkableMask = value; }
		}

		public ObstacleAvoidanceType obstacleAvoidanceType
		{
			get { return m_ObstacleAvoidanceType; }
			set { m_ObstacleAvoidanceType = value; }
		}

		/// <summary>Whether the agent moves its transform; when not, the caller moves it and sets nextPosition.</summary>
		public bool updatePosition { get; set; } = true;

		public bool updateRotation { get; set; } = true;

		/// <summary>An enabled agent stands on the world-wide mesh.</summary>
		public bool isOnNavMesh
		{
			get { return isActiveAndEnabled; }
		}

		/// <summary>The agent's simulated position.</summary>
		public Vector3 nextPosition
		{
			get { return position; }
			set { position = value; }
		}

		/// <summary>Toward the destination at full speed, or zero within the stopping distance.</summary>
		public Vector3 desiredVelocity
		{
			get
			{
				Vector3 way = destination - position;
				return !hasPath || way.magnitude <= m_StoppingDistance ? Vector3.zero : way.normalized * m_Speed;
			}
		}

		public bool SetDestination(Vector3 target)
		{
			if (!isOnNavMesh)
			{
				return false;
			}
			destination = target;
			hasPath = true;
			return true;
		}

		private void OnEnable()
		{
			position = transform.position;
		}

		private void Update()
		{
			Vector3 velocity = desiredVelocity;
			if (velocity != Vector3.zero)
			{
				float left = (destination - position).magnitude - m_StoppingDistance;
				position += velocity.normalized * System.Math.Min(m_Speed * Time.deltaTime, left);
			}
			if (updatePosition)
			{
				transform.position = position;
			}
		}
	}

	public enum ObstacleAvoidanceType
	{
		NoObstacleAvoidance, LowQualityObstacleAvoidance, MedQualityObstacleAvoidance, GoodQualityObstacleAvoidance, HighQualityObstacleAvoidance
	}
}
