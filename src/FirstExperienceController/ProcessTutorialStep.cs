/*
 * Tutorial step driven by a progress value that other components on the object raise. Starting the
 * step resets progress and creates the progress bar. Each unpaused frame clamps progress to
 * 0..maxProgress and shows it offset by startingProgress. It also hides the skip button once
 * progress is above zero, and finishes after progress has stayed at the maximum longer than
 * endTime seconds. Completing the step clears the bar.
 */
using UnityEngine;

namespace FirstExperienceController
{
    public class ProcessTutorialStep : TutorialStep
    {
        private ProgressPanelSlider progressSlider;
        [SerializeField]
        Vector2 progressBarPosition = Vector2.zero;
        [SerializeField]
        Vector3 progressBarSize = Vector3.zero;
        [SerializeField]
        float startingProgress;
        [SerializeField]
        bool allSameSize;

        float progress = 0;
        [SerializeField] float endTime;
        float currentEndTime;

        [SerializeField] TutorialStepEndingMark doneMark = TutorialStepEndingMark.straight;

        public float maxProgress = 1;

        public float Progress
        {
            get
            {
                return progress;
            }
            // Writes made while paused are dropped, so changers cannot advance a paused step.
            set
            {
                if (!paused)
                {
                    progress = value;
                }
            }
        }

        public override void StartStep()
        {
            base.StartStep();
            InitStep();
        }

        public override void CompleteStep()
        {
            FlushStep();
            base.CompleteStep();
        }

        public override void PauseStep()
        {
            base.PauseStep();
        }

        public override void ResumeStep()
        {
            base.ResumeStep();
            if (progressSlider != null)
            {
                progressSlider.gameObject.SetActive(true);
            }
        }

        void InitStep()
        {
            Progress = 0;
            progressSlider = tutorialUI.AddProgressBar(startingProgress, progressBarPosition.x, progressBarPosition.y, progressBarSize, allSameSize);
            currentEndTime = 0;
            // Runs one frame's update at once so the new bar shows its value immediately;
            // progressSlider must already be set here, because Update reads it.
            Update();
        }

        void FlushStep()
        {
            tutorialUI.ClearProgressBar();
            // Set to null so that a later ResumeStep has no bar to reactivate.
            progressSlider = null;
        }

        void Update()
        {
            if (!paused)
            {
                Progress = Mathf.Clamp(Progress, 0, maxProgress);
                progressSlider.Progress = Progress + startingProgress;
                if (Progress > 0)
                {
                    tutorialUI.DeactivateSkipButton();
                }
                if (Progress >= maxProgress)
                {
                    // The timer is reset only in InitStep, so time spent at the maximum adds up
                    // across the whole step.
                    currentEndTime += Time.deltaTime;
                    if (currentEndTime > endTime)
                    {
                        FinishStep(doneMark);
                    }
                }
            }
        }
    }
}
