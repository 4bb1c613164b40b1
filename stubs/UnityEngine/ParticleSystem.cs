// Stand-in for Unity's ParticleSystem: its main module's duration; nothing is drawn.
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		[SerializeField]
		private float m_Duration = 5f;

		public MainModule main
		{
			get { return new MainModule(this); }
		}

		public struct MainModule
		{
			private readonly ParticleSystem system;

			internal MainModule(ParticleSystem system)
			{
				this.system = system;
			}

			/// <summary>The length of one cycle in seconds.</summary>
			public float duration
			{
				get { return system.m_Duration; }
				set { system.m_Duration = value; }
			}
		}
	}
}
