/*
 * Holds the transition settings for an accordion group: whether its sections change instantly or
 * tween, and the tween duration, which defaults to 0.3. Both are serialized fields with plain
 * read-write properties.
 */
using UnityEngine.Events;

namespace UnityEngine.UI.Extensions
{
    [RequireComponent(typeof(VerticalLayoutGroup), typeof(ContentSizeFitter), typeof(ToggleGroup))]
    [AddComponentMenu("UI/Extensions/Accordion/Accordion Group")]
    public class Accordion : MonoBehaviour
    {
        [SerializeField]
        private Transition m_Transition = Transition.Instant;
        [SerializeField]
        private float m_TransitionDuration = 0.3f;

        public enum Transition
        {
            Instant = 0,
            Tween = 1

        }

        public Transition transition
        {
            get
            {
                return m_Transition;
            }
            set
            {
                m_Transition = value;
            }
        }

        /// <summary>
        /// There is no clamping, so any value, including zero or a negative one, is stored as
        /// given.
        /// </summary>
        public float transitionDuration
        {
            get
            {
                return this.m_TransitionDuration;
            }
            set
            {
                m_TransitionDuration = value;

            }
        }
    }
}
