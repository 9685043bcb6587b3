/*
 * Runs a hand menu made of tab buttons, one view controller per tab, category subviews and popups.
 * AddTab builds the buttons, the CreateView methods build views from wrapper prefabs, and the
 * RegisterView methods record the controllers that drive those views. The Show overloads hide the
 * current tab and any popup, then show the requested tab and select its button. The selected tab
 * and category ids live on the shared MenuContainerViewData. A tab must have both a button from
 * AddTab and a controller from RegisterView before it is shown, and category calls need that tab's
 * controller to be a CategoryViewController; ShowPopup and HidePopup keep at most one popup open.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Bowser.Core;
using UnityEngine;

namespace Bowser.Menus
{
	public sealed class TabAlreadyExistsException : Exception
	{
		public TabAlreadyExistsException(string tab, object @object)
			: base($"TabAlreadyExistsException. Cannot set '{@object}' to tab '{tab}', it already exists.")
		{
		}
	}

	public sealed class TabNotFoundException : Exception
	{
		/// <summary>
		/// Both Show overloads throw this when no controller is registered under the id; the
		/// category overload also throws it when the controller is not a CategoryViewController.
		/// </summary>
		public TabNotFoundException(string tab)
			: base("TabNotFoundException " +
			       $". Tab '{tab}' cannot be found.")
		{
		}
	}

	public sealed class CategoryMissingException : Exception
	{
		public CategoryMissingException(string tab, string category)
			: base($"CategoryMissingException. Cannot add '{category}' to tab '{tab}', " +
			       $"no category is setup for '{tab}'.")
		{
		}
	}

	public sealed class CategoryOnlyException : Exception
	{
		public CategoryOnlyException(string tab, object @object)
			: base($"CategoryOnlyException. Cannot add '{@object}' to tab '{tab}', it is a category.")
		{
		}
	}

	public class MenuContainerViewController : IMenuSectionButtonListener, IPopupContainerController
	{
		public event Action<bool> onPopupDisplayedChanged;

		private readonly MenuContainerViewData data;

		/// <summary>
		/// Tab buttons filled by AddTab; the Show paths index this directly, so a shown tab with no
		/// button throws KeyNotFoundException.
		/// </summary>
		private Dictionary<string, MenuSectionButtonData> tabIdToTabInstance;
		/// <summary>
		/// View data from the public CreateView, keyed by tab id; Add throws if a tab gets a second
		/// view.
		/// </summary>
		private Dictionary<string, MenuViewData> tabIdToView;

		/// <summary>
		/// Controllers from the two-argument RegisterView; Show() with no selection falls back to
		/// the first key this dictionary enumerates.
		/// </summary>
		private Dictionary<string, MenuViewController> tabIdToMenuView;
		/// <summary>
		/// ShowPopup accepts only popups registered here through RegisterPopupView.
		/// </summary>
		private HashSet<MenuViewController> popups;

		/// <summary>
		/// The popup on screen, or null when none is.
		/// </summary>
		private MenuViewController currentPopup;
		private IHandMenuTracking tracking;

		public MenuContainerViewController(MenuContainerViewData data, IHandMenuTracking tracking)
		{
			this.data = data;
			this.tracking = tracking;
			tabIdToTabInstance = new Dictionary<string, MenuSectionButtonData>();
			tabIdToView = new Dictionary<string, MenuViewData>();
			tabIdToMenuView = new Dictionary<string, MenuViewController>();
			popups = new HashSet<MenuViewController>();
		}

		public void SetTabsVisible(bool tabsVisible)
		{
			data.tabContainer.gameObject.SetActive(tabsVisible);
		}

		public void AddTab(IMenuSectionInfo menuSectionInfo)
		{
			// A section's custom prefab wins over the shared tab prefab, and the button is
			// parented under tabContainer.
			MenuSectionButtonData tabInstance = UnityEngine.Object.Instantiate(menuSectionInfo.HasCustomPrefab ? menuSectionInfo.CustomPrefab : data.tabPrefab, data.tabContainer);
			tabInstance.transform.ResetTransform();
			tabInstance.Setup(menuSectionInfo);
			tabInstance.SetListener(this);
			// Buttons start unselected; the Show methods select them.
			tabInstance.SetSelected(false);
			tabIdToTabInstance.Add(menuSectionInfo.ID, tabInstance);
		}

		public TMenuViewData CreateView<TMenuViewData>(MenuViewPrefab viewContainerPrefab, string tab)
			where TMenuViewData : MenuViewData
		{
			// The view goes under the main view container and is stamped with its tab id; Add
			// throws ArgumentException if the tab already has a view.
			TMenuViewData viewInstance = CreateView<TMenuViewData>(viewContainerPrefab, data.viewContainer);
			viewInstance.tabId = tab;
			tabIdToView.Add(tab, viewInstance);

			return viewInstance;
		}

		public TMenuViewData CreateSubview<TMenuViewData>(
				MenuViewPrefab viewContainerPrefab, string tab, string category)
			where TMenuViewData : MenuViewData
		{
			// Subviews need the tab's controller already registered as a CategoryViewController,
			// otherwise a plain Exception is thrown.
			if (tabIdToMenuView.TryGetValue(tab, out MenuViewController tabViewController)
			    && tabViewController is CategoryViewController categoryViewController)
			{
				TMenuViewData viewInstance = CreateView<TMenuViewData>(viewContainerPrefab, categoryViewController.ViewContainer);
				viewInstance.tabId = tab;
				// Called only after the new view has been parented under the category's container.
				categoryViewController.UpdateState();
				return viewInstance;
			}

			throw new Exception();
		}

		public TMenuViewData CreatePopupView<TMenuViewData>(MenuViewPrefab viewContainerPrefab)
			where TMenuViewData : MenuViewData
		{
			return CreateView<TMenuViewData>(viewContainerPrefab, data.popupContainer);
		}

		/// <summary>
		/// Instantiates the whole wrapper, checks that its menuView is set and of the requested
		/// type, and moves that inner view into the container. It then destroys the wrapper. The
		/// view survives because it was reparented out before Destroy, which Unity defers to the
		/// end of the frame.
		/// </summary>
		private TMenuViewData CreateView<TMenuViewData>(MenuViewPrefab viewContainerPrefab, Transform viewContainer)
				where TMenuViewData : MenuViewData
		{
			MenuViewPrefab viewInstance = UnityEngine.Object.Instantiate(viewContainerPrefab);
			MenuViewData menuView = viewInstance.menuView;

			if (menuView == null)
			{
				throw new NullReferenceException(
						$"ViewContainer '{viewContainerPrefab}' has no 'menuView' set.");
			}

			if (!(menuView is TMenuViewData))
			{
				throw new InvalidCastException($"View cannot cast '{viewContainerPrefab}' to '{typeof(TMenuViewData)}'");
			}

			TMenuViewData view = menuView as TMenuViewData;
			RectTransform viewRectTransform = view.RectTransform;
			// With worldPositionStays false the local values below apply directly, and anchors
			// 0..1 with sizeDelta zero stretch the view to fill its container exactly.
			viewRectTransform.SetParent(viewContainer, false);
			viewRectTransform.localPosition = Vector3.zero;
			viewRectTransform.anchorMin = Vector2.zero;
			viewRectTransform.anchorMax = Vector2.one;
			viewRectTransform.sizeDelta = Vector2.zero;
			viewRectTransform.localRotation = Quaternion.identity;
			viewRectTransform.localScale = Vector3.one;

			// Views start inactive; a controller's Show activates them.
			view.gameObject.SetActive(false);
			UnityEngine.Object.Destroy(viewInstance.gameObject);

			return view;
		}

		public void RegisterView<TMenuView>(TMenuView menuView, string tabId) where TMenuView : MenuViewController
		{
			// Dictionary.Add throws if the tab id is already registered.
			tabIdToMenuView.Add(tabId, menuView);
		}

		public void RegisterView<TMenuView>(TMenuView menuView, string tab, string category)
			where TMenuView : MenuViewController
		{
			if (tabIdToMenuView.TryGetValue(tab, out MenuViewController tabViewController)
			    && tabViewController is CategoryViewController categoryViewController)
			{
				categoryViewController.RegisterView(menuView, category);
			}
			else
			{
				throw new Exception("Tab didn't exist or it is not a category.");
			}
		}

		public void RegisterPopupView<TMenuView>(TMenuView popupView) where TMenuView : MenuViewController
		{
			popups.Add(popupView);
		}

		void IMenuSectionButtonListener.OnSectionButtonClicked(MenuSectionButtonData menuTabData)
		{
			Show(menuTabData.sectionId);
		}

		public void Show()
		{
			// First() throws InvalidOperationException when no tab controller has been registered.
			if (string.IsNullOrEmpty(data.selectedTabId))
			{
				data.selectedTabId = tabIdToMenuView.Keys.First();
			}

			Show(data.selectedTabId);
		}

		public void Show(string tabId)
		{
			// This must run before the selection is cleared, because HideCurrentSection finds the
			// old tab through selectedTabId.
			HideCurrentSection();

			// The selection is cleared first, so if the lookup throws, it stays empty rather than
			// naming a tab that is already hidden.
			data.selectedTabId = string.Empty;
			data.selectedCategoryId = string.Empty;

			if (tabIdToMenuView.TryGetValue(tabId, out MenuViewController tabInstance))
			{
				tabInstance.Show();
				tabIdToTabInstance[tabId].SetSelected(true);
			}
			else
			{
				throw new TabNotFoundException(tabId);
			}

			data.selectedTabId = tabId;

			// Only this overload reports the tab change to tracking.
			tracking.HandMenuTabChanged(tabId);
		}

		private void HideCurrentSection()
		{
			// When nothing is selected, or the id has no controller, there is nothing to hide.
			if (!string.IsNullOrEmpty(data.selectedTabId)
			    && tabIdToMenuView.TryGetValue(data.selectedTabId, out MenuViewController tabInstance))
			{
				// The popup is closed while selectedTabId still names the tab, so HidePopup's
				// OnPopupRemoved reaches that tab.
				if (currentPopup != null)
				{
					HidePopup(currentPopup);
				}

				tabInstance.Hide();
				tabIdToTabInstance[data.selectedTabId].SetSelected(false);
			}
		}

		public void Show(string tabId, string category)
		{
			// Switching category inside the tab that is already selected leaves the tab shown, and
			// the selection is not cleared before the lookup here.
			if (!string.Equals(data.selectedTabId, tabId))
			{
				HideCurrentSection();
			}

			if (tabIdToMenuView.TryGetValue(tabId, out MenuViewController tabInstance)
			    && tabInstance is CategoryViewController categoryTabInstance)
			{
				categoryTabInstance.Show(category);
				tabIdToTabInstance[tabId].SetSelected(true);
			}
			else
			{
				throw new TabNotFoundException(tabId);
			}

			data.selectedTabId = tabId;
			data.selectedCategoryId = category;
		}

		/// <summary>
		/// This indexes tabIdToMenuView by selectedTabId, so a tab must already be shown or the
		/// indexer throws.
		/// </summary>
		public void ShowPopup(MenuViewController popup)
		{
			if (popups.Contains(popup))
			{
				if (currentPopup != null)
				{
					// A previous popup is hidden directly rather than through HidePopup, so the
					// tab stays covered and no false event fires between popups.
					currentPopup.Hide();
				}

				currentPopup = popup;
				popup.Show();
				tabIdToMenuView[data.selectedTabId].OnHiddenByPopup();
				onPopupDisplayedChanged?.Invoke(true);
			}
			else
			{
				BowserLog.LogError($"Cannot show popup {popup}, it is not registered to this view container!", this);
			}
		}

		public void HidePopup(MenuViewController popup)
		{
			// Matched by reference, so only the popup on screen can be hidden; the tab is then
			// uncovered through OnPopupRemoved.
			if (popup == currentPopup)
			{
				popup.Hide();
				currentPopup = null;
				tabIdToMenuView[data.selectedTabId].OnPopupRemoved();
				onPopupDisplayedChanged?.Invoke(false);
			}
			else
			{
				BowserLog.LogWarning($"Cannot hide popup {popup}, it is not currently displayed!", this);
			}
		}
	}
}
