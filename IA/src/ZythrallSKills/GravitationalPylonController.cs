/*
 * Pooled pylon that pulls enemy heroes toward itself. Initialize runs the base setup, computes the
 * pull force (raised by talent build1), caches the enemy list and sets initFixedUpdate, so
 * FixedUpdate pulls from the next physics step, independent of StartEffect. StartEffect starts the
 * idle sound, the magnet objects, one of two particle looks and a looping impact animation.
 * FinishAction stops the pull and, with talent build2, stuns enemies inside the stun collider's
 * sphere. FinishVisualEffect stops the sound and the loop, plays a destruction look and despawns,
 * relying on StartEffect having started impactAnimationRoutine.
 */
using UnityEngine;
using System.Collections;
using HeroSkills;

namespace ZythrallSKills
{
	public class GravitationalPylonController : SkillsNature, IController
	{
		public Animator anim;

		[Tooltip("Cada cuánto hace la animación de impact")]
		public float impactTime;

		public ParticleSystem normalDestruction;
		public ParticleSystem specialDestruction;
		public ParticleSystem normalImanEffect;
		public ParticleSystem talentImanEffect;

		public GameObject outerIman;
		public GameObject innerIman;

		public SphereCollider talentStunCollider;

		private GravitationalPylonSettings settings;
		private float atractionForce;

		private bool initFixedUpdate;

		private FMOD.Studio.EventInstance gravitationalPylonIdleSound;

		private HeroCharacter[] gravitationalPylonEnemys;

		private Coroutine impactAnimationRoutine;

		public void Initialize(SkillData skillData, HeroCharacter heroCharacter, GravitationalPylonSettings settings,
		                       SoundManager soundManager, PathologicalGames.SpawnPool spawnPool)
		{
			Initialize(skillData, heroCharacter, soundManager, spawnPool);

			this.settings = settings;

			// The collider stays disabled; TalentStunEnemyHeroes only reads its center and radius
			// for an overlap query.
			talentStunCollider.enabled = false;

			this.atractionForce = settings.atractionForce;
			if(this.talentManager.build1BasicDefensive)
			{
				// Adds a fraction of the base force: a base of 100 with atractionIncrease 0.5
				// gives 150.
				this.atractionForce += (atractionForce * settings.atractionIncrease);
			}

			this.gravitationalPylonEnemys = match.GetEnemies(skillNatureParameters.team);

			initFixedUpdate = true;
		}
		
		public void StartEffect(SkillData skillData)
		{
			if(this.soundManager != null)
			{
				this.gravitationalPylonIdleSound = this.soundManager.PlayEvent(SoundManager.SoundType.ZythrallGravitationalPylonIdle, myTransform.position);
			}

			this.innerIman.SetActive(true);
			this.outerIman.SetActive(true);

			if(this.talentManager.build1BasicDefensive)
			{
				this.talentImanEffect.Play();
				// Only one of the two magnet particle looks stays visible, chosen by the same
				// talent flag as the force bonus.
				this.normalImanEffect.gameObject.SetActive(false);
			}
			else
			{
				this.normalImanEffect.Play();
				this.talentImanEffect.gameObject.SetActive(false);
			}

			this.impactAnimationRoutine = StartCoroutine(SetImpactsAnimation());
		}

		public void FinishAction(SkillData skillData)
		{
			initFixedUpdate = false;

			if(this.talentManager.build2BasicDefensive)
			{
				TalentStunEnemyHeroes();
			}
		}
		
		public void FinishVisualEffect(SkillData skillData)
		{
			if(this.soundManager != null)
			{
				this.soundManager.StopEvent(this.gravitationalPylonIdleSound, true);
				this.soundManager.PlayOneShotSound(SoundManager.SoundType.ZythrallGravitationalPylonOut, myTransform.position);
			}

			this.talentImanEffect.Stop();
			this.normalImanEffect.Stop();

			if(this.talentManager.build2BasicDefensive)
			{
				this.specialDestruction.Play();
				this.normalDestruction.gameObject.SetActive(false);
			}
			else
			{
				this.normalDestruction.Play();
				this.specialDestruction.gameObject.SetActive(false);
			}

			StopCoroutine(impactAnimationRoutine);

			// Despawn waits 5 seconds, leaving time for the destruction particles started above.
			this.spawnPool.Despawn(myTransform, 5);

			this.innerIman.SetActive(false);
			this.outerIman.SetActive(false);
		}
		
		private void FixedUpdate()
		{
			if(initFixedUpdate){
				AttractEnemys ();
			}
		}

		private IEnumerator SetImpactsAnimation()
		{
			while(true)
			{
				anim.SetTrigger("activeImpact");
				// Retriggers the impact animation every impactTime seconds until
				// FinishVisualEffect stops this coroutine.
				yield return SyncClock.Instance.WaitForRealSeconds(this.impactTime);
			}
		}

		private void TalentStunEnemyHeroes()
		{
			Collider[] colliders = Physics.OverlapSphere(talentStunCollider.transform.position + talentStunCollider.center, talentStunCollider.radius);

			for(int i = 0; i < colliders.Length; i++)
			{
				if(colliders[i].gameObject.layer == gameSettings.HeroSettings.playerBodyMask)
				{
					HeroCharacter heroCharacter = colliders[i].transform.parent.GetComponent<HeroCharacter>();
					// Only a hero that this client controls and that is on another team is
					// stunned, so each client stuns just its own hero.
					if(heroCharacter.heroNetwork.isLocalPlayer && this.skillNatureParameters.team != heroCharacter.GetTeam() )
					{
						heroCharacter.heroCondition.StateManager.EnableStun(true,true,this.settings.stunTime,true,null);
					}
				}
			}
		}

		private void AttractEnemys()
		{
			for(int i = 0; i < this.gravitationalPylonEnemys.Length; i++)
			{
				// Heroes that are rooted, move-blocked, using a skill or not controlled by this
				// client are skipped.
				if(this.gravitationalPylonEnemys[i].heroNetwork.isLocalPlayer &&
				   !this.gravitationalPylonEnemys[i].heroCondition.StateManager.IsActive(StateData.Type.Root) && 
				   !this.gravitationalPylonEnemys[i].heroMovement.IsMoveBlocked() && !this.gravitationalPylonEnemys[i].IsSkilling())
				{
					Rigidbody myRigidbody = gravitationalPylonEnemys[i].myRigidBody;

					// Calculate direction from target to me
					var dir = (myTransform.position - gravitationalPylonEnemys[i].myTransform.position).normalized;
					// Distance is truncated to an int, so 0.6 becomes 0 and gets no force, while
					// 3.7 becomes 3. With a force of 150, fixedDeltaTime 0.02 and distance 3, the
					// flat push is 150*0.02/3 = 1, so nearer heroes are pulled harder.
					var distance = (int)System.Math.Abs(Vector3.Distance(gravitationalPylonEnemys[i].myTransform.position, this.myTransform.position));
					
					// Horizontal velocity is zeroed every step, so the pull replaces the hero's
					// own horizontal motion while vertical velocity is kept.
					myRigidbody.velocity = new Vector3(0f, myRigidbody.velocity.y, 0f);
					
					// Add force towards the target
					
					if(distance != 0)
						myRigidbody.AddForce (new Vector3(dir.x,0,dir.z) * Time.fixedDeltaTime * this.atractionForce / distance, ForceMode.Force);
				}
			}
		}
		
		/// <summary>
		/// Double dispatch: the visitor's overload for GravitationalPylonController is the one
		/// chosen.
		/// </summary>
		public void Accept(IControllerVisitor iControllerVisitor,SkillData skillData)
		{
			iControllerVisitor.Visit(this,skillData);
		}
		
	}
}
