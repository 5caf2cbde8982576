/*
 * Orients a floor projector under a hero and picks its material. Initialize chooses the material:
 * in online test mode it depends only on whether the hero is local, and otherwise it is indexed by
 * player number. Update runs only when a hero character was supplied. While the hero holds the
 * ball or is launching, the local player's projector turns toward the checked launch direction;
 * otherwise it follows the visual model's yaw.
 */
using UnityEngine;

public class FloorControllerProjector : MonoBehaviour
{
    #region variables
    [TooltipAttribute("Referencia externa de los materiales según el número de pj.")]
    [Header("Other Properties")]
    [SerializeField]
    private Material[] materials;
    [SerializeField, Tooltip("Referencia externa del material de ayuda para el multiplayer.")]
    private Material localOnline;
    [SerializeField, Tooltip("Referencia externa del material de ayuda para el multiplayer.")]
    private Material remoteOnline;
    #endregion

    #region non serialized variables 
    Transform myTransform;
    HeroCharacter heroCharacter;
    HeroCondition heroCondition;
    HeroVisual heroVisual;
    /// <summary>
    /// Set only when a hero character is passed to Initialize. Without one, Update does nothing,
    /// but the material is still assigned.
    /// </summary>
    bool init;

    #endregion

    #region custom methods
    public void Initialize(GameSettings gameSettings, HeroVisual heroVis, HeroCharacter heroChar, bool isLocalPlayer, int playerNumber)
    {
        myTransform = transform;

        if (heroChar != null)
        {
            init = true;
            heroCharacter = heroChar;
            heroCondition = heroChar.GetComponent<HeroCondition>();
        }
        heroVisual = heroVis;
        if(gameSettings.GameNetworkSettings.onlineMode && gameSettings.GameNetworkSettings.testMode)
        {
            if(isLocalPlayer)
            {
                GetComponent<Projector>().material = localOnline;
            }
            else
            {
                GetComponent<Projector>().material = remoteOnline;
            }
        }
        else
        {
            // Player numbers start at 1, so player 1 uses materials[0] and player 2 uses
            // materials[1].
            GetComponent<Projector>().material = materials[playerNumber - 1];
            if (gameSettings.GameNetworkSettings.singleMode && playerNumber == 2)
            {
                // In single mode, player 2 instead takes materials[2], so the array needs at least
                // three entries there.
                GetComponent<Projector>().material = materials[playerNumber ];
            }
        }
    }

    #endregion

    #region unity methods
    private void Update()
    {
        if (!init)
        {
            return;
        }

        if (heroCharacter.HaveBall(false) || heroCharacter.IsLauching())
        {
            // Remote heroes, and launches that are not skills, keep the rotation from the previous
            // frame.
            if (!heroCharacter.heroNetwork.isLocalPlayer || (heroCharacter.IsLauching() && !heroCharacter.IsSkilling()))
            {
                return;
            }
            Vector2 dir = heroCharacter.GetLastDirection();
            dir = heroCharacter.heroCondition.CheckNormalLaunchDirection(dir);
            float angle =  heroVisual.GetTargetAngle(dir); 
            // An X angle of 90 points the projector straight down, so only the yaw carries the aim
            // angle.
            myTransform.eulerAngles = new Vector3(90f, angle, 0);
        }
        else
        {
            Vector3 eulerRot = myTransform.eulerAngles;
            eulerRot.y = heroVisual.transform.eulerAngles.y;
            myTransform.eulerAngles = eulerRot;
        }
    }
    #endregion
}
