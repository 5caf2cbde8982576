/*
 * Keeps one of four chest models on display in the 3D menu by reacting to game events. A chest
 * change hides every chest and shows the chosen one, while the open, callback and disable events
 * act on whichever chest was shown last. SetChestControllerReferences must supply the chests
 * before any event arrives, and the listeners are active between Awake and OnDestroy.
 */
using UnityEngine;
using PixelCustomMenuSystem;

public class Menu3DChestController : MonoBehaviour
{
    [SerializeField]
    ChestParticleEffectController chestParticleEffectContrl;
    ChestController chest1, chest2, chest3, chest4;
    /// <summary>
    /// Last chest picked by ChangeChest and null until then, so OpenChest, OpenChestCallbackSuccess
    /// and DisableCurrentChest need a chest change to have happened first.
    /// </summary>
    ChestController actualChest;
    int actualChestNumber;
    [SerializeField, Range(0,1)]
    float changeDelay = 0.3f;

    private void Awake()
    {
        GameAction.onChangeChest.AddListener(ChangeChest);
        GameAction.onOpenCurrentChest.AddListener(OpenChest);
        GameAction.onOpenChestCallback.AddListener(OpenChestCallbackSuccess);
        GameAction.onDisableChestModel.AddListener(DisableCurrentChest);
    }

    private void OnDestroy()
    {
        GameAction.onChangeChest.RemoveListener(ChangeChest);
        GameAction.onOpenCurrentChest.RemoveListener(OpenChest);
        GameAction.onOpenChestCallback.RemoveListener(OpenChestCallbackSuccess);
        GameAction.onDisableChestModel.RemoveListener(DisableCurrentChest);
    }

    /// <summary>
    /// Takes the first four entries in order as chests 1 to 4; the array needs at least four
    /// entries, and any extra ones are ignored.
    /// </summary>
    public void SetChestControllerReferences(ChestController[] chestControllers)
    {
        chest1 = chestControllers[0];
        chest2 = chestControllers[1];
        chest3 = chestControllers[2];
        chest4 = chestControllers[3];
    }

    void ChangeChest(int chestNumber)
    {
        // The particle effect switches even when the model swap below is skipped.
        chestParticleEffectContrl.EnableEffect(chestNumber);

        // While the shown chest is Opening the models are left alone; otherwise every chest is
        // renewed and hidden before one is shown.
        if (actualChest == null || actualChest.state != ChestController.ChestState.Opening)
        {
            chest1.Renew(2f);
            chest1.Hide(0.5f, 0);
            chest2.Renew(2f);
            chest2.Hide(0.5f, 0);
            chest3.Renew(2f);
            chest3.Hide(0.5f, 0);
            chest4.Renew(2f);
            chest4.Hide(0.5f, 0);

            // A number outside 1 to 4 leaves every chest hidden and keeps actualChest and
            // actualChestNumber unchanged.
            if (chestNumber == 1)
            {
                actualChestNumber = 1;
                actualChest = chest1;
                chest1.Show(0.5f, changeDelay);
            }
            else if (chestNumber == 2)
            {
                actualChestNumber = 2;
                actualChest = chest2;
                chest2.Show(0.5f, changeDelay);
            }
            else if (chestNumber == 3)
            {
                actualChestNumber = 3;
                actualChest = chest3;
                chest3.Show(0.5f, changeDelay);
            }
            else if (chestNumber == 4)
            {
                actualChestNumber = 4;
                actualChest = chest4;
                chest4.Show(0.5f, changeDelay);
            }
        }
    }

    void OpenChest()
    {
        actualChest.Renew(2f);
    }
    void OpenChestCallbackSuccess(PlayFabCallback<OpenChestCallbackData> result)
    {
        actualChest.Open(result.success);
    }

    void DisableCurrentChest()
    {
        actualChest.Renew(2f);
        actualChest.Hide(0.5f, 0);
    }
}
