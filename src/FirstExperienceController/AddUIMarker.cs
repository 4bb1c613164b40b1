/*
 * Shows a colored UI marker on a target transform during a tutorial step once a delay has passed,
 * and destroys it when the effect finishes. InitEffect and the per-frame Update both advance the
 * delay and spawn the marker once it is ready; markerShown keeps a single marker and tells
 * FlushMarker there is one to destroy.
 */
using UnityEngine;

namespace FirstExperienceController
{
    public class AddUIMarker : AdditionalEffect
    {
        UIMarker.UITargetMarker marker;
        TutorialStep step;
        TutorialUI tutorialUI;

        [SerializeField] Transform target;
        [SerializeField] UIMarker.UITargerMarkerColor color;
        [SerializeField] float showTime;
        [SerializeField] float reduceDistanceAmount = 10;

        float currentShowTime = 0;

        bool ready = false;

        bool markerShown = false;

        public override void InitEffect()
        {
            base.InitEffect();
            InitParams();
            UpdateReady();

            // With showTime 0 the first UpdateReady already sets ready, so the marker appears
            // during InitEffect rather than on a later frame.
            if(ready)
                SpawnMarker();
        }

        public override void FinishEffect()
        {
            base.FinishEffect();
            FlushMarker();
        }

        void Update()
        {
            if (!paused && !markerShown)
            {
                UpdateReady();
                if(ready)
                    SpawnMarker();
            }
        }

        void InitParams()
        {
            if(step == null)
            {
                step = GetComponent<TutorialStep>();
                tutorialUI = step.tutorialUI;
            }
        }

        void SpawnMarker()
        {
            // Without a tutorialUI nothing spawns, and Update retries on later unpaused frames.
            if (!markerShown && tutorialUI != null)
            {
                marker = UIMarker.UITargetMarker.SpawnMarker(tutorialUI.Fade, target, reduceDistanceAmount, color);
                markerShown = true;
            }
        }

        void FlushMarker()
        {
            if(markerShown)
            {
                Destroy(marker.gameObject);
                markerShown = false;
            }
        }

        void UpdateReady()
        {
            // Example: showTime 2 at 60 fps needs about 120 unpaused frames; the call that reaches
            // 2 only adds time, and the next call sets ready.
            if(currentShowTime >= showTime)
            {
                ready = true;
            }
            else
            {
                currentShowTime += Time.deltaTime;
            }
        }
    }
}
