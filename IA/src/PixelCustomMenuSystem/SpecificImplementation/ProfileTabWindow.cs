/*
 * On show, clears the breadcrumbs on tabs 1 and 2, then turns each back on only while saved data
 * still has unvisited Avatar or Frame catalog items, respectively.
 */
using UnityEngine.EventSystems;
using UnityEngine;

namespace PixelCustomMenuSystem.SpecificImplementation {
    public class ProfileTabWindow: PanelWindowController {

        public override void Show(UIManager uiManager) {
            base.Show(uiManager);

            // Pestañas            
            tabs[1].ChangeBreadcrumbState(false);
            tabs[2].ChangeBreadcrumbState(false);

            if (SaveDataManager.Data.HasThisCatalogItemsToVisit("Avatar")) {
                tabs[1].ChangeBreadcrumbState(true);
            }

            if(SaveDataManager.Data.HasThisCatalogItemsToVisit("Frame")){
                tabs[2].ChangeBreadcrumbState(true);
            }
        }
    }
}
