/*
 * Drives the hero's animation, particles and sound for Izanami. The cast raises the MultiShot
 * animator flag and shows a summon particle. Each launch replays the Launch clip with a sound, and
 * the end of the skill clears the animator flags and goes back to Move.
 */
using UnityEngine;

namespace HeroSkills
{
    public class IzanamiVisual : ICasteableVisual, ILaunchVisual, IFinishVisual, ISkillVisual
    {
        private Ryunosuke heroVisual;
        //ref
        private IzanamiSettings settings;
        private SoundManager soundManager;

        private Transform izanamiSummonTransform;

        public IzanamiVisual( Ryunosuke heroVisual, IzanamiSettings settings, SoundManager soundManager)
        {
            this.heroVisual = heroVisual;
            this.soundManager = soundManager;
            this.settings = settings;
        }
        public void BeginCast(SkillData skillData)
        {
            heroVisual.anim.SetBool("MultiShot", true);
            // Spawned 0.3 units above the hero and kept in a field so EndCast can return it to the
            // pool, which means BeginCast has to run first.
            izanamiSummonTransform = heroVisual.spawnPool.Spawn(settings.summonParticle, heroVisual.myTransform.position + (Vector3.up * 0.3f), Quaternion.identity);
            soundManager.PlayEvent(SoundManager.SoundType.RyunosukeIzanamiNoKeshinSummon, heroVisual.myTransform.position);
        }

        public void EndCast(SkillData skillData)
        {
            heroVisual.spawnPool.Despawn(izanamiSummonTransform);
            // Cleared so the field never points at an instance the pool has taken back.
            izanamiSummonTransform = null;
        }

        public void BeginLaunch(SkillData skillData)
        {
            // The LaunchSpeed parameter is set before the Launch state is restarted, so the
            // restarted clip plays at 1.6.
            heroVisual.anim.SetFloat("LaunchSpeed", 1.6f);
            heroVisual.anim.Play("Launch");
            
            soundManager.PlayOneShotSound(SoundManager.SoundType.RyunosukeIzanamiNoKeshinLaunch, heroVisual.myTransform.position);
        }

        public void EndLaunch()
        {
        }

        public void EndSkill()
        {
            heroVisual.anim.SetBool("MultiShot", false);
            heroVisual.anim.SetBool("HaveBall", false);
            heroVisual.anim.Play("Move");
        }
    }
}
