using UnityEngine;

/// <summary>
/// Shows the round's countdown under the GUI: the 3, 2 and 1 effects and the Redemption effect at
/// 0, each at the countdown position from the GUI settings. Only one step is shown at a time.
/// </summary>
public class CountDownController
{
    private readonly GUISettings settings;
    private readonly GUIControlller guiController;

    private ParticleSystem currentStep;

    public CountDownController(GUISettings settings, GUIControlller guiController)
    {
        this.settings = settings;
        this.guiController = guiController;
    }

    /// <summary>
    /// 3, 2 and 1 show their numbers and 0 shows Redemption; the step shown before is removed. Any
    /// other number, such as -1, only removes it.
    /// </summary>
    public void NewCountDownStep(int number)
    {
        if (currentStep != null)
        {
            Object.Destroy(currentStep.gameObject);
            currentStep = null;
        }

        ParticleSystem prefab = null;
        switch (number)
        {
            case 3:
                prefab = settings.countDown3Prefab;
                break;
            case 2:
                prefab = settings.countDown2Prefab;
                break;
            case 1:
                prefab = settings.countDown1Prefab;
                break;
            case 0:
                prefab = settings.countDownRedemptionPrefab;
                break;
        }

        if (prefab == null)
            return;

        currentStep = Object.Instantiate(prefab, settings.countDownPosition, prefab.transform.rotation, guiController.transform);
        currentStep.Play();
    }
}
