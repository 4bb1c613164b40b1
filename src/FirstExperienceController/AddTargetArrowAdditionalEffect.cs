/*
 * Shows a target arrow for as long as a tutorial step runs. InitEffect finds the carrier, then has
 * TargetArrow.SpawnTargetArrow build an arrow toward target with the offset and settings.
 * FinishEffect destroys that arrow's GameObject.
 */
using UnityEngine;


namespace FirstExperienceController
{
    [RequireComponent(typeof(TutorialStep))]
    public class AddTargetArrowAdditionalEffect : AdditionalEffect
    {
        [SerializeField] Transform target;
        [SerializeField] float spawnDelay = 0;

        /// <summary>
        /// Cached across InitEffect calls, so the Player lookup runs again only while this is still
        /// null.
        /// </summary>
        Transform arrowCarrier;

        TargetArrow targetArrow;

        [SerializeField] TargetArrowSettings firstPassSettings;
        [SerializeField] Vector3 carrierOffset = Vector3.zero;


        public override void InitEffect()
        {
            base.InitEffect();
            // The carrier has to be resolved before SpawnArrow, which checks arrowCarrier.
            InitParams();
            
            SpawnArrow();
        }

        public override void FinishEffect()
        {
            // Base finishing runs before the arrow is destroyed.
            base.FinishEffect();
            FlushArrow();
        }

        void InitParams()
        {
            if (arrowCarrier == null)
            {
                // The arrow is carried by the object tagged Player; without one, or without a
                // target, no arrow spawns.
                var player = GameObject.FindGameObjectWithTag("Player");
                if (player != null)
                {
                    arrowCarrier = player.transform;
                }
            }
        }


        void SpawnArrow()
        {
            if (target != null && arrowCarrier != null)
            {
                targetArrow = TargetArrow.SpawnTargetArrow(target, arrowCarrier, carrierOffset, firstPassSettings);
            }
        }

        void FlushArrow()
        {
            // targetArrow stays null when spawning was skipped, so FinishEffect then does nothing.
            if (targetArrow != null)
                Destroy(targetArrow.gameObject);
        }
    }
}
