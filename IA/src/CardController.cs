/*
 * Fills and animates one reward card in one of two modes. SetInfoCurrency shows the currency panel
 * with a coin or diamond model and an amount. SetInfoReward shows the reward panel, with a chest
 * colour, a type icon, an item image and optional localized text chosen from string arguments.
 * ChangeCard later switches a shown card to currency after a particle transition. HideCard fades
 * the card out and destroys its GameObject. Which clip plays depends on fixed positions in the
 * animations array, so its Inspector order matters.
 */
using System.Collections;

using DG.Tweening;

using I2.Loc;

using PixelCustomMenuSystem.SpecificImplementation;

using TMPro;

using UnityEngine;
using UnityEngine.UI;

public class CardController : MonoBehaviour
{

    /// <summary>
    /// currencyPanel and rewardPanel are shown one at a time: SetInfoCurrency enables the first and
    /// hides the second, and SetInfoReward does the reverse.
    /// </summary>
    [SerializeField]
    [Header("General")]
    //1
    private GameObject currencyPanel;

    //2
    [SerializeField]
    private GameObject rewardPanel;

    //7
    [SerializeField]
    AnimationClip[ ] animations;

    //8
    [SerializeField]
    Animation animationComponent;

    /// <summary>
    /// Hidden in HideCard at the moment the canvas fades start.
    /// </summary>
    [SerializeField]
    HoloController holo;

    /// <summary>
    /// HideCard fades every group here, and only the last element's fade destroys the card, so with
    /// an empty array HideCard never destroys it.
    /// </summary>
    [SerializeField]
    CanvasGroup[ ] canvas;

    /// <summary>
    /// Supplies the avatar and frame sprite arrays that SetInfoReward indexes with the number
    /// parsed from the item name.
    /// </summary>
    [Header( "Currency" )]
    [SerializeField]
    private ProfileInfoScriptable profileInfo;

    [SerializeField]
    private GameObject coin3D;

    [SerializeField]
    private GameObject diamond3D;

    //3
    [SerializeField]
    private TextMeshProUGUI amount;

    /// <summary>
    /// Its sprite is taken from typeSprites by reward type: 0 Avatar, 1 Frame, 2 Chat, 3 Pose, 4
    /// Skin.
    /// </summary>
    [Header( "Rewards" )]
    [SerializeField]
    private Image typeIcon;

    //4
    [SerializeField]
    private Sprite[ ] typeSprites;

    //5
    [SerializeField]
    private Image triangle;

    //6
    [SerializeField]
    private Color[ ] triangleColors;

    /// <summary>
    /// Set per reward type; a Pose with no known name, or a Skin with no matching piece, keeps
    /// whatever sprite it already had.
    /// </summary>
    [SerializeField]
    private Image itemImage;

    [SerializeField]
    Sprite genericPhraseSprite;

    /// <summary>
    /// Indexed 0 to 7 in the same name order that the Pose branch and the Skin hero index use.
    /// </summary>
    [SerializeField]
    Sprite[ ] characterSprites;


    /// <summary>
    /// Enabled by ChangeCardCoroutine and not disabled anywhere in this class.
    /// </summary>
    [SerializeField]
    //9
    GameObject repeatedParticle;

    [SerializeField]
    TextMeshProUGUI txtType;

    /// <summary>
    /// Hidden for Avatar and Frame rewards, and shown with localized text for Pose, Chat and Skin.
    /// </summary>
    [SerializeField]
    TextMeshProUGUI txtExtra;

    public void SetInfoCurrency( string type, int amount, int extraItems )
    {
        //1
        currencyPanel.SetActive( true );

        //2
        rewardPanel.SetActive( false );

        //3
        this.amount.text = amount.ToString();

        // Only the exact string "gold" shows the coin; any other value, including null or empty,
        // shows the diamond.
        if ( type == "gold" ) //chest green / gold
        {
            coin3D.SetActive( true );
            diamond3D.SetActive( false );
        }
        else
        {
            coin3D.SetActive( false );
            diamond3D.SetActive( true );
        }

        // extraItems picks the clip: 0 plays animations[0], 1 plays animations[4], 2 plays
        // animations[2]. Any other value, such as the -1 sent by ChangeCardCoroutine, starts
        // nothing and leaves the current clip running.
        if ( extraItems == 0 )
        {
            //currency
            animationComponent.Play( animations[ 0 ].name );
        }
        else if ( extraItems == 1 )
        {
            //perfect, only 1 extra card win
            animationComponent.Play( animations[ 4 ].name );
        }
        else if ( extraItems == 2 )
        {
            //good, but has a second reward
            animationComponent.Play( animations[ 2 ].name );
        }

    }

    /// <summary>
    /// Clip choice uses both counters: extraItems 1 plays animations[3] whatever itemNumber is; (2,
    /// 1) plays animations[1]; (2, 2) plays animations[0]. Any other pair starts no clip.
    /// </summary>
    public void SetInfoReward( int extraItems, int itemNumber, string chestName, string type, string itemName )
    {
        currencyPanel.SetActive( false );
        rewardPanel.SetActive( true );

        if ( extraItems == 1 )
        {
            //bad, it is a non currency reward
            animationComponent.Play( animations[ 3 ].name );
        }
        else if ( extraItems == 2 && itemNumber == 1 )
        {
            //ok, there is currency and avatar / first
            animationComponent.Play( animations[ 1 ].name );
        }
        else if ( extraItems == 2 && itemNumber == 2 )
        {
            //ok, there is currency and avatar / second (played later)
            animationComponent.Play( animations[ 0 ].name );
            //it means animation curreny
        }


        // The key is "Chest/" plus type, so type has to match both a localization entry and one of
        // the exact strings tested below.
        txtType.text = ScriptLocalization.Get( "Chest/" + type );

        // The four chest names map to triangleColors 0 to 3; any other name leaves the triangle's
        // previous colour.
        if ( chestName == "greenchest" ) //chest green
        {
            triangle.color = triangleColors[ 0 ];

        }
        else if ( chestName == "bluechest" )
        {
            triangle.color = triangleColors[ 1 ];
        }
        else if ( chestName == "purplechest" )
        {
            triangle.color = triangleColors[ 2 ];
        }
        else if ( chestName == "orangechest" )
        {
            triangle.color = triangleColors[ 3 ];
        }


        //type of reward
        if ( type == "Avatar" ) //correct
        {
            // For example, "avatar3" becomes "3", which selects AvatarSprites[3]. The replace is
            // case-sensitive, and int.Parse throws if anything other than a number is left.
            int avatarIndex = int.Parse( itemName.Replace( "avatar", string.Empty ) );
            itemImage.sprite = profileInfo.AvatarSprites[ avatarIndex ];
            typeIcon.sprite = typeSprites[ 0 ];
            txtExtra.gameObject.SetActive( false );
        }
        else if ( type == "Frame" ) //correct
        {
            // Same scheme as avatars: "frame2" selects FrameSprites[2].
            int frameIndex = int.Parse( itemName.Replace( "frame", string.Empty ) );
            itemImage.sprite = profileInfo.FrameSprites[ frameIndex ];
            typeIcon.sprite = typeSprites[ 1 ];
            txtExtra.gameObject.SetActive( false );
        }
        else if ( type == "Pose" ) //correct
        {
            // Names are tested in this order and the first one found wins; Contains is
            // case-sensitive.
            if ( itemName.Contains( "Korban" ) )
                itemImage.sprite = characterSprites[ 0 ];
            else if ( itemName.Contains( "Ryunosuke" ) )
                itemImage.sprite = characterSprites[ 1 ];
            else if ( itemName.Contains( "Mendelae" ) )
                itemImage.sprite = characterSprites[ 2 ];
            else if ( itemName.Contains( "Pryckon" ) )
                itemImage.sprite = characterSprites[ 3 ];
            else if ( itemName.Contains( "Ylwa" ) )
                itemImage.sprite = characterSprites[ 4 ];
            else if ( itemName.Contains( "Zythrall" ) )
                itemImage.sprite = characterSprites[ 5 ];
            else if ( itemName.Contains( "Darcey" ) )
                itemImage.sprite = characterSprites[ 6 ];
            else if ( itemName.Contains( "Sakara" ) )
                itemImage.sprite = characterSprites[ 7 ];

            typeIcon.sprite = typeSprites[ 3 ];

            txtExtra.gameObject.SetActive( true );
            // The full item name is the key under "Poses/".
            txtExtra.text = ScriptLocalization.Get( "Poses/" + itemName );
        }
        else if ( type == "Chat" ) //correct
        {
            itemImage.sprite = genericPhraseSprite;
            txtExtra.gameObject.SetActive( true );
            // The localized phrase is shown wrapped in double quotes.
            txtExtra.text = "\"" + ScriptLocalization.Get( "Phrase/" + itemName ) + "\"";
            typeIcon.sprite = typeSprites[ 2 ];
        }
        else if ( type == "Skin" )
        {
            // If no known name is found, heroIndex stays 0 and pieceName stays empty.
            int heroIndex = 0;
            string pieceName = string.Empty;
            if ( itemName.Contains( "Korban" ) )
            {
                heroIndex = 0;
                // Example: "KorbanArmPiece001" loses "Korban" to give "ArmPiece001", then loses
                // "Piece" to give "Arm001". Cutting the last three characters leaves "Arm".
                pieceName = itemName.Replace( "Korban", string.Empty ).Replace( "Piece", string.Empty );
                pieceName = pieceName.Substring( 0, pieceName.Length - 3 );
            }
            else if ( itemName.Contains( "Ryunosuke" ) )
            {
                heroIndex = 1;
                pieceName = itemName.Replace( "Ryunosuke", string.Empty ).Replace( "Piece", string.Empty );
                pieceName = pieceName.Substring( 0, pieceName.Length - 3 );
            }
            else if ( itemName.Contains( "Mendelae" ) )
            {
                heroIndex = 2;
                pieceName = itemName.Replace( "Mendelae", string.Empty ).Replace( "Piece", string.Empty );
                pieceName = pieceName.Substring( 0, pieceName.Length - 3 );
            }
            else if ( itemName.Contains( "Pryckon" ) )
            {
                heroIndex = 3;
                pieceName = itemName.Replace( "Pryckon", string.Empty ).Replace( "Piece", string.Empty );
                pieceName = pieceName.Substring( 0, pieceName.Length - 3 );
            }
            else if ( itemName.Contains( "Ylwa" ) )
            {
                heroIndex = 4;
                pieceName = itemName.Replace( "Ylwa", string.Empty ).Replace( "Piece", string.Empty );
                pieceName = pieceName.Substring( 0, pieceName.Length - 3 );
            }
            else if ( itemName.Contains( "Zythrall" ) )
            {
                heroIndex = 5;
                pieceName = itemName.Replace( "Zythrall", string.Empty ).Replace( "Piece", string.Empty );
                pieceName = pieceName.Substring( 0, pieceName.Length - 3 );
            }
            else if ( itemName.Contains( "Darcey" ) )
            {
                heroIndex = 6;
                pieceName = itemName.Replace( "Darcey", string.Empty ).Replace( "Piece", string.Empty );
                pieceName = pieceName.Substring( 0, pieceName.Length - 3 );
            }
            else if ( itemName.Contains( "Sakara" ) )
            {
                heroIndex = 7;
                pieceName = itemName.Replace( "Sakara", string.Empty ).Replace( "Piece", string.Empty );
                pieceName = pieceName.Substring( 0, pieceName.Length - 3 );
            }

            // The same last three characters give the set, for example "001" becomes 1. That index
            // is used in both the piece's Sets and HeroSetNames.
            int setIndex = int.Parse( itemName.Substring( itemName.Length - 3, 3 ) );

            HeroSkinning heroSkin = Menu3DHeroWindow.GetHeroSkinningByIndex( heroIndex );

            Sprite gear = null;
            // The loop does not break, so if several pieces share the type name, the last one's
            // sprite is the one used.
            for ( int i = 0; i < heroSkin.Pieces.Length; i++ )
            {
                // The name of the piece's type has to equal the parsed pieceName exactly,
                // including case.
                if ( heroSkin.Pieces[ i ].type.ToString() == pieceName )
                    gear = heroSkin.Pieces[ i ].Sets[ setIndex ].SetSprite;
            }

            // With no matching piece, gear stays null and the item image keeps its previous
            // sprite.
            if ( gear != null )
                itemImage.sprite = gear;

            txtExtra.gameObject.SetActive( true );
            txtExtra.text = ScriptLocalization.Get( "HeroSkins/" + heroSkin.HeroSetNames[ setIndex ] );
            typeIcon.sprite = typeSprites[ 4 ];
        }
    }

    /// <summary>
    /// Returns at once; the swap happens later in the coroutine, which needs this component's
    /// GameObject to be active to start.
    /// </summary>
    public void ChangeCard( string type, int amount, float initDelay )
    {
        StartCoroutine( ChangeCardCoroutine( type, amount, initDelay ) );
    }

    IEnumerator ChangeCardCoroutine( string type, int amount, float initDelay )
    {
        yield return new WaitForSeconds( initDelay );
        // The "change" clip is played by name, not through the animations array.
        animationComponent.Play( "change" );
        repeatedParticle.SetActive( true );
        // The currency content is set 0.7 s after the clip and particles start, so the swap
        // happens while the particles cover the card.
        yield return new WaitForSeconds( 0.7f );
        //ya esta la carta cubierta de particulas
        SetInfoCurrency( type, amount, -1 );

    }

    public void HideCard()
    {

        for ( int i = 0; i < canvas.Length; i++ )
        {
            // Only the last group's fade gets the completion callback, so DestroyCard runs once.
            // All fades last 0.5 s, so they end together.
            if ( i == canvas.Length - 1 ) //al final
            {
                canvas[ i ].DOFade( 0f, 0.5f ).OnComplete( DestroyCard );
            }
            else
            {
                canvas[ i ].DOFade( 0f, 0.5f );
            }

        }
        holo.DefaultHideEffect( 0f, 0.5f );
    }

    void DestroyCard()
    {
        // Destroying the GameObject also stops any ChangeCardCoroutine still running on it.
        Destroy( gameObject );
    }
}
