/*
 * Runs a predicted copy of a skill's trigger volume. Initialize registers the skill and its
 * collider with PredictionTool and adds a trigger copy of that collider. It then either waits a
 * number of physics steps before starting or starts at once and fast-forwards. While
 * fast-forwarding, the transform is moved by hand and each step's PredictionTool overlaps drive
 * enter, stay and exit calls on the skill. Trigger callbacks reach the skill only after
 * StartActions has set init, and OnDisable unregisters the pair and resets init.
 */
using System.Collections.Generic;
using UnityEngine;

public class ColliderPrediction : MonoBehaviour
{
	public SkillsNature mySkill;
	public Collider     myCollider;
	public Transform    myTransform;
	private Rigidbody myRigidbody;
	public  int         launchApplyFrameDelay; 
	private Vector3 newVelocity;
	private bool init;
	private Collider registeredCollider;

	/// <summary>
	/// Delay state: -1 means idle, a positive value counts down once per FixedUpdate, and 0 starts
	/// the skill on the next FixedUpdate.
	/// </summary>
	private int retardedFrames = -1;

    private List<Collider> collidersManager;

	void AddComponentCollider(Collider collider)
	{
		if (collider.GetType() == typeof(BoxCollider))
		{
			// Only these three exact types are copied; for any other type myCollider stays the
			// passed collider, and the enabled and trigger settings below are applied to it.
			myCollider        = gameObject.AddComponent<BoxCollider>();
			((BoxCollider) myCollider).center = ((BoxCollider) collider).center;
			((BoxCollider) myCollider).size   = ((BoxCollider) collider).size;
		}
		else if (collider.GetType() == typeof(SphereCollider))
		{
			myCollider        = gameObject.AddComponent<SphereCollider>();
			((SphereCollider) myCollider).radius = ((SphereCollider) collider).radius;
		}
		else if (collider.GetType() == typeof(CapsuleCollider))
		{
			myCollider        = gameObject.AddComponent<CapsuleCollider>();
			((CapsuleCollider) myCollider).center = ((CapsuleCollider) collider).center;
			((CapsuleCollider) myCollider).radius = ((CapsuleCollider) collider).radius;
			((CapsuleCollider) myCollider).height = ((CapsuleCollider) collider).height;
			((CapsuleCollider) myCollider).direction = ((CapsuleCollider) collider).direction;
		}
		
		myCollider.enabled   = true;
		myCollider.isTrigger = true;
	}

	public void Initialize(GameSettings gameSettings,SkillsNature skill, Vector3 position, Collider collider,
						   Vector3 velocity, int applyFrameDelay, int avanceFrames)
	{
		// The first child is the visual, shown or hidden by showPredictionSkills.
		transform.GetChild(0).gameObject.SetActive(gameSettings.GameNetworkSettings.showPredictionSkills);
		myTransform         = transform;

		myRigidbody = GetComponent<Rigidbody>();

		mySkill        = skill;
		myCollider     = collider;
		// The original collider is kept in registeredCollider so that OnDisable removes the same
		// pair even after AddComponentCollider replaces myCollider.
		PredictionTool.AddNewObject(mySkill,myCollider);
		registeredCollider = myCollider;
		myTransform.position = position;
		newVelocity          = velocity;
		launchApplyFrameDelay      = applyFrameDelay;
		AddComponentCollider(myCollider);
		// A negative advance becomes a delay; for example -3 sets retardedFrames to 3, which
		// FixedUpdate counts down to 0 over three calls before starting on the fourth.
		if (avanceFrames < 0)
		{
			retardedFrames = -avanceFrames;
		}
		else
		{
			StartActions();
			AdvanceFrames(avanceFrames);
		}
	}

	private void FixedUpdate()
	{
		if (retardedFrames > 0)
		{
			retardedFrames--;
		}
		else if (retardedFrames == 0)
		{
			retardedFrames--;
			StartActions();
		}
	}

	public void OnTriggerEnter(Collider other)
	{
		// This is done to avoid the case when one skill is predicted, and internally makes actions over a hero with no rigidbody, which throws an error

        if (!init) 
        {
            return;
        }

        mySkill.OnTriggerEnter(other);
    }

	public void OnTriggerStay(Collider other)
	{                
		// This is done to avoid the case when one skill is predicted, and internally makes actions over a hero with no rigidbody, which throws an error
        if (!init) 
        {
            return;
        }

        mySkill.OnTriggerStay(other);
    }

    public void OnTriggerExit(Collider other)
    {        
		// This is done to avoid the case when one skill is predicted, and internally makes actions over a hero with no rigidbody, which throws an error
        if (!init) 
        {
            return;
        }

        mySkill.OnTriggerExit(other);
    }

    /// <summary>
    /// Clearing init makes the trigger callbacks ignore events until StartActions runs again.
    /// </summary>
    private void OnDisable()
    {
        PredictionTool.RemoveObject(mySkill,registeredCollider);
        Destroy(myCollider);
        init = false;
    }

    public void StartActions()
    {
        init = true;
        // myRigidbody is fetched in Initialize before this can run, whether the start is immediate
        // or comes from FixedUpdate.
        myRigidbody.velocity        = newVelocity;
        
	}

    public void AdvanceFrames(int frames)
    {
        // A value of zero or less simulates nothing, so the body keeps only the velocity set by
        // StartActions.
        if (frames <= 0)
            return;
        
        collidersManager = new List<Collider>();
        // Colliders already overlapping before movement are recorded here without any call to the
        // skill.
        CheckBeforeMove();
        MoveLoop(frames);
    }

    public void CheckBeforeMove()
    {
        Collider[] hits = PredictionTool.PredictCollisionsObject(myTransform, myCollider);

		for (int i1 = 0; i1 < hits.Length; i1++)
		{
			// Check if there is no collision between layers
			if (!Physics.GetIgnoreLayerCollision(myCollider.gameObject.layer, hits[i1].gameObject.layer))
			{
				if (!collidersManager.Contains(hits[i1]))
				{
					collidersManager.Add(hits[i1]);
				}
			}
		}
    }

    void MoveLoop(int tripDelayFrames)
    {
        for (int i = 0; i < tripDelayFrames; i++)
        {
            // Each step advances by one physics step of velocity; for example 10 units per second
            // with a 0.02 fixedDeltaTime moves 0.2 units per step.
            myTransform.position +=  myRigidbody.velocity * Time.fixedDeltaTime;
            if (CheckCollisionWhileTranslate())
            {
                // Simulation stops at the first step that touches anything, leaving the rest to
                // the physics engine.
                break;
            }
        }
    }

    bool CheckCollisionWhileTranslate()
    {
        bool boolean = false;
        Collider[] hits = PredictionTool.PredictCollisionsObject(myTransform, myCollider);

        for (int i1 = 0; i1 < hits.Length; i1++)
        {
			if (!Physics.GetIgnoreLayerCollision(myCollider.gameObject.layer, hits[i1].gameObject.layer))
			{
                if (mySkill.GetInstanceID() != hits[i1].GetInstanceID())
				{               
					// A collider seen for the first time gets enter and then stay in the same
					// step; one already tracked gets only stay.
					if (!mySkill.collidersManager.Contains(hits[i1]))
					{
						mySkill.collidersManager.Add(hits[i1]);
						mySkill.OnTriggerEnter(hits[i1]);
						mySkill.OnTriggerStay(hits[i1]);
					}
					else
					{
						mySkill.OnTriggerStay(hits[i1]);                        
					}
                    boolean = true;
                    // Any hit also cancels a pending start delay.
                    retardedFrames = -1;
				}
				
			}
        }

        List<Collider> hitCuertos = new List<Collider>(hits);
        for (int i = 0; i < mySkill.collidersManager.Count; i++)
        {
            if (!hitCuertos.Contains(mySkill.collidersManager[i]))
            {
                mySkill.OnTriggerExit(mySkill.collidersManager[i]);
                mySkill.collidersManager.Remove(mySkill.collidersManager[i]);
                // Remove shifts the later elements down, so the index is stepped back to avoid
                // skipping one.
                i--;
            }
        }

        return boolean;
    }
}
