/*
 * Keeps a bar above a character each frame and shifts it sideways against the character's x
 * position. Update does nothing until Initialize supplies the character and altitude. Once the
 * character is destroyed, the bar destroys its own GameObject.
 */
using UnityEngine;

public class NonRotateCharacterBars : MonoBehaviour
{
    private Transform character;
    private bool initialized;
    private Transform myTransform;

    [SerializeField] private float maxX1vs1 = 12;
    [SerializeField] private float maxXAnchor1vs1 = 0.75f;
    [SerializeField] private float maxX2vs2 = 13;
    [SerializeField] private float maxXAnchor2vs2 = 0.5f;
    
    private float altitude = 4.5f;

    public void Initialize(Transform character, float altitude)
    {
        this.character = character;
        this.altitude = altitude;
        initialized = true;
    }

    private void Awake()
    {
        myTransform = transform;
        initialized = false;
    }

    void Update()
    {
        if (!initialized)
        {
            return;
        }
        if (character == null)
        {
            Destroy(gameObject);
            return;
        }

        float maxAnchor;
        // The x coordinate is remapped with the 1vs1 limits in single mode and with the 2vs2
        // limits otherwise.
        if (Match.Instance.GetGameSettings().GameNetworkSettings.singleMode)
        {
            var characterPosition = character.position;
            maxAnchor = WoRTools.ReMap(characterPosition.x, 0, maxX1vs1, 0, maxXAnchor1vs1);
        }
        else
        {
            maxAnchor = WoRTools.ReMap(character.position.x, 0, maxX2vs2, 0, maxXAnchor2vs2);
        }
        // The remapped value is negated, so the bar shifts opposite to it. The altitude is added
        // on y.
        maxAnchor *= -1;
        myTransform.localPosition = character.position + new Vector3(maxAnchor, altitude, 0);
    }
}
