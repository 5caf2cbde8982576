/*
 * Builds one button per entry in the localized Important.Servers JSON object, which maps display
 * names to addresses; pressing a button hands its address to the UIManager cast to StartGame.
 * Because these buttons exist only at runtime, the navigable element list is refreshed later: Init
 * schedules a flag 0.1 s ahead, and the next LateUpdate searches the elements, shows them, sets
 * them to Normal and focuses the first.
 */
namespace PixelCustomMenuSystem.SpecificImplementation
{
    using System.Collections.Generic;
    using I2.Loc;
    using PlayFab.Json;
    using TMPro;
    using UnityEngine;
    using Sirenix.OdinInspector;

    /// <summary>
    /// This class implements all functions to show servers dynamically
    /// </summary>
    public class ServerPanelWindow : GenericWindowController
    {
        [BoxGroup("Class Parameters", ShowLabel = true, CenterLabel = true)]
        [Space(10)]
        [SerializeField]
        private GameObject serversContentPanel;

        [BoxGroup("Class Parameters", ShowLabel = true, CenterLabel = true)]
        [SerializeField]
        [Space(10)]
        private GameObject serverButton;

        private bool exitRecalculate;

        protected override bool Init()
        {
            bool init = base.Init();

            // When base.Init returns true, this method returns true at once and builds no buttons.
            if (init)
                return true;

            Dictionary<string, string> servers = JsonWrapper.DeserializeObject<Dictionary<string, string>>(ScriptLocalization.Important.Servers);
            foreach (KeyValuePair<string, string> server in servers)
            {
                GameObject buttonGO = Instantiate(this.serverButton, Vector3.one, Quaternion.identity, this.serversContentPanel.transform);
                // Removes the Localize component so it cannot replace the server name written on
                // the next line.
                Destroy(buttonGO.GetComponentInChildren<Localize>());
                buttonGO.GetComponentInChildren<TextMeshProUGUI>().text = server.Key;

                string ip = server.Value;
                // The lambda captures this entry's ip; uiManager must be a StartGame or the cast
                // throws on press.
                EventActionListHelper.AddAndBindToAction(this.subscribedEvents, () => { ((StartGame)uiManager).SetServer(ip); }, buttonGO.GetComponent<VisualElementController>().onPressEvent);
            }

            this.Invoke("DelayRecalculate", 0.1f);

            return false;
        }

        private void DelayRecalculate()
        {
            this.exitRecalculate = true;
        }

        private void LateUpdate()
        {
            if (!this.exitRecalculate)
                return;

            // Cleared first so the refresh runs once per scheduled DelayRecalculate.
            this.exitRecalculate = false;

            this.SearchElements();

            for (int i = 0; i < this.allEllements.Length; i++)
            {
                if (this.allEllements[i] != null)
                {
                    // Each element is moved to Show and then to Normal, in that order.
                    this.allEllements[i].ChangeState(VisualElementController.States.Show);
                    this.allEllements[i].ChangeState(VisualElementController.States.Normal);
                }
            }

            if (this.firstElement != null)
            {
                AssignNewCurrentElement(this.firstElement);
            }
        }
    }
}
