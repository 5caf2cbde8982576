/*
 * Each time the hero tab panel opens, tab 3's breadcrumb is shown only while some skin item is
 * still unvisited.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

namespace PixelCustomMenuSystem.SpecificImplementation
{
	public class HeroTabWindow: PanelWindowController
	{
        public override void Show(UIManager uiManager)
        {
            base.Show(uiManager);

            tabs[3].ChangeBreadcrumbState(false);
            if (SaveDataManager.Data.HasThisCatalogItemsToVisit("Skin")) tabs[3].ChangeBreadcrumbState(true);
        }
	}
}
