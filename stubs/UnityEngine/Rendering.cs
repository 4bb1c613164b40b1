// Stand-in for Unity's renderers, materials, shaders and gizmos: they hold their state; nothing is drawn.
namespace UnityEngine
{
	public class Renderer : Component
	{
		[SerializeField]
		private bool m_Enabled = true;

		[SerializeField]
		private Material m_Material;

		public bool enabled
		{
			get { return m_Enabled; }
			set { m_Enabled = value; }
		}

		public Material sharedMaterial
		{
			get { return m_Material; }
			set { m_Material = value; }
		}

		/// <summary>The renderer's own material: the first read copies the shared one, as Unity does.</summary>
		public Material material
		{
			get
			{
				if (m_Material != null && !m_Material.instanced)
				{
					m_Material = new Material(m_Material) { instanced = true };
				}
				return m_Material;
			}
			set { m_Material = value; }
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class LineRenderer : Renderer
	{
		[SerializeField]
		private Vector3[] m_Positions = { Vector3.zero, new Vector3(0f, 0f, 1f) };

		public void SetPosition(int index, Vector3 position)
		{
			m_Positions[index] = position;
		}

		public Vector3 GetPosition(int index)
		{
			return m_Positions[index];
		}
	}

	public class Material : Object
	{
		[SerializeField]
		private Color m_Color = Color.white;

		[SerializeField]
		private Texture m_MainTex;

		/// <summary>A renderer's own copy, made by Renderer.material.</summary>
		internal bool instanced;

		public Material(Shader shader)
		{
			name = shader.name;
		}

		public Material(Material source)
		{
			name = source.name;
			m_Color = source.m_Color;
			m_MainTex = source.m_MainTex;
		}

		public Color color
		{
			get { return m_Color; }
			set { m_Color = value; }
		}

		public Texture mainTexture
		{
			get { return m_MainTex; }
			set { m_MainTex = value; }
		}
	}

	public sealed class Shader : Object
	{
		/// <summary>The shader of that name; every name is there, as nothing is drawn.</summary>
		public static Shader Find(string name)
		{
			return new Shader { name = name };
		}
	}

	/// <summary>The editor's scene-view drawing: nothing is drawn here.</summary>
	public static class Gizmos
	{
		public static Color color { get; set; }

		public static void DrawCube(Vector3 center, Vector3 size)
		{
		}
	}
}
