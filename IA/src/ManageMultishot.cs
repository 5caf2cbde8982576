/*
 * Counts the shots of one multishot volley: LoadSkillData advances the 1-based launch number and
 * writes it to the data, and the queries compare it with the volley size. After SetStopSkill the
 * volley counts as neither launching nor finished until Initialize resets it.
 */
using UnityEngine;

public class ManageMultishot {

	private int numLaunchs;
	private int currentLaunchNumber;
	private bool stopSkill;

	public ManageMultishot(int numLaunchs) {
		this.numLaunchs = numLaunchs;

		Initialize();
	}

	public void Initialize() {
		currentLaunchNumber = 0;
		stopSkill = false;
	}

	public void SetStopSkill() {
		stopSkill = true;
	}

	public int GetCurrentLaunchNumber() {
		return currentLaunchNumber;
	}

	public bool IsFinish() {
		return numLaunchs == currentLaunchNumber && !stopSkill;
	}

	public bool IsLaunching() {
		return numLaunchs > currentLaunchNumber && !stopSkill;
	}

	public bool IsLastBallToLaunch () {
		return numLaunchs-currentLaunchNumber == 0;
	}

	public bool CheckLastFakeBall(int numFakes) {
		return numFakes == 1 && !IsLaunching();
	}

	public void LoadSkillData(SkillData skillData) {
		currentLaunchNumber++;
		skillData.index = currentLaunchNumber;
	}
}
