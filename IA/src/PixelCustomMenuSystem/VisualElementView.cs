/*
 * Base view for a menu element. It stores a separate list of IVisualEffect objects for each visual
 * state (show, hide, normal, hover, pressed, disabled, loading). Calling one of the VisualEffectOn
 * methods runs Start or End on that state's effects. Every effect is initialised once, in Awake or
 * on the first effect call, whichever comes first. In the editor, Odin HideIf conditions use
 * CheckState to hide the arrays for states a sibling VisualElementController excludes. A button
 * fills empty image and text references on recolor and sprite-swap effects from child components.
 */
using System.Linq;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace PixelCustomMenuSystem
{
	public abstract class VisualElementView : SerializedMonoBehaviour
	{
		/// <summary>
		/// Guards Init so each effect's Init runs only once per component instance.
		/// </summary>
		bool init;

		[TitleAttribute("On Show", null, TitleAlignments.Left, true, true)]
		[HideIf("CheckOnShow", true)]
		[SerializeField] IVisualEffect[] visualElementsShow;

		[TitleAttribute("On Hide", null, TitleAlignments.Left, true, true)]
		[HideIf("CheckOnHide", true)]
		[SerializeField] IVisualEffect[] visualElementsHide;

		[TitleAttribute("On Normal", null, TitleAlignments.Left, true, true)]
		[HideIf("CheckOnNormal", true)]
		[SerializeField] IVisualEffect[] visualElementsNormal;

		[TitleAttribute("On Hover", null, TitleAlignments.Left, true, true)]
		[HideIf("CheckOnHover", true)]
		[SerializeField] IVisualEffect[] visualElementsHover;

		[TitleAttribute("On Pressed", null, TitleAlignments.Left, true, true)]
		[HideIf("CheckOnPress", true)]
		[SerializeField] IVisualEffect[] visualElementsPress;

		[TitleAttribute("On Disabled", null, TitleAlignments.Left, true, true)]
		[HideIf("CheckOnDisabled", true)]
		[SerializeField] IVisualEffect[] visualElementsDisabled;

		[TitleAttribute("On Loading", null, TitleAlignments.Left, true, true)]
		[HideIf("CheckOnLoading", true)]
		[SerializeField] IVisualEffect[] visualElementsLoading;


		[SerializeField] [FoldoutGroup("Special Properties")] GameObject equippedGameObject;

		[SerializeField] [FoldoutGroup("Special Properties")] GameObject newItemBreadCrumb;

		public void UpdateVisualState()
		{

		}

		public void ChangeEquippedState(bool value)
		{
			// equippedGameObject is used without a null check, so it must be assigned before this
			// is called.
			equippedGameObject.SetActive(value);
		}

		public void ChangeNewItemBreadcrumbState(bool value)
		{
			if(newItemBreadCrumb != null)
			{
				newItemBreadCrumb.SetActive(value);
			}
		}

		/// <summary>
		/// Passing start as false calls End on these effects instead of Start. WindowView uses this
		/// to stop show effects when hiding.
		/// </summary>
		public void VisualEffectOnShow(bool start = true)
		{
			Iterate(start, visualElementsShow);
		}
		

		public void VisualEffectOnHide(bool start = true)
		{
			Iterate(start, visualElementsHide);
		}

		public void VisualEffectOnNormal(bool start = true)
		{
			Iterate(start, visualElementsNormal);
		}

		public void VisualEffectOnHover(bool start = true)
		{
			Iterate(start, visualElementsHover);
		}


		public void VisualEffectOnPress(bool start = true)
		{
			Iterate(start, visualElementsPress);
		}
		
		public void VisualEffectOnDisabled(bool start = true)
		{
			Iterate(start, visualElementsDisabled);
		}

		public void VisualEffectOnLoading(bool start = true)
		{
			Iterate(start, visualElementsLoading);
		}


		/// <summary>
		/// The flag is set before the effects are initialised, and the same guard protects both
		/// Awake and every Iterate call.
		/// </summary>
		void Init()
		{
			if(init)
			{
				return;
			}

			init = true;

			IterateInit(visualElementsShow);
			IterateInit(visualElementsHide);
			IterateInit(visualElementsNormal);
			IterateInit(visualElementsHover);
			IterateInit(visualElementsPress);
			IterateInit(visualElementsDisabled);
			IterateInit(visualElementsLoading);
		}

		void Iterate(bool start, IVisualEffect[] array)
		{
			Init();

			if(start)
			{
				IterateStart(array);
			}
			else
			{
				IterateEnd(array);
			}
		}

		/// <summary>
		/// A null array means the state has no effects and is skipped. Entries inside the array are
		/// called without null checks.
		/// </summary>
		void IterateStart(IVisualEffect[] array)
		{
			if(array == null)
			{
				return;
			}

			for(int i = 0; i < array.Length; i++)
			{
				array[i].Start();
			}
		}

		void IterateEnd(IVisualEffect[] array)
		{
			if(array == null)
			{
				return;
			}

			for(int i = 0; i < array.Length; i++)
			{
				array[i].End();
			}
		}

		void IterateInit(IVisualEffect[] array)
		{
			if(array == null)
			{
				return;
			}

			for(int i = 0; i < array.Length; i++)
			{
				array[i].Init();
			}
		}

		void Awake()
		{
			Init();
		}

		[Button("Establecer elementos null", ButtonSizes.Medium)]
		void SetNullElements()
		{
			IterateSetUp(visualElementsShow);
			IterateSetUp(visualElementsHide);
			IterateSetUp(visualElementsNormal);
			IterateSetUp(visualElementsHover );
			IterateSetUp(visualElementsPress);
			IterateSetUp(visualElementsDisabled);
			IterateSetUp(visualElementsLoading);
		}

		/// <summary>
		/// The exact GetType comparison matches only RecolorEffect and SpriteSwapEffect themselves,
		/// not subclasses. Only null references are filled. They are taken from children, including
		/// inactive ones, and each new color or sprite array is sized to match the found components
		/// and left at default values.
		/// </summary>
		void IterateSetUp(IVisualEffect[] array)
		{
			if(array == null)
			{
				return;
			}

			for(int i = 0; i < array.Length; i++)
			{
				if(array[i].GetType() == typeof(RecolorEffect))
				{
					RecolorEffect element = (RecolorEffect) array[i];
					if(element.elementImage == null)
					{
						element.elementImage = this.GetComponentsInChildren<Image>(true);
						element.newImageColor = new Color[element.elementImage.Length];
					}

					if(element.text == null)
					{
						element.text = this.GetComponentsInChildren<TextMeshProUGUI>(true);
						element.newTextColor = new Color[element.text.Length];
					}
				}

				if(array[i].GetType() == typeof(SpriteSwapEffect))
				{
					SpriteSwapEffect element = (SpriteSwapEffect) array[i];
					if(element.elementImage == null)
					{
						element.elementImage = this.GetComponentsInChildren<Image>(true);
						element.newSprites = new Sprite[element.elementImage.Length];
					}

					if(element.text == null)
					{
						element.text = this.GetComponentsInChildren<TextMeshProUGUI>(true);
						element.newTextColor = new Color[element.text.Length];
					}
				}
			}
		}

		bool CheckOnShow()
		{
			return CheckState(VisualElementController.States.Show);
		}

		bool CheckOnHide()
		{
			return CheckState(VisualElementController.States.Hide);
		}

		bool CheckOnNormal()
		{
			return CheckState(VisualElementController.States.Normal);
		}

		bool CheckOnHover()
		{
			return CheckState(VisualElementController.States.Hover);
		}

		bool CheckOnPress()
		{
			return CheckState(VisualElementController.States.Pressed);
		}

		bool CheckOnDisabled()
		{
			return CheckState(VisualElementController.States.Disabled);
		}

		bool CheckOnLoading()
		{
			return CheckState(VisualElementController.States.Loading);
		}

		/// <summary>
		/// Returns true when the inspector should hide the state's array. With a controller, a null
		/// includedStates hides every state and an empty array shows every state. Otherwise a state
		/// is hidden unless it is listed: for example, {Normal, Hover} hides Pressed and shows
		/// Hover. Without a controller, only Normal and Hide are shown.
		/// </summary>
		bool CheckState(VisualElementController.States state)
		{
			VisualElementController visualElementController = this.GetComponent<VisualElementController>();

			if(visualElementController != null)
			{
				return visualElementController.includedStates == null || (visualElementController.includedStates.Length != 0 && !visualElementController.includedStates.Contains(state));
			}
			else
			{
				return !(state == VisualElementController.States.Normal || state == VisualElementController.States.Hide);
			}
		}
	}
}
