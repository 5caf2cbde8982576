/*
 * Asset holding a sprite array for leagues; it has no Create menu entry.
 */
using UnityEngine;

    public class LeagueInfoScriptable : ScriptableObject {

    public Sprite[] leagueSprites;
}
