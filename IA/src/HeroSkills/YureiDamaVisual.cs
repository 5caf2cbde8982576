namespace HeroSkills
{
    using UnityEngine;

    /// <summary>
    /// Implements the visual functions for the YureiDamaController.
    /// </summary>
    public class YureiDamaVisual : ICasteableVisual, ILaunchVisual, IFinishVisual, ISkillVisual
    {
        /// <summary>
        /// Reference to the hero visual controller.
        /// </summary>
        private Ryunosuke heroVisual;

        /// <summary>
        /// Reference to the Soundmanager, who plays the skill sounds.
        /// </summary>
        private SoundManager soundManager;

        /// <summary>
        /// Constructor for the Visual part of the Yurei Dama skill.
        /// </summary>
        /// <param name="heroVisual">Reference to the Ryunosuke visual class.</param>
        /// <param name="soundManager">Reference to the sound manager class.</param>
        public YureiDamaVisual(Ryunosuke heroVisual, SoundManager soundManager)
        {
            this.heroVisual = heroVisual;
            this.soundManager = soundManager;
        }

        /// <summary>
        /// Play the casting animation and effects if any.
        /// </summary>
        public void BeginCast(SkillData skillData)
        {
            // Starts from IdleBall and raises Clone. EndSkill lowers Clone again, so the two must
            // stay paired.
            heroVisual.anim.Play("IdleBall");
            heroVisual.anim.SetBool("Clone", true);
            // soundManager may be null. The sound is then skipped while the animation still plays.
            if (soundManager != null)
                soundManager.PlayEvent(SoundManager.SoundType.RyunosukeYureiDama, heroVisual.myTransform.position, string.Empty);
        }

        /// <summary>
        /// The animation at the end of the skill casting, play at the end of the animation time.
        /// </summary>
        public void EndCast(SkillData skillData)
        {
        }

        /// <summary>
        /// Begin the animation or the effect for the visual. Used to wait so the effects are sincronized.
        /// </summary>
        /// <param name="skillData"></param>
        public void BeginLaunch(SkillData skillData)
        {
        }

        /// <summary>
        /// Ends the launching visual effect. Called at the end of the skill by the base class skillAction.
        /// </summary>
        public void EndLaunch()
        {
            // The launch sound plays at the hero's position when the launch visual ends, and only
            // if a sound manager exists.
            if (soundManager != null)
            {
                soundManager.PlayOneShotSound(SoundManager.SoundType.RyunosukeYureiDamaLaunch, heroVisual.myTransform.position, string.Empty, string.Empty);
            }
        }

        public void EndSkill()
        {
            // Clears the Clone flag raised in BeginCast and returns the animator to normal.
            heroVisual.anim.SetBool("Clone", false);
        }
    }
}
