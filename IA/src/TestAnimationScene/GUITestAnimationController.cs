/*
 * Test-scene IMGUI panel that splits the screen into quadrants. Three dropdowns each place one of
 * four cameras in the top-left, top-right or bottom-left quadrant, with a zoom slider beside it.
 * Any camera that no dropdown selects gets a zero viewport and an off-screen slider. The
 * bottom-right quadrant holds a time-scale slider and a button that either launches the hero's
 * ball or shows and hides a free ball. The whole layout is re-applied on every OnGUI call.
 */
using UnityEngine;

namespace TestAnimationScene
{
    public class GUITestAnimationController : MonoBehaviour
    {
        /// <summary>
        /// Orthographic size of the top camera, driven by its slider; the min and max values bound
        /// that slider.
        /// </summary>
        public float topCameraDefaultValue = 1.35f;
        public float topCameraMinValue = .6f;
        public float topCameraMaxValue = 2.45f;
        public Camera topCamera;
        /// <summary>
        /// Screen rect of the top camera's zoom slider. The (-100, -100) default keeps it
        /// off-screen until a dropdown selects the camera; the other cameras' rects work the same
        /// way.
        /// </summary>
        Rect topCameraPosition = new Rect(-100f, -100f, 10f, 10f);

        public float frontCameraDefaultValue = 2.35f;
        public float frontCameraMinValue = 1.7f;
        public float frontCameraMaxValue = 3.5f;
        public Camera frontCamera;
        Rect frontCameraPosition = new Rect(-100f, -100f, 10f, 10f);

        public float leftCameraDefaultValue = 2.35f;
        public float leftCameraMinValue = 1.7f;
        public float leftCameraMaxValue = 3.5f;
        public Camera leftCamera;
        Rect leftCameraPosition = new Rect(-100f, -100f, 10f, 10f);

        public float rightCameraDefaultValue = 2.35f;
        public float rightCameraMinValue = 1.7f;
        public float rightCameraMaxValue = 3.5f;
        public Camera rightCamera;
        Rect rightCameraPosition = new Rect(-100f, -100f, 10f, 10f);

        public LaunchCollisionReferenceController referenceController;

        public Transform ball;
        public Transform pjRef;

        /// <summary>
        /// Index 0 is Top, 1 Front, 2 Left and 3 Right. The hiding checks in OnGUI rely on this
        /// index order, and the switches rely on the entry texts.
        /// </summary>
        private GUIContent[] list;                           // The list

        private GUIStyle listStyle;                             // Options for the_list styling

        /// <summary>
        /// State of the top-left dropdown: open flag, selected index and picked flag. Picked starts
        /// true and nothing clears it, so the chosen layout is re-applied on every call.
        /// </summary>
        private bool showList1;
        private int listEntry1;
        private bool picked1 = true;

        private bool showList2;
        /// <summary>
        /// The second dropdown starts on Front and the third on Left, so with Top in the first,
        /// Right starts hidden.
        /// </summary>
        private int listEntry2 = 1;
        private bool picked2 = true;

        private bool showList3;
        private int listEntry3 = 2;
        private bool picked3 = true;

        /// <summary>
        /// Flipped by the button when the hero lacks the ball; it decides between hiding and
        /// showing. The button text comes from the ball's position instead.
        /// </summary>
        private bool ballWorking;

        private HeroCharacter heroCharacter;
        private float speedExecution = 1f;
        private string buttonText= "Show Ball";

        void Start()
        {
            // The hero component is taken from pjRef's first child.
            heroCharacter = pjRef.GetChild(0).GetComponent<HeroCharacter>();

            list = new GUIContent[4];
            list[0] = new GUIContent("Top");
            list[1] = new GUIContent("Front");
            list[2] = new GUIContent("Left");
            list[3] = new GUIContent("Right");

            listStyle = new GUIStyle();
            listStyle.normal.textColor = Color.white;
            // A 2x2 white texture serves as the hover background of list entries.
            Texture2D texture = new Texture2D(2, 2);
            Color[] colors = new Color[4];
            for (int i = 0; i < colors.Length; ++ i)
            {
                colors[i] = Color.white;
            }
            texture.SetPixels(colors);
            texture.Apply();
            listStyle.hover.background = texture;
            listStyle.onHover.background = texture;
            listStyle.padding.left = listStyle.padding.right = listStyle.padding.top = listStyle.padding.bottom = 4;
        }

        void OnGUI()
        {
            // DropdownList returns true on mouse-up while the list is open, that is, when a choice
            // closes it.
            if (DropdownList.List(new Rect(10f, 10, 100f, 20f), ref showList1, ref listEntry1, list[listEntry1], list, listStyle))
            {
                picked1 = true;
            }
            if (picked1)
            {
                switch (list[listEntry1].text)
                {
                    case "Top":
                        // Viewport rects are normalized from the bottom-left, so (0, .5) with size
                        // .5 is the top-left quadrant. GUI rects start at the top-left, so a
                        // slider at y 15 sits at the top of that same quadrant.
                        topCamera.rect = new Rect(0f, .5f, .5f, .5f);
                        topCameraPosition = new Rect(120f, 15, 200f, 20);
                        break;
                    case "Front":
                        frontCamera.rect = new Rect(0f, .5f, .5f, .5f);
                        frontCameraPosition = new Rect(120f, 15, 200f, 20);
                        break;
                    case "Left":
                        leftCamera.rect = new Rect(0f, .5f, .5f, .5f);
                        leftCameraPosition = new Rect(120f, 15, 200f, 20);
                        break;
                    case "Right":
                        rightCamera.rect = new Rect(0f, .5f, .5f, .5f);
                        rightCameraPosition = new Rect(120f, 15, 200f, 20);
                        break;
                    default: break;
                }
            }
            if (DropdownList.List(new Rect(Screen.width / 2 + 10, 10, 100f, 20f), ref showList2, ref listEntry2, list[listEntry2], list, listStyle))
            {
                picked2 = true;
            }
            if (picked2)
            {
                // The switches run in dropdown order, so if two dropdowns choose the same camera
                // the later one wins. Top in the first and third dropdowns leaves the top camera
                // in the bottom-left quadrant.
                switch (list[listEntry2].text)
                {
                    case "Top":
                        topCamera.rect = new Rect(.5f, .5f, .5f, .5f);
                        topCameraPosition = new Rect(Screen.width / 2 + 120, 15, 200f, 20);
                        break;
                    case "Front":
                        frontCamera.rect = new Rect(.5f, .5f, .5f, .5f);
                        frontCameraPosition = new Rect(Screen.width / 2 + 120, 15, 200f, 20);
                        break;
                    case "Left":
                        leftCamera.rect = new Rect(.5f, .5f, .5f, .5f);
                        leftCameraPosition = new Rect(Screen.width / 2 + 120, 15, 200f, 20);
                        break;
                    case "Right":
                        rightCamera.rect = new Rect(.5f, .5f, .5f, .5f);
                        rightCameraPosition = new Rect(Screen.width / 2 + 120, 15, 200f, 20);
                        break;
                    default: break;
                }
            }
            if (DropdownList.List(new Rect(10f, Screen.height / 2 + 10, 100f, 20f), ref showList3, ref listEntry3, list[listEntry3], list, listStyle))
            {
                picked3 = true;
            }
            if (picked3)
            {
                switch (list[listEntry3].text)
                {
                    case "Top":
                        topCamera.rect = new Rect(0f, 0f, .5f, .5f);
                        topCameraPosition = new Rect(120f, Screen.height / 2 + 15, 200f, 20);
                        break;
                    case "Front":
                        frontCamera.rect = new Rect(0f, 0f, .5f, .5f);
                        frontCameraPosition = new Rect(120f, Screen.height / 2 + 15, 200f, 20);
                        break;
                    case "Left":
                        leftCamera.rect = new Rect(0f, 0f, .5f, .5f);
                        leftCameraPosition = new Rect(120f, Screen.height / 2 + 15, 200f, 20);
                        break;
                    case "Right":
                        rightCamera.rect = new Rect(0f, 0f, .5f, .5f);
                        rightCameraPosition = new Rect(120f, Screen.height / 2 + 15, 200f, 20);
                        break;
                    default: break;
                }
            }
            // Every camera that no dropdown selects is hidden on each call. Three dropdowns for
            // four cameras always leave at least one
            // unselected.
            if (listEntry1 != 0 && listEntry2 != 0 && listEntry3 != 0)
            {
                // A zero-size viewport stops the camera drawing on screen, and its slider goes
                // back off-screen.
                topCamera.rect = new Rect(0f, 0f, 0f, 0f);
                topCameraPosition = new Rect(-100f, -100f, 10f, 10f);
            }
            if (listEntry1 != 1 && listEntry2 != 1 && listEntry3 != 1)
            {
                frontCamera.rect = new Rect(0f, 0f, 0f, 0f);
                frontCameraPosition = new Rect(-100f, -100f, 10f, 10f);
            }
            if (listEntry1 != 2 && listEntry2 != 2 && listEntry3 != 2)
            {
                leftCamera.rect = new Rect(0f, 0f, 0f, 0f);
                leftCameraPosition = new Rect(-100f, -100f, 10f, 10f);
            }
            if (listEntry1 != 3 && listEntry2 != 3 && listEntry3 != 3)
            {
                rightCamera.rect = new Rect(0f, 0f, 0f, 0f);
                rightCameraPosition = new Rect(-100f, -100f, 10f, 10f);
            }

            // Every slider is drawn on each call, off-screen ones included, and its value feeds
            // the camera's orthographic size.
            topCameraDefaultValue = GUI.HorizontalSlider(topCameraPosition, topCameraDefaultValue, topCameraMinValue, topCameraMaxValue);
            frontCameraDefaultValue = GUI.HorizontalSlider(frontCameraPosition, frontCameraDefaultValue, frontCameraMinValue, frontCameraMaxValue);
            leftCameraDefaultValue = GUI.HorizontalSlider(leftCameraPosition, leftCameraDefaultValue, leftCameraMinValue, leftCameraMaxValue);
            rightCameraDefaultValue = GUI.HorizontalSlider(rightCameraPosition, rightCameraDefaultValue, rightCameraMinValue, rightCameraMaxValue);

            topCamera.orthographicSize = topCameraDefaultValue;
            frontCamera.orthographicSize = frontCameraDefaultValue;
            leftCamera.orthographicSize = leftCameraDefaultValue;
            rightCamera.orthographicSize = rightCameraDefaultValue;

            // Game speed from 0.1 to 1 is applied directly to Time.timeScale, which also slows
            // physics and the ball.
            speedExecution = GUI.HorizontalSlider(new Rect(Screen.width / 2 + 10, Screen.height / 2 + 15, 200f, 20f), speedExecution, .1f, 1f); 
            Time.timeScale = speedExecution;

            // Label priority: if the hero holds the ball it reads Launch, if the ball is below y 0
            // it reads Show, and otherwise it reads Hide.
            if (heroCharacter.HaveBall(true))
            {
                buttonText = "Launch Ball";
            }
            else if (ball.position.y < 0)
            {
                buttonText = "Show Ball";
            }
            else
            {
                buttonText = "Hide Ball";
            }

            if (GUI.Button(new Rect(Screen.width / 2 + 220, Screen.height / 2 + 10, 100f, 20f), new GUIContent(buttonText)))
            {
                if (heroCharacter.HaveBall(true))
                {
                    // Resets the reference meshes to the ok material before launching along +x, so
                    // that only a new hit marks them.
                    referenceController.Reset();
                    HeroNormalLaunchData d = new HeroNormalLaunchData {
                        direction = new Vector2(1, 0)
                    };
                    heroCharacter.PrepareLaunch(d);
                }
                else
                {
                    if (ballWorking)
                    {
                        ballWorking = false;
                        // Hiding parks the ball at y -6.55, below 0 so the label reads Show, and
                        // zeroes its velocity. Showing puts it above 0 and pushes it along -x.
                        ball.position = new Vector3(0, -6.55f, 0);
                        ball.GetComponent<Rigidbody>().velocity = Vector3.zero;
                    }
                    else
                    {
                        ballWorking = true;
                        ball.position = new Vector3(0f, 2.003517f, 0);
                        ball.GetComponent<Rigidbody>().AddForce(new Vector3(-700, 0));
                        // These are the same last-player and team values that
                        // RestartBallPlayerAndTeam reapplies on collision.
                        ball.GetComponent<BallController>().SetLastPlayer(3);
                        ball.GetComponent<BallController>().SetLastTeam(2);
                    }
                }
            }
        }
    }
}
