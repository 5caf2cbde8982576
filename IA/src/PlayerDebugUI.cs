/*
 * Refreshes a per-hero debug panel every physics step. It shows the hero's position, the current
 * step of the OnlineTrace on the hero's visual, and green or red indicators for ball possession,
 * blocking, launching, jumping, receding and dashing. It stays idle until Initialize sets the
 * hero.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerDebugUI : MonoBehaviour
{
	public Text position;
	public Text steep;
	public Image haveBall;
	public Image blocking;
	public Image launching;
	public Image dashing;
	public Image jumping;
	public Image Receding;
	public Image Skilling;

	public Color actionEnabled = Color.green;
	public Color actionDisabled = Color.red;

	HeroCharacter hero;
	OnlineTrace trace;

	public void Initialize(HeroCharacter hero)
	{
		this.gameObject.SetActive(true);
		this.hero = hero;
	}

	void FixedUpdate()
	{
		if (hero == null)
			return;

		// The trace is looked up lazily because the hero's visual may not exist yet; once found,
		// the lookup is not repeated.
		if(trace == null && hero.heroVisual != null)
			trace = hero.heroVisual.GetComponent<OnlineTrace>();

        position.text = hero.myTransform.position.ToString();
		if(trace != null)
			            steep.text = trace.GetCurrentStep().ToString ();
		if (hero.HaveBall(true))
			haveBall.color = actionEnabled;
		else
			haveBall.color = actionDisabled;
		if (hero.IsBlocking())
			blocking.color = actionEnabled;
		else
			blocking.color = actionDisabled;
		if(hero.IsLauching())
			launching.color = actionEnabled;
		else
			launching.color = actionDisabled;
		if(hero.heroMovement.IsJumping())
			jumping.color = actionEnabled;
		else
			jumping.color = actionDisabled;
		if (hero.heroMovement.IsReceding())
			Receding.color = actionEnabled;
		else
			Receding.color = actionDisabled;
		if (hero.heroMovement.IsDashing())
			dashing.color = actionEnabled;
		else
			dashing.color = actionDisabled;
	}
}
