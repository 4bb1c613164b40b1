// Stand-in for Unity's Rigidbody: no physics engine; at each fixed step StandIn.PhysicsWorld moves
// a body that is not kinematic by its velocity, with gravity when it uses gravity.
namespace UnityEngine
{
	public class Rigidbody : Component
	{
		[SerializeField]
		private bool m_UseGravity = true;

		[SerializeField]
		private bool m_IsKinematic;

		public Vector3 velocity { get; set; }

		public bool useGravity
		{
			get { return m_UseGravity; }
			set { m_UseGravity = value; }
		}

		public bool isKinematic
		{
			get { return m_IsKinematic; }
			set { m_IsKinematic = value; }
		}
	}
}
