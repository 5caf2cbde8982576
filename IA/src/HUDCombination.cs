/*
 * Builds a random input sequence for one player, draws an icon for each step and checks the
 * player's presses against it frame by frame. Initialize clears every event subscriber, draws a
 * sequence of keyboard keys or gamepad face buttons and assigns the icons; ShowCombination then
 * makes the slots visible. In Update, pressing the expected input hides that icon and advances
 * pointer, and any other press sends progress back to the start. CorrectPush raises
 * CombinationPush on each hit and CombinationComplete on the last one; RestartCombination raises
 * CombinationRestart. Until Initialize has run, currentCombination is null and Update does
 * nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using InControl;

public class HUDCombination : MonoBehaviour
{
	public delegate void CompleteType();

    public Sprite aSprite;
    public Sprite bSprite;
    public Sprite xSprite;
    public Sprite ySprite;
    public Sprite crossSprite;
    public Sprite circleSprite;
    public Sprite squareSprite;
    public Sprite triangleSprite;
    public Sprite qSprite;
    public Sprite wSprite;
    public Sprite eSprite;
    public Sprite rSprite;

    /// <summary>
    /// Gamepad ids; each must match a case in Initialize's switch and a string that Update
    /// compares, where A_, B_, X_ and Y_ go with Action1 to Action4.
    /// </summary>
    private static string[] PADArray = new string[]{
        "A_",
        "B_",
        "X_",
        "Y_"
    };

    /// <summary>
    /// The keyboard ids are also the key names passed to Input.GetKeyDown, so changing a string
    /// changes which physical key is expected.
    /// </summary>
    private static string[] KeyboardArray = new string[]{
        "q",
        "w",
        "e",
        "r"
    };

    /// <summary>
    /// These back the three events below. Initialize sets all three to null, which drops every
    /// handler, so subscribe after calling it.
    /// </summary>
    private CompleteType combinationComplete;
	private CompleteType combinationRestart;
	private CompleteType combinationPush;

    public Image[] referencePositions;
    public NonRotateCharacterBars nonRotateCharacterBars;
    public string[] currentCombination { get; private set; }
    private ControlTypes controlType;
    /// <summary>
    /// One-based gamepad slot, since InputManager.Devices is indexed with padIndex - 1. Update
    /// returns early when it is below 1, even for keyboard.
    /// </summary>
    private int padIndex;
    /// <summary>
    /// Index of the next expected input, which is also the number of icons CorrectPush has hidden
    /// so far.
    /// </summary>
    private int pointer;
    private int combinations;
    private bool remote;

   
    /// <summary>
    /// Resets progress and draws a new sequence of length combinations, so referencePositions needs
    /// at least that many images. Gamepad ids read the device name: a pad whose name contains
    /// "playstation" gets the cross, circle, square and triangle icons in place of A, B, X and Y.
    /// Keyboard ids never touch InputManager.Devices. The slots are not shown here.
    /// </summary>
    public string[] Initialize(HeroVisual heroVisual, GameSettings gameSettings, int combinations, ControlTypes controlType, int padIndex)
    {
        nonRotateCharacterBars.Initialize(heroVisual.myTransform, gameSettings.HeroSettings.heroUIHeight);

        combinationComplete = null;
        combinationRestart = null;
        combinationPush = null;
        this.controlType = controlType;
        this.padIndex = padIndex;
        this.combinations = combinations;
        pointer = 0;
        currentCombination = GetCombination(this.controlType, combinations);
        for (int i = 0; i < currentCombination.Length; i++)
        {
            string _id = currentCombination[i];
            if (_id != null)
            {
                switch (_id)
                {
                    case "A_":
                        if (InputManager.Devices[padIndex - 1].Name.ToLowerInvariant().Contains("playstation"))
                        {
                            referencePositions[i].sprite = crossSprite;
                        }
                        else
                        {
                            referencePositions[i].sprite = aSprite;
                        }
                        break;
                    case "B_":
                        if (InputManager.Devices[padIndex - 1].Name.ToLowerInvariant().Contains("playstation"))
                        {
                            referencePositions[i].sprite = circleSprite;
                        }
                        else
                        {
                            referencePositions[i].sprite = bSprite;
                        }
                        break;
                    case "X_":
                        if (InputManager.Devices[padIndex - 1].Name.ToLowerInvariant().Contains("playstation"))
                        {
                            referencePositions[i].sprite = squareSprite;
                        }
                        else
                        {
                            referencePositions[i].sprite = xSprite;
                        }
                        break;
                    case "Y_":
                        if (InputManager.Devices[padIndex - 1].Name.ToLowerInvariant().Contains("playstation"))
                        {
                            referencePositions[i].sprite = triangleSprite;
                        }
                        else
                        {
                            referencePositions[i].sprite = ySprite;
                        }
                        break;
                    case "q":
                        referencePositions[i].sprite = qSprite;
                        break;
                    case "w":
                        referencePositions[i].sprite = wSprite;
                        break;
                    case "e":
                        referencePositions[i].sprite = eSprite;
                        break;
                    case "r":
                        referencePositions[i].sprite = rSprite;
                        break;
                }

            }
        }
        remote = false;
        return currentCombination;
    }

    /// <summary>
    /// Random.Range with int arguments returns 0 to 99. Because 100 is a multiple of 4, each of the
    /// four ids comes up 25 times in that range. For example, a roll of 57 gives 57 % 4 = 1, which
    /// picks "w" or "B_". A size of 0 returns an empty array.
    /// </summary>
    public static string[] GetCombination(ControlTypes controlType, int size)
    {
        string[] array = new string[size];

        if (controlType == ControlTypes.Keyboard)
        {
            for (int i = 0; i < size; i++)
            {
                int _index = Random.Range(0, 100) % KeyboardArray.Length;

                array[i] = KeyboardArray[_index];
            }
        }
        else
        {
            for (int i = 0; i < size; i++)
            {
                int _index = Random.Range(0, 100) % PADArray.Length;

                array[i] =PADArray[_index];
            }
        }

        return array;
    }

    /// <summary>
    /// Makes the first combinations slots visible, turning back on the Image components that
    /// CorrectPush switched off, and deactivates any extra slots. Does nothing before Initialize.
    /// </summary>
    public void ShowCombination()
    {
        if (currentCombination != null)
        {
            for (int i = 0; i < referencePositions.Length; i++)
            {
                if (i < combinations)
                {
                    referencePositions[i].enabled = true;
                    referencePositions[i].gameObject.SetActive(true);
                }
                else
                {
                    referencePositions[i].gameObject.SetActive(false);
                }
            }
        }
    }

    private void OnCombinationComplete()
    {
        if (combinationComplete != null)
        {
			combinationComplete();
        }
    }

    /// <summary>
    /// Puts progress back at the first input and shows every icon again before the restart handlers
    /// run.
    /// </summary>
    public void RestartCombination()
    {
        pointer = 0;
        ShowCombination();
        if (combinationRestart != null)
        {
			combinationRestart();
        }
    }

    /// <summary>
    /// Hides the icon of the input just matched and advances pointer. Completion fires only when
    /// pointer equals combinations exactly: with 3, the third correct press sets pointer to 3 and
    /// raises CombinationComplete. After that, Update ignores input until RestartCombination or
    /// Initialize runs.
    /// </summary>
    public void CorrectPush()
    {
        if (pointer < referencePositions.Length)
        {
            referencePositions[pointer].enabled = false;
            pointer++;
            if (combinationPush != null)
            {
				combinationPush();
            }
        }
        if (pointer == combinations)
        {
            OnCombinationComplete();
        }
    }


    /// <summary>
    /// Acts on at most one input per frame, comparing it with currentCombination[pointer], and only
    /// while remote is false.
    /// </summary>
    private void Update()
    {
        // Because && binds tighter than ||, the device-count test applies only to gamepads and
        // only when Devices is not null. The other tests skip the frame before Initialize, once
        // the sequence is finished, or when the pad slot is below 1.
        if (currentCombination == null|| pointer >= currentCombination.Length || padIndex-1<0 || InputManager.Devices!=null && controlType != ControlTypes.Keyboard && padIndex - 1 >= InputManager.Devices.Count)
        {
            return;
        }
        if (!remote)
        {
            if (controlType == ControlTypes.Keyboard)
            {
                // The correct key is tested first, so the anyKeyDown branch restarts only when
                // some other key was pressed.
                if (Input.GetKeyDown(currentCombination[pointer]))
                {
                    CorrectPush();
                }
                else if (Input.anyKeyDown)
                {
                    RestartCombination();
                }
            }
            else if (InputManager.Devices[padIndex-1].GetControl(InputControlType.Action1).WasPressed && currentCombination[pointer] == "A_")
            {
                CorrectPush();
            }
            else if (InputManager.Devices[padIndex-1].GetControl(InputControlType.Action2).WasPressed && currentCombination[pointer] == "B_")
            {
                CorrectPush();
            }
            else if (InputManager.Devices[padIndex-1].GetControl(InputControlType.Action3).WasPressed && currentCombination[pointer] == "X_")
            {
                CorrectPush();
            }
            else if (InputManager.Devices[padIndex-1].GetControl(InputControlType.Action4).WasPressed && currentCombination[pointer] == "Y_")
            {
                CorrectPush();
            }
            else if (InputManager.Devices[padIndex-1].AnyButton.WasPressed)
            {
                // Reached when a face button other than the expected one was pressed, or when any
                // other button was pressed, so the sequence starts over.
                RestartCombination();
            }
        }
    }

	/// <summary>
	/// The add and remove accessors store handlers in the private delegate fields.
	/// OnCombinationComplete, RestartCombination and CorrectPush call those fields after a null
	/// check.
	/// </summary>
	public event CompleteType CombinationComplete
	{
		add
		{
			combinationComplete += value;
		}
		remove
		{
			combinationComplete -= value;
		}
	}

	public event CompleteType CombinationRestart
	{
		add
		{
			combinationRestart += value;
		}
		remove
		{
			combinationRestart -= value;
		}
	}

	public event CompleteType CombinationPush
	{
		add
		{
			combinationPush += value;
		}
		remove
		{
			combinationPush -= value;
		}
	}
}
