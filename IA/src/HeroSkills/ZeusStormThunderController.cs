/*
 * Pooled thunder strike. After base initialisation, its box collider is switched off and
 * StartEffect plays the aim marker. FinishAction plays the strike sound and particles, then
 * queries the collider's box for overlaps by hand. Any overlapped collider on the player-body
 * layer whose parent hero is the local player and on another team is stunned with the settings'
 * stun values. FinishVisualEffect returns the object to the pool after 1.5 seconds.
 */
using PathologicalGames;
using UnityEngine;
using UnityEngine.Networking;
using HeroSkills;

namespace HeroSkills
{
public class ZeusStormThunderController : SkillsNature, IController
{
    [SerializeField]
    [Tooltip("Efecto que indica el lugar donde caerá el rayo")]
    private ParticleSystem aimEffect;
    [SerializeField]
    [Tooltip("Referencias del efecto de partículas del rayo")]
    private ParticleSystem thunderEffect;

    private ZeusStormSettings settings;

    private BoxCollider boxcollider;

    public void Initialize(SkillData skillData, ZeusStormSettings settings, HeroCharacter heroCharacter, SpawnPool spawnPool, SoundManager soundManager)
    {
        Initialize(skillData, heroCharacter, soundManager, spawnPool);

        boxcollider = GetComponent<BoxCollider>();
        this.settings = settings;

        // With the collider disabled it produces no physics contacts of its own. Its center and
        // size only define the box that FinishAction queries.
        boxcollider.enabled = false;
    }

    public void StartEffect(SkillData skillData)
    {
        aimEffect.Play();
    }

    public void FinishAction(SkillData skillData)
    {

        SoundManager.Instance.PlayOneShotSound(SoundManager.SoundType.KorbanZeusThunder, transform.position, string.Empty, string.Empty);

        thunderEffect.Play();

        // OverlapBox takes half extents, hence size / 2. The query box is axis-aligned and uses
        // center and size as world values, without the transform's rotation or scale.
        Collider[] collider = Physics.OverlapBox(boxcollider.transform.position + boxcollider.center, boxcollider.size / 2);

        for (int i = 0; i < collider.Length; i++)
        {
            // The layer index is compared directly with playerBodyMask, so that setting must hold
            // a layer number and not a bit mask.
            if (collider[i].gameObject.layer == gameSettings.HeroSettings.playerBodyMask)
            {
                HeroCharacter victim = collider[i].transform.parent.GetComponent<HeroCharacter>();

                // Only the locally owned hero applies the stun to itself, so each client stuns its
                // own player. Heroes on the caster's team are skipped.
                if(victim.heroNetwork.isLocalPlayer && skillNatureParameters.team!=victim.GetTeam()) victim.heroCondition.StateManager.EnableStun(settings.stunBlockable, settings.stunRemovable, settings.stunTime, true, null);
            }
        }
    }

    public void FinishVisualEffect(SkillData skillData)
    {
        spawnPool.Despawn(transform, 1.5f);
    }

    public void Accept(IControllerVisitor iControllerVisitor, SkillData skillData)
    {
        iControllerVisitor.Visit(this, skillData);
    }
}
}
