/*
 * Drives a debug overlay for online play, kept as one scene-wide instance that tracks up to four
 * heroes (local or remote, left or right side) and two balls. AssignPlayer routes each hero to its
 * panel and activates it, and SetBall binds the two ball panels. Update shows the live distance
 * between the balls once both exist. UpdateStates colours child images named Action1 to Action8
 * green or red from the hero's character and movement state.
 */
using UnityEngine;
using UnityEngine.UI;

public class OnlineTestUIController : MonoBehaviour
{
	public BallDebugUI ball1;
	public BallDebugUI ball2;

	public Text distance;

	public PlayerDebugUI localLeft;
	public PlayerDebugUI localRight;
	public PlayerDebugUI remoteLeft;
	public PlayerDebugUI remoteRight;

	public HeroCharacter heroCharacterLocalLeft;
	public HeroCharacter heroCharacterLocalRight;
	public HeroCharacter heroCharacterRemoteLeft;
	public HeroCharacter heroCharacterRemoteRight;

	private static OnlineTestUIController instance = null;
	// Game Instance Singleton
	public static OnlineTestUIController Instance
	{
		get
		{
			return instance;
		}
	}

	void Awake()
	{
		// A second instance destroys its whole GameObject and returns before touching the panels,
		// so the first instance stays the one returned by Instance.
		if (instance != null && instance != this)
		{
			Destroy(this.gameObject);
			return;
		}
		else
		{
			instance = this;
		}

		// Player panels start hidden and are shown only when AssignPlayer initializes them.
		localLeft.gameObject.SetActive(false);
		localRight.gameObject.SetActive(false);
		remoteLeft.gameObject.SetActive(false);
		remoteRight.gameObject.SetActive(false);

		// Unity keeps only root objects across scene loads, so a nested controller is left to its
		// parent's lifetime.
		if (transform.parent == null)
			DontDestroyOnLoad(gameObject);
	}

	public void AssignPlayer(HeroCharacter hero, bool isLocalPlayer)
	{
		// Team 1 goes to the left panels; any other team value goes to the right ones.
		if (hero.GetTeam() == 1)
		{
			if (isLocalPlayer)
			{
				heroCharacterLocalLeft = hero;
				localLeft.Initialize(hero);
			}
			else
			{
				heroCharacterRemoteLeft = hero;
				remoteLeft.Initialize(hero);
			}
		}
		else
		{
			if (isLocalPlayer)
			{
				heroCharacterLocalRight = hero;
				localRight.Initialize(hero);
			}
			else
			{
				heroCharacterRemoteRight = hero;
				remoteRight.Initialize(hero);
			}
		}
	}

	void Update()
	{
		if(ball1.ball != null && ball2.ball != null)
		{
			distance.text = Vector3.Distance(ball1.ball.myTransform.position, ball2.ball.myTransform.position).ToString();
		}
	}

	void UpdateStates(GameObject selector, HeroCharacter heroCharacter, HeroMovement heroMovement)
	{
		Image[] imgs = selector.GetComponentsInChildren<Image>();
		foreach(Image img in imgs)
		{
			string name = img.name;
			int index = 0;

			// Images whose names are not Action1 to Action8 hit continue and keep their colour.
			// Otherwise the name picks an index and the index picks the state shown, for example
			// Action4 gives 3 and shows IsDashing.
			switch (name)
			{
				case "Action1":
					index = 0;
					break;
				case "Action2":
					index = 1;
					break;
				case "Action3":
					index = 2;
					break;
				case "Action4":
					index = 3;
					break;
				case "Action5":
					index = 4;
					break;
				case "Action6":
					index = 5;
					break;
				case "Action7":
					index = 6;
					break;
				case "Action8":
					index = 7;
					break;
				default:
					continue;
			}

			switch (index)
			{
				case 0:
					SetStatus(img, heroCharacter.HaveBall(true));
					break;
				case 1:
					SetStatus(img, heroMovement.IsMoveBlocked());
					break;
				case 2:
					SetStatus(img, heroCharacter.IsLauching());
					break;
				case 3:
					SetStatus(img, heroMovement.IsDashing());
					break;
				case 4:
					SetStatus(img, heroMovement.IsJumping());
					break;
				case 5:
					SetStatus(img, heroCharacter.IsBlocking());
					break;
				case 6:
					SetStatus(img, heroCharacter.IsSkilling());
					break;
				case 7:
					SetStatus(img, heroMovement.IsReceding());
					break;
				default:
					break;
			}
		}
	}

	void SetStatus(Image img, bool status)
	{
		if (status)
			img.color = Color.green;
		else
			img.color = Color.red;
	}

	public void SetBall(BallController ball1, BallController ball2)
	{
		this.ball1.SetBall(ball1);
		this.ball2.SetBall(ball2);

		// The distance text is shown only when both balls are set, but the first ball panel's
		// parent is activated either way.
		if (this.ball1.ball != null && this.ball2.ball != null)
			distance.gameObject.SetActive(true);
		this.ball1.transform.parent.gameObject.SetActive(true);
	}
}
