/*
 * Panel for the settings tabs. In the main menu flow state, Show lights tab 4's breadcrumb only
 * while Chat catalog items remain unvisited. Hide writes PlayerPrefs to disk before the base hide.
 */
using UnityEngine.Rendering;
using UnityEngine.EventSystems;
using UnityEngine;

namespace PixelCustomMenuSystem.SpecificImplementation {
    public class SettingsPanelWindow : PanelWindowController {
        public override void PreloadInfo() {
            base.PreloadInfo();
        }

        public override void Show(UIManager uiManager) {
            base.Show(uiManager);

            if(GameNetworkManager.Instance.FlowManager.currentFlowState != FlowManager.FlowState.MainMenu) {
                return;
            }
            // Cleared first, so a breadcrumb left on from an earlier show goes away once every
            // Chat item is visited.
            tabs[4].ChangeBreadcrumbState(false);
            if(SaveDataManager.Data.HasThisCatalogItemsToVisit("Chat")) {
                tabs[4].ChangeBreadcrumbState(true);
            }
        }

        public override void Hide(bool disableCanvas = true) {
            PlayerPrefs.Save();
            base.Hide(disableCanvas);
        }
    }
}
