// Stand-in for Unity's Animator and its state machine: it keeps its parameters, controller and
// current states, and finds humanoid bones by name. With no clip or controller data here, the host
// raises the state-machine behaviours' callbacks (StandIn.AnimatorStates); OnStateUpdate follows
// each frame while a state is entered.
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		[SerializeField]
		private RuntimeAnimatorController m_Controller;

		private readonly Dictionary<int, object> parameters = new Dictionary<int, object>();
		private readonly Dictionary<int, AnimatorStateInfo> states = new Dictionary<int, AnimatorStateInfo>();
		private readonly Dictionary<int, Vector3> ikPositions = new Dictionary<int, Vector3>();
		private readonly Dictionary<int, float> ikWeights = new Dictionary<int, float>();

		/// <summary>This animator's own copies of its controller's behaviours, by state name.</summary>
		private List<KeyValuePair<string, StateMachineBehaviour>> behaviours;

		/// <summary>The layers whose state the host has entered and not yet exited.</summary>
		internal readonly HashSet<int> entered = new HashSet<int>();

		public float speed { get; set; } = 1f;

		public RuntimeAnimatorController runtimeAnimatorController
		{
			get { return m_Controller; }
			set
			{
				m_Controller = value;
				behaviours = null;
				parameters.Clear();
				states.Clear();
				entered.Clear();
			}
		}

		/// <summary>A humanoid rig: the hierarchy has the Hips bone.</summary>
		public bool isHuman
		{
			get { return GetBoneTransform(HumanBodyBones.Hips) != null; }
		}

		/// <summary>Unity's id of a parameter or state name: the CRC-32 of the name.</summary>
		public static int StringToHash(string name)
		{
			uint crc = 0xFFFFFFFF;
			foreach (byte b in Encoding.UTF8.GetBytes(name))
			{
				crc ^= b;
				for (int k = 0; k < 8; k++)
				{
					crc = (crc >> 1) ^ (0xEDB88320 & (uint)-(int)(crc & 1));
				}
			}
			return (int)~crc;
		}

		public void SetFloat(string name, float value)
		{
			SetFloat(StringToHash(name), value);
		}

		public void SetFloat(int id, float value)
		{
			parameters[id] = value;
		}

		public float GetFloat(string name)
		{
			object value;
			return parameters.TryGetValue(StringToHash(name), out value) && value is float ? (float)value : 0f;
		}

		public bool GetBool(string name)
		{
			object value;
			return parameters.TryGetValue(StringToHash(name), out value) && value is bool && (bool)value;
		}

		public void SetBool(string name, bool value)
		{
			SetBool(StringToHash(name), value);
		}

		public void SetBool(int id, bool value)
		{
			parameters[id] = value;
		}

		public void SetInteger(string name, int value)
		{
			parameters[StringToHash(name)] = value;
		}

		/// <summary>Sets the trigger, which stays set until a transition consumes it; there are none here.</summary>
		public void SetTrigger(string name)
		{
			SetTrigger(StringToHash(name));
		}

		public void SetTrigger(int id)
		{
			parameters[id] = true;
		}

		/// <summary>Records the state as the layer's current one, at the given normalized time.</summary>
		public void Play(string stateName, int layer = -1, float normalizedTime = 0f)
		{
			states[Math.Max(layer, 0)] = new AnimatorStateInfo(stateName, normalizedTime);
		}

		/// <summary>The layer's current state; its time runs as if each clip lasted a second.</summary>
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			AnimatorStateInfo info;
			states.TryGetValue(layerIndex, out info);
			return info;
		}

		public T GetBehaviour<T>() where T : StateMachineBehaviour
		{
			foreach (KeyValuePair<string, StateMachineBehaviour> b in Behaviours)
			{
				if (b.Value is T)
				{
					return (T)b.Value;
				}
			}
			return null;
		}

		/// <summary>The descendant (or this object) named after the bone, as the scene names a humanoid rig's bones.</summary>
		public Transform GetBoneTransform(HumanBodyBones humanBoneId)
		{
			if (humanBoneId < 0 || humanBoneId >= HumanBodyBones.LastBone)
			{
				throw new IndexOutOfRangeException("humanBoneId must be between 0 and " + HumanBodyBones.LastBone);
			}
			return FindBone(transform, humanBoneId.ToString());
		}

		/// <summary>The goal's position set this frame, or else its bone's position.</summary>
		public Vector3 GetIKPosition(AvatarIKGoal goal)
		{
			Vector3 position;
			if (ikPositions.TryGetValue((int)goal, out position))
			{
				return position;
			}
			Transform bone = FindBone(transform, goal.ToString());
			return bone != null ? bone.position : transform.position;
		}

		public void SetIKPosition(AvatarIKGoal goal, Vector3 goalPosition)
		{
			ikPositions[(int)goal] = goalPosition;
		}

		public void SetIKPositionWeight(AvatarIKGoal goal, float value)
		{
			ikWeights[(int)goal] = value;
		}

		internal List<KeyValuePair<string, StateMachineBehaviour>> Behaviours
		{
			get
			{
				if (behaviours == null)
				{
					behaviours = new List<KeyValuePair<string, StateMachineBehaviour>>();
					if (m_Controller != null)
					{
						foreach (KeyValuePair<string, StateMachineBehaviour> b in m_Controller.behaviours)
						{
							behaviours.Add(new KeyValuePair<string, StateMachineBehaviour>(b.Key, b.Value.Copy()));
						}
					}
				}
				return behaviours;
			}
		}

		/// <summary>The animator's update, which the engine runs each frame: the states' time runs; OnStateUpdate for the entered states; IK goals last one frame.</summary>
		private void Update()
		{
			foreach (int layer in new List<int>(states.Keys))
			{
				states[layer] = new AnimatorStateInfo(states[layer].name, states[layer].normalizedTime + Time.deltaTime * speed);
			}
			foreach (int layer in new List<int>(entered))
			{
				AnimatorStateInfo info = GetCurrentAnimatorStateInfo(layer);
				foreach (KeyValuePair<string, StateMachineBehaviour> b in Behaviours.ToArray())
				{
					if (b.Key == info.name && entered.Contains(layer))
					{
						b.Value.OnStateUpdate(this, info, layer);
					}
				}
			}
			ikPositions.Clear();
			ikWeights.Clear();
		}

		/// <summary>As in Unity, an animator whose object is switched off starts again from its default state (none here).</summary>
		private void OnDisable()
		{
			states.Clear();
		}

		private static Transform FindBone(Transform t, string name)
		{
			if (t.name == name)
			{
				return t;
			}
			for (int i = 0; i < t.childCount; i++)
			{
				Transform found = FindBone(t.GetChild(i), name);
				if (found != null)
				{
					return found;
				}
			}
			return null;
		}
	}

	/// <summary>A layer's state: its name and how far it has played.</summary>
	public struct AnimatorStateInfo
	{
		internal readonly string name;

		private readonly float time;

		internal AnimatorStateInfo(string name, float normalizedTime)
		{
			this.name = name;
			time = normalizedTime;
		}

		public float normalizedTime
		{
			get { return time; }
		}

		/// <summary>Matches the state's name, alone or after its layer's name ("Base Layer.Idle").</summary>
		public bool IsName(string name)
		{
			return this.name != null && (name == this.name || name.EndsWith("." + this.name, StringComparison.Ordinal));
		}
	}

	/// <summary>The controller asset: its states' behaviours, of which each Animator gets its own copies.</summary>
	public class RuntimeAnimatorController : Object
	{
		internal readonly List<KeyValuePair<string, StateMachineBehaviour>> behaviours = new List<KeyValuePair<string, StateMachineBehaviour>>();

		/// <summary>Builds the asset as the editor would: the name and, for each state that has them, its behaviours.</summary>
		public RuntimeAnimatorController(string name, params (string state, StateMachineBehaviour behaviour)[] states)
		{
			this.name = name;
			foreach ((string state, StateMachineBehaviour behaviour) in states)
			{
				behaviours.Add(new KeyValuePair<string, StateMachineBehaviour>(state, behaviour));
			}
		}
	}

	public abstract class StateMachineBehaviour : ScriptableObject
	{
		public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }

		public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }

		public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }

		internal StateMachineBehaviour Copy()
		{
			return (StateMachineBehaviour)MemberwiseClone();
		}
	}

	/// <summary>The legacy Animation component; with no clip data, a played animation keeps playing.</summary>
	public class Animation : Behaviour
	{
		public bool isPlaying { get; private set; }

		public bool Play()
		{
			isPlaying = isActiveAndEnabled;
			return isPlaying;
		}
	}

	public enum HumanBodyBones
	{
		Hips, LeftUpperLeg, RightUpperLeg, LeftLowerLeg, RightLowerLeg, LeftFoot, RightFoot, Spine, Chest, Neck, Head,
		LeftShoulder, RightShoulder, LeftUpperArm, RightUpperArm, LeftLowerArm, RightLowerArm, LeftHand, RightHand,
		LeftToes, RightToes, LeftEye, RightEye, Jaw,
		LeftThumbProximal, LeftThumbIntermediate, LeftThumbDistal, LeftIndexProximal, LeftIndexIntermediate, LeftIndexDistal,
		LeftMiddleProximal, LeftMiddleIntermediate, LeftMiddleDistal, LeftRingProximal, LeftRingIntermediate, LeftRingDistal,
		LeftLittleProximal, LeftLittleIntermediate, LeftLittleDistal,
		RightThumbProximal, RightThumbIntermediate, RightThumbDistal, RightIndexProximal, RightIndexIntermediate, RightIndexDistal,
		RightMiddleProximal, RightMiddleIntermediate, RightMiddleDistal, RightRingProximal, RightRingIntermediate, RightRingDistal,
		RightLittleProximal, RightLittleIntermediate, RightLittleDistal, UpperChest, LastBone
	}

	public enum AvatarIKGoal
	{
		LeftFoot, RightFoot, LeftHand, RightHand
	}
}
