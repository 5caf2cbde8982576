/*
 * Shows text labels floating above each player, the match ball and each active pooled skill
 * object. Update retries Init every frame; once gameplay is active, Init fetches the players and
 * creates, from elementPrefab under this object, one label per player and one for the ball. From
 * then on, each frame does four things: it rebuilds the list of active skills from the players'
 * spawn pools, grows or shrinks the skill labels to match that list, writes each target's
 * GetStringData text into its label, and moves each label above its target. Labels are paired with
 * their targets only by index.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
public class DebugOnScreen : MonoBehaviour {
	public HeroCharacter[] characters;
	/// <summary>
	/// One label per entry of characters, matched by index; Init allocates the array only when it
	/// is null and fills only null slots.
	/// </summary>
	public Pair[]charactersData;
	public GameObject elementPrefab;
	public Pair matchBallData;
	BallCondition matchBall;
	public bool debugSkills=true;
	public bool debugBall=true;
	public bool debugCharacters=true;
	public bool adjustSacale=true;
	List<SkillsNature> activeSkills= new List<SkillsNature>();
	List<Pair> skillDebugs= new List<Pair>();
	/// <summary>
	/// Init is retried each frame until gameplay is active; from then on the elements follow
	/// their targets and show their data.
	/// </summary>
	void Update(){
		Init();
		if(!Match.Instance.IsGameplayActive())return;
		UpdateActiveSkills();
		SyncSizes();
		SyncData();
		SyncPositions();
	}
	void Init(){
		
		// Setup repeats while any player slot is null or the player list is empty, so labels are
		// also created for players that appear later.
		if(CheckNullReference()||characters==null||characters.Length==0)
		{
			if(Match.Instance.IsGameplayActive())
			{
				characters=Match.Instance.GetAllPlayers();
				if(charactersData==null)
				{
					charactersData=new Pair[characters.Length];
				}
				for(int i=0;i<characters.Length;i++)
				{
					if(charactersData[i]==null)
					{
						charactersData[i]=GenerateDebugElement();
						// Player labels start four units up, the same offset SyncPositions keeps
						// them at.
						charactersData[i].transform.localPosition=Vector3.up*4;
					}
				}
				if(Match.Instance.ball!=null)
				{
					matchBall=Match.Instance.ball.ballCondition;
				}
				if(matchBallData==null)
				{
					matchBallData=GenerateDebugElement();
					matchBallData.transform.localPosition=Vector3.up;
				}
			}
		}
		
	}
	bool CheckNullReference(){
		for(int i=0;i<characters.Length;i++)
		{
			if(characters[i]==null)return true;
		}
		return false;
	}
	void UpdateActiveSkills()
	{
		// A fresh list each frame, so skills that were despawned or deactivated since the last
		// frame drop out.
		activeSkills=new List<SkillsNature>();
		foreach(HeroCharacter character in characters){
			if(character!=null&&character.heroVisual!=null&&character.heroVisual.spawnPool!=null)
			{
				foreach(PathologicalGames.PrefabPool prefabPool in character.heroVisual.spawnPool.prefabPools.Values)
				{
				
					foreach(Transform spawneditem in prefabPool.spawned)
					{
						// Only spawned objects that are active and carry a SkillsNature count as
						// active skills.
						if(spawneditem!=null&&spawneditem.gameObject.activeSelf&&spawneditem.GetComponent<SkillsNature>()!=null)
						{
							activeSkills.Add(spawneditem.GetComponent<SkillsNature>());
						}

					}	
				}
			}
			
		}
	}
	Pair GenerateDebugElement(){
		GameObject gObject= Instantiate(elementPrefab);
		if(adjustSacale)	gObject.transform.localScale=Vector3.one;
		Pair newPair= new Pair();
		newPair.transform=gObject.transform;
		newPair.textComponent=gObject.GetComponentInChildren<Text>();
		newPair.transform.SetParent(transform);
		// Scale is reset again after SetParent, because reparenting keeps the world scale and so
		// changes the local scale; this way the label ends with local scale one under this object.
		if(adjustSacale)	newPair.transform.localScale=Vector3.one;
		return newPair;
	}
	void SyncSizes(){
		if(debugSkills)	{
			// Example: with 3 active skills and 1 label, two labels are added; with 1 skill and 3
			// labels, the front label is destroyed and removed twice.
			while(activeSkills.Count>skillDebugs.Count)
			{
				skillDebugs.Add(GenerateDebugElement());
			}
			while(activeSkills.Count<skillDebugs.Count&&skillDebugs.Count>0)
			{
				if(skillDebugs[0]!=null)
				{
					Destroy(skillDebugs[0].transform.gameObject);
				}
				skillDebugs.Remove(skillDebugs[0]);
			}
			// Drops null entries left in the label list.
			for(int i=0;i<skillDebugs.Count;i++)
			{
				if(skillDebugs[i]==null)
				{
					skillDebugs.Remove(skillDebugs[i]);
				}
			}
		}
	}
	void SyncData(){
		if(debugBall)
		{
			matchBallData.textComponent.text=matchBall.GetStringData();
		}
		if(debugCharacters)
		{
		for(int i=0;i<characters.Length;i++)
			{
				if(characters[i]!=null)
				{
					charactersData[i].textComponent.text=characters[i].GetStringData();
				}
			}
		}
		else
		{
			for(int i=0;i<characters.Length;i++)
			{
				if(characters[i]!=null)
				{
					charactersData[i].textComponent.text=string.Empty;
				}
			}
		}
		if(activeSkills.Count>0&&debugSkills){
			for(int i=0;i<activeSkills.Count;i++)
			{
				SkillsNature sn= activeSkills[i];

				// Indexing skillDebugs by the skill index relies on SyncSizes having made both
				// lists the same length earlier in this frame.
				skillDebugs[i].textComponent.text=sn.GetStringData();
			}
		}
	}
	void SyncPositions(){
		if(debugBall&&matchBall!=null)
		{
			matchBallData.transform.transform.position=matchBall.transform.position+Vector3.up;
		}
		if(activeSkills.Count>0&&debugSkills){
			for(int i=0;i<activeSkills.Count;i++)
			{
				skillDebugs[i].transform.position=activeSkills[i].myTransform.position+Vector3.up;
			}
		}
		if(characters!=null&&characters.Length>0)
		{
			for(int i=0;i<characters.Length;i++)
			{
				if(characters[i]!=null)
				{
					// Keeps each player label four units above its character.
					charactersData[i].transform.transform.position=characters[i].myTransform.position+Vector3.up*4;
				}
			}
		}
	}
	/// <summary>
	/// Links one label's transform with the Text component found in its children.
	/// </summary>
	public class Pair{
		public Transform transform;
		public Text textComponent;
	}
}
