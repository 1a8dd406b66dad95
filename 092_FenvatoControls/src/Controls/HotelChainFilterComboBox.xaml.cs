/*
 * Implements a WPF dropdown filter for picking hotel chains, with chains grouped under their
 * brands and narrowed by a search box. DisplayInControl turns the Chain objects in ItemsSource
 * into HotelBrandAndChainNode objects: one brand node per BrandCode, holding its chains, plus a
 * top-level node for each chain with a blank brand code. The result is bound to an ItemsControl
 * taken from the combo box template when the control loads. When the user ticks a node,
 * OnBrandAndChainSelectionChanged updates SelectedItems and a separate record of selected nodes
 * that survives rebuilds. When SelectedItems changes, SelectNodes sets each node's IsSelected and
 * IsHighlighted, and two skip flags stop these two paths from feeding each other.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Fenvato.Controls.Controls.Models;
using Fenvato.Controls.Extensions;
using Fenvato.Controls.Models.Entities;
using Fenvato.Controls.ViewModels;

namespace Fenvato.Controls.Controls
{
	/// <summary>
	///     Комбобокс выбора отелей
	/// </summary>
	public partial class HotelChainFilterComboBox
	{
		/// <summary>
		/// Every new value calls OnItemsSourceChanged, which rebuilds the whole node list.
		/// </summary>
		public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register(
			"ItemsSource",
			typeof(ObservableCollection<Chain>),
			typeof(HotelChainFilterComboBox),
			new FrameworkPropertyMetadata(
				new ObservableCollection<Chain>(),
				OnItemsSourceChanged));

		/// <summary>
		/// Every collection assigned here is subscribed to in OnSelectedItemsChanged, so later
		/// edits to it also reach SelectNodes.
		/// </summary>
		public static readonly DependencyProperty SelectedItemsProperty = DependencyProperty.Register(
			"SelectedItems",
			typeof(ObservableCollection<Chain>),
			typeof(HotelChainFilterComboBox),
			new FrameworkPropertyMetadata(
				new ObservableCollection<Chain>(),
				OnSelectedItemsChanged));

		/// <summary>
		/// Top-level nodes: brand nodes and unbranded chain nodes. The list is cleared and rebuilt
		/// with new node objects on every DisplayInControl call.
		/// </summary>
		private readonly ObservableCollection<HotelBrandAndChainNode> _brandAndChainNodeList;
		/// <summary>
		/// Nodes the user selected, with at most one per Code. It is kept across rebuilds and
		/// filtering, and UpdateSelectedItems rebuilds SelectedItems from it.
		/// </summary>
		private readonly ObservableCollection<HotelBrandAndChainNode> _allSelectedBrandNodes;
		/// <summary>
		/// Both template parts stay null until OnLoaded finds them.
		/// </summary>
		private ItemsControl? _brandAndChainNodesItemsControl;
		private ScrollViewer? _dropDownScrollViewer;

		/// <summary>
		/// Set while node IsSelected values are changed in code, so OnBrandAndChainSelectionChanged
		/// does not raise the public events once per node.
		/// </summary>
		private bool _isSkipChainSelectionChanged;
		/// <summary>
		/// Only OnSelectedItemsChanged reads this flag, and that runs when the property is
		/// replaced. Add and Remove on the collection still reach SelectNodes through
		/// CollectionChanged.
		/// </summary>
		private bool _isSkipSelectedItemsChanged;

		/// <summary>
		///     Инициализация
		/// </summary>
		public HotelChainFilterComboBox()
		{
			InitializeComponent();
			// The combo box asks for item containers by flat index during keyboard navigation;
			// GetItemByIndex resolves them.
			HotelChainComboBox!.GetComboBoxItemByIndex = GetItemByIndex;
			HotelChainComboBox.ComboBoxItemEnterPress += HotelChainComboBoxItemEnterPress;

			// The box text shows how many chains are selected, so it starts at zero.
			HotelChainComboBox.Text = 0.ToString();
			_brandAndChainNodeList = new ObservableCollection<HotelBrandAndChainNode>();
			_allSelectedBrandNodes = new ObservableCollection<HotelBrandAndChainNode>();
			// Named template parts can be looked up only after the template has been applied,
			// which is why this waits for Loaded.
			Loaded += OnLoaded;
		}

		/// <summary>
		///     Изменение выбранных сетей и отелей
		/// </summary>
		public event Action? SelectedItemsChanged;

		/// <summary>
		///     Событие выбора сети
		/// </summary>
		public event RoutedEventHandler? SelectionChanged;

		#region Public Properties

		/// <summary>
		///     Источник
		/// </summary>
		public ObservableCollection<Chain> ItemsSource
		{
			get
			{
				// Returns a filtered view, not the stored value. With filter text set, each read
				// builds a new collection, so changes made to it never reach the stored source.
				return FilterChains(
					(ObservableCollection<Chain>) GetValue(ItemsSourceProperty),
					ChainFilterText);
			}
			set => SetValue(ItemsSourceProperty, value);
		}

		/// <summary>
		///     Выбранные сети
		/// </summary>
		public ObservableCollection<Chain> SelectedItems
		{
			get => (ObservableCollection<Chain>) GetValue(SelectedItemsProperty);
			set => SetValue(SelectedItemsProperty, value);
		}

		/// <summary>
		///     Текст поиска
		/// </summary>
		public string? ChainFilterText { get; set; }

		#endregion Public Properties

		#region Events

		/// <summary>
		///     Очистка выбранных сетей
		/// </summary>
		public void ClearSelection()
		{
			SelectedItems.Clear();
			_dropDownScrollViewer?.ScrollToTop();
		}

		/// <summary>
		///     Очистка фильтра поиска
		/// </summary>
		/// <param name="sender">Отправитель события</param>
		/// <param name="e">Аргументы события</param>
		public void ClearChainSearchTextButton_OnClick(object sender, RoutedEventArgs e)
		{
			// A full rebuild (false) also rebuilds SelectedItems from the saved node selections.
			ClearChainSearchText();
			DisplayInControl(false);
		}

		/// <summary>
		///     Изменение значения фильтра поиска
		/// </summary>
		/// <param name="sender">Отправитель события</param>
		/// <param name="e">Аргументы события</param>
		public void HotelChainFilterTextBox_OnTextChanged(object sender, TextChangedEventArgs e)
		{
			if (sender is TextBox textBox)
			{
				// Passing true rebuilds the nodes without rebuilding SelectedItems from the saved
				// nodes while the user types. SelectNodes then restores the ticks and the search
				// highlight on the fresh nodes.
				ChainFilterText = textBox.Text;
				DisplayInControl(true);
				SelectNodes();
			}
		}

		public void HotelChainFilterTextBox_OnKeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Return)
			{
				// Enter selects every node that SelectNodes highlighted: the best-matching brand
				// and its chains, or a single matching chain.
				var highlightedBrandNodes = GetAllChainsAndBrands()?
					.Where(t => t.IsHighlighted);

				if (highlightedBrandNodes == null)
				{
					return;
				}

				foreach (var node in highlightedBrandNodes)
				{
					// The node is recorded in the persistent set before its IsSelected is set.
					AddBrandNodeToSelected(node);
					node.IsSelected = true;
				}
			}
		}

		/// <summary>
		///     Открытие выпадающего списка
		/// </summary>
		/// <param name="sender">Отправитель события</param>
		/// <param name="e">Аргументы события</param>
		public void HotelChainComboBox_OnDropDownOpened(object sender, EventArgs e)
		{
			// Every time the dropdown opens, the search text starts out empty.
			ClearChainSearchText();
		}

		public void HotelChainComboBox_KeySelectionChanged()
		{
			// Keyboard navigation in the list removes the search highlighting from every node.
			GetAllChainsAndBrands().ForEach(i => i.IsHighlighted = false);
		}

		#endregion

		#region Methods

		/// <summary>
		///     Cвойство ItemsSource получило новое значение
		/// </summary>
		/// <param name="d">HotelChainFilterComboBox</param>
		/// <param name="e">DependencyPropertyChangedEventArgs</param>
		private static void OnItemsSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			((HotelChainFilterComboBox) d).DisplayInControl();
		}

		/// <summary>
		///     Cвойство SelectedItems получило новое значение
		/// </summary>
		/// <param name="d">HotelChainFilterComboBox</param>
		/// <param name="e">DependencyPropertyChangedEventArgs</param>
		private static void OnSelectedItemsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var hotelChainFilter = (HotelChainFilterComboBox) d;
			if (hotelChainFilter.SelectedItems == null)
			{
				return;
			}
			// SelectNodes is skipped while OnBrandAndChainSelectionChanged is updating
			// SelectedItems itself.
			hotelChainFilter.SelectedItems.CollectionChanged += hotelChainFilter.OnSelectedItemsCollectionChanged;
			if (!hotelChainFilter._isSkipSelectedItemsChanged)
			{
				hotelChainFilter.SelectNodes();
			}
		}

		/// <summary>
		///     Загружен
		/// </summary>
		/// <param name="sender">OnLoaded</param>
		/// <param name="e">RoutedEventArgs</param>
		private void OnLoaded(object sender, RoutedEventArgs e)
		{
			// Looks up template parts by name; HotelChainComboBox is dereferenced below, so it
			// must exist by Loaded.
			_dropDownScrollViewer = HotelChainComboBox?.Template.FindName("DropDownScrollViewer", HotelChainComboBox) as ScrollViewer;
			_brandAndChainNodesItemsControl =
				HotelChainComboBox?.Template.FindName("BrandAndChainNodesItemsControl", HotelChainComboBox) as ItemsControl;
			HotelChainComboBox!.ComboBoxScrollViewer = _dropDownScrollViewer;
		}

		private void HotelChainComboBoxItemEnterPress(int itemIndex, FrameworkElement item)
		{
			// Enter on a dropdown item flips the selection of the node bound to it.
			var node = item.DataContext as HotelBrandAndChainNode;
			node!.IsSelected = !node.IsSelected;
		}

		/// <summary>
		/// Turns a flat index into a container by counting each top-level item, then its InnerItems
		/// children. With A holding two chains, followed by B: 0 is A, 1 and 2 are A's chains, and
		/// 3 is B. Past the end it returns null.
		/// </summary>
		private FrameworkElement? GetItemByIndex(int index)
		{
			int startIndex = 0;
			for (int i = 0; i < _brandAndChainNodesItemsControl!.Items.Count; i++)
			{
				var item = (ContentPresenter) _brandAndChainNodesItemsControl.ItemContainerGenerator.ContainerFromIndex(i);
				if (index == startIndex)
				{
					return item;
				}

				startIndex++;

				// The template is applied and layout is updated so that the inner containers exist
				// before ContainerFromIndex is called on them.
				item.ApplyTemplate();
				var innerItems = item.FindChildByName("InnerItems") as ItemsControl;
				innerItems!.UpdateLayout();

				for (int j = 0; j < innerItems!.Items.Count; j++)
				{
					if (index == startIndex)
					{
						return (ContentPresenter) innerItems.ItemContainerGenerator.ContainerFromIndex(j);
					}

					startIndex++;
				}
			}
			return null;
		}

		/// <summary>
		///     Фильтрация списка по тексту поиска
		/// </summary>
		/// <param name="itemsSource">Источник</param>
		/// <param name="filterText">Текст фильтра</param>
		private ObservableCollection<Chain>? FilterChains(
			ObservableCollection<Chain>? itemsSource,
			string? filterText)
		{
			// With no filter, the stored collection itself is returned, not a copy.
			if (itemsSource == null || string.IsNullOrEmpty(filterText))
			{
				return itemsSource;
			}

			// Only the search text is uppercased, and Contains is ordinal. So "hil" matches the
			// name "HILTON" but not "Hilton".
			string upperFilterText = filterText.ToUpper();
			return new ObservableCollection<Chain>(
				itemsSource.Where(
					t =>
						!string.IsNullOrEmpty(t.Name) && t.Name.Contains(upperFilterText) ||
						!string.IsNullOrEmpty(t.Code) && t.Code.Contains(upperFilterText)
						|| !string.IsNullOrEmpty(t.BrandName) && t.BrandName.Contains(upperFilterText)
						|| !string.IsNullOrEmpty(t.BrandCode) && t.BrandCode.Contains(upperFilterText)));
		}

		/// <summary>
		///     Событие изменения выбранных сетей или отелей
		/// </summary>
		/// <param name="sender">Отправитель события</param>
		/// <param name="e">Аргументы события</param>
		private void OnSelectedItemsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			SelectNodes();
		}

		private void DisplayInControl(bool ignoreSelectItems = false)
		{
			var model = DataContext as HotelsViewModel;

			if (model != null)
			{
				// Removing the handler before adding it keeps one subscription per rebuild,
				// however often DisplayInControl runs.
				model.NewSearchStarted -= ClearSelectedHotels;
				model.NewSearchStarted += ClearSelectedHotels;
			}
			
			_brandAndChainNodeList.Clear();

			// Groups the chains by BrandCode and sorts each group's chains by Code. The final
			// ToList only forces the lazy Select, which fills _brandAndChainNodeList as a side
			// effect.
			ItemsSource
				.GroupBy(ch => ch.BrandCode)
				.Select(group =>
				{
					var children = group
						.Select(ch =>
						{
							var node = new HotelBrandAndChainNode(ch);
							node.SelectionChanged += OnBrandAndChainSelectionChanged;
							return node;
						})
						.OrderBy(ch => ch.Code)
						.ToList();

					// A null or whitespace brand code puts the group's chains at the top level
					// instead of under a brand node.
					if (string.IsNullOrWhiteSpace(group.Key))
					{
						children.ForEach(_brandAndChainNodeList.Add);
					}
					else
					{
						// The first chain in the group supplies the brand node's code and name.
						var brand = group.First();
						var node = new HotelBrandAndChainNode(brand.BrandCode, brand.BrandName, children);
						node.SelectionChanged += OnBrandAndChainSelectionChanged;
						_brandAndChainNodeList.Add(node);
					}
					return group;
				})
				.ToList();

			if (!ignoreSelectItems)
			{
				UpdateSelectedItems();
			}
			UpdateItemsControlSources();
			UpdateNoResultsTextBlockVisibility();

			// The keyboard-navigation count covers brands and chains together, and -1 clears the
			// current keyboard position.
			HotelChainComboBox!.CustomItemsCount = GetAllChainsAndBrands().Count;
			HotelChainComboBox.ResetDropdownKeysNavigation(-1);
		}

		private void UpdateItemsControlSources()
		{
			if (_brandAndChainNodesItemsControl != null)
			{
				_brandAndChainNodesItemsControl.ItemsSource = _brandAndChainNodeList.OrderBy(x => x.Code);
			}

			// With an empty source and no filter text, the saved selections are dropped.
			if (!ItemsSource.Any() && string.IsNullOrEmpty(ChainFilterText))
			{
				_allSelectedBrandNodes.Clear();
			}
		}


		/// <summary>
		///     Обновление значени выбранных брендов и сетей, после изменения состояния
		///     уже выбранных нод
		/// </summary>
		private void UpdateSelectedItems()
		{
			// A chain counts as selected if its own node was saved as selected, or if its brand
			// node was saved with all chains selected. A saved brand "AB" with all chains selected
			// brings in every chain whose BrandCode is "AB".
			var selectedChainCodes = _allSelectedBrandNodes
									 .Where(ch => ch.IsSelected)
									 .Select(ch => ch.Code)
									 .ToList();

			var brandCodesWithAllChainsSelected = _allSelectedBrandNodes
												  .Where(br => br.IsBrand && br.IsAllChainsSelected)
												  .Select(br => br.Code)
												  .ToList();

			var selectedChains = GetAllChains()
								 .Where(ch => selectedChainCodes.Contains(ch.Code) || brandCodesWithAllChainsSelected.Contains(ch.BrandCode))
								 .Select(ch => ch.Chain)
								 .ToList();

			// Replacing the property runs OnSelectedItemsChanged, which subscribes to the new
			// collection and, unless skipped, calls SelectNodes.
			SelectedItems = new ObservableCollection<Chain>(selectedChains);
		}

		private void UpdateNoResultsTextBlockVisibility()
		{
			if (HotelChainComboBox!.Template.FindName("NoResultsTextBlock", HotelChainComboBox) is TextBlock textBlock)
			{
				// "No results" appears only when filter text is present and nothing matches it; an
				// empty source with no filter leaves it hidden.
				if (!ItemsSource.Any() && !string.IsNullOrEmpty(ChainFilterText))
				{
					textBlock.Visibility = Visibility.Visible;
				}
				else
				{
					textBlock.Visibility = Visibility.Collapsed;
				}
			}
		}

		/// <summary>
		///     Событие изменения выбранных сетей или отелей
		/// </summary>
		/// <param name="sender">Отправитель события</param>
		/// <param name="args">Аргументы события</param>
		private void OnBrandAndChainSelectionChanged(object sender, RoutedEventArgs args)
		{
			if (!(sender is HotelBrandAndChainNode brandNode))
			{
				return;
			}

			// A brand node only raises the public events; only chain nodes change SelectedItems
			// here.
			if (brandNode.IsBrand)
			{
				InvokeSelectedItemsChanged();
				return;
			}

			_isSkipSelectedItemsChanged = true;
			// Chains are matched by Code rather than by reference, because nodes and lists are
			// rebuilt often.
			var selectedChain = SelectedItems.FirstOrDefault(ch => ch.Code == brandNode.Code);

			if (brandNode.IsSelected && selectedChain == null)
			{
				SelectedItems.Add(brandNode.Chain);
				AddBrandNodeToSelected(brandNode);
			}

			if (!brandNode.IsSelected && selectedChain != null)
			{
				SelectedItems.Remove(brandNode.Chain);
				RemoveBrandNodeFromSelected(brandNode);
			}
			_isSkipSelectedItemsChanged = false;

			if (!_isSkipChainSelectionChanged)
			{
				InvokeSelectedItemsChanged();
			}
		}

		private void AddBrandNodeToSelected(HotelBrandAndChainNode node)
		{
			if (node.IsBrand)
			{
				// Brand and chain nodes are removed from duplicates by Code in the same way.
				if (_allSelectedBrandNodes.All(t => t.Code != node.Code))
				{
					_allSelectedBrandNodes.Add(node);
				}
			}
			else
			{
				if (_allSelectedBrandNodes.All(t => t.Code != node.Code))
				{
					_allSelectedBrandNodes.Add(node);
				}
			}
		}

		private void RemoveBrandNodeFromSelected(HotelBrandAndChainNode node)
		{
			// Removes the chain's own entry and also its brand's entry (Code equal to the chain's
			// BrandCode), so unticking one chain also drops the brand-wide record. ToList takes a
			// copy so the collection can be changed inside the loop.
			foreach (var selectedNodeToRemove in _allSelectedBrandNodes
				.Where(t => (t.Name == node.Name && t.Code == node.Code)
				            || t.Code == node.BrandCode)
				.ToList())
			{
				if (selectedNodeToRemove != null)
				{
					_allSelectedBrandNodes.Remove(selectedNodeToRemove);
				}
			}
		}

		/// <summary>
		///     Выбор нод
		/// </summary>
		private void SelectNodes()
		{
			// The previous flag value is saved and restored, so a nested call does not clear a
			// flag set by its caller.
			var wasSkipChainSelectionChanged = _isSkipChainSelectionChanged;
			_isSkipChainSelectionChanged = true;

			var allChains = GetAllChains();

			var mostSuitableNode = GetMostSuitableNodeBySearchString(ChainFilterText ?? string.Empty);
			if (mostSuitableNode != null)
			{
				// A brand match is highlighted itself; a chain match is highlighted in the loop
				// through DoesChainBelongToNode.
				mostSuitableNode.IsHighlighted = mostSuitableNode.IsBrand;
			}

			foreach (var chain in allChains)
			{
				var selectedChain = SelectedItems.FirstOrDefault(sc => sc.Code == chain.Code);
				chain.IsSelected = selectedChain != null;
				// With no match, every chain's highlight is cleared.
				chain.IsHighlighted = DoesChainBelongToNode(chain, mostSuitableNode!);
			}

			_isSkipChainSelectionChanged = wasSkipChainSelectionChanged;
		}

		/// <summary>
		///     Проверка, что сеть принадлежит бренду или сети
		/// </summary>
		/// <param name="chain">Сеть</param>
		/// <param name="node">Бренд или сень</param>
		/// <returns>true если принадлежит</returns>
		private bool DoesChainBelongToNode(HotelBrandAndChainNode chain, HotelBrandAndChainNode? node)
		{
			if (node == null || chain == null)
			{
				return false;
			}
                    
			// A brand matches its chains through BrandCode; a chain matches only a node with the
			// same Code.
			if (node.IsBrand)
			{
				return chain.BrandCode == node.Code;
			}
			return chain.Code == node.Code;
		}

		/// <summary>
		///     Очистка списка выбранных сетей и отелей
		/// </summary>
		/// <param name="sender">Отправитель события</param>
		/// <param name="e">Аргументы события</param>
		private void Button_ClearAll_Click(object sender, RoutedEventArgs e)
		{
			ClearChainSearchText();
			_allSelectedBrandNodes.Clear();

			var brandNodeList = _brandAndChainNodeList.ToList();
			// If nothing is selected, it returns without raising an event.
			if (brandNodeList.All(br =>
				!br.IsSelected && br.Chains != null && br.Chains.All(ch => !ch.IsSelected)))
			{
				return;
			}

			_isSkipChainSelectionChanged = true;
			// The top-level nodes are cleared with events suppressed, and a single change event is
			// raised afterwards.
			brandNodeList.ForEach(ch => ch.IsSelected = false);
			_isSkipChainSelectionChanged = false;
			InvokeSelectedItemsChanged();
		}

		/// <summary>
		///     Вызов события изменения состояния
		/// </summary>
		private void InvokeSelectedItemsChanged()
		{
			HotelChainComboBox!.Text = SelectedItems.Count.ToString();
			SelectedItemsChanged?.Invoke();
			SelectionChanged?.Invoke(this, new RoutedEventArgs());
		}

		/// <summary>
		///     Возврашаем все сети
		/// </summary>
		/// <returns>Сети</returns>
		private List<HotelBrandAndChainNode> GetAllChains()
		{
			// Chains under brands plus unbranded top-level chains; brand nodes are left out.
			return _brandAndChainNodeList.SelectMany(b => b.Chains!)
				.Concat(_brandAndChainNodeList.Where(b => !b.IsBrand)).ToList();
		}

		/// <summary>
		///     Получить все ноды в одном списке.
		/// </summary>
		private List<HotelBrandAndChainNode> GetAllChainsAndBrands()
		{
			// Child chains come first, then every top-level node, including brand nodes.
			return _brandAndChainNodeList.SelectMany(b => b.Chains!)
				.Concat(_brandAndChainNodeList).ToList();
		}

		/// <summary>
		///     Очистка текста в поле поиска
		/// </summary>
		private void ClearChainSearchText()
		{
			var hotelChainFilterTextBox = GetChainFilterTextBox();
			if (hotelChainFilterTextBox != null)
			{
				hotelChainFilterTextBox.Text = string.Empty;

			}
			
			// The field is cleared even when the template textbox is not available.
			ChainFilterText = string.Empty;
		}

		/// <summary>
		///     Текстбокс поиска
		/// </summary>
		private TextBox? GetChainFilterTextBox()
		{
			return HotelChainComboBox?.Template.FindName("HotelChainFilterTextBox", HotelChainComboBox) as TextBox;
		}

		private void ClearSelectedHotels()
		{
			// When the view model starts a new search, the saved selections are dropped.
			_allSelectedBrandNodes.Clear();
		}

		/// <summary>
		///     Получить бренд или сеть, которую мы должны показать в поиске
		/// </summary>
		private HotelBrandAndChainNode? GetMostSuitableNodeBySearchString(string search)
		{
			if (string.IsNullOrWhiteSpace(search) || this._brandAndChainNodeList == null)
			{
				return null;
			}

			List<HotelBrandAndChainNode> orderBrandNodeList = new List<HotelBrandAndChainNode>();
			List<HotelBrandAndChainNode> allChainAndBrands = GetAllChainsAndBrands();

			// Builds a brand-ordered list: each node with a null BrandCode, sorted by Code, is
			// followed by the nodes whose BrandCode equals its Code, also sorted by Code.
			foreach (var brand in allChainAndBrands.Where(t => t.BrandCode == null).OrderBy(t => t.Code))
			{
				orderBrandNodeList.Add(brand);
				orderBrandNodeList.AddRange(allChainAndBrands.Where(t => t.BrandCode == brand.Code).OrderBy(t => t.Code));
			}

			var searchString = search.ToUpper();
			// A two-letter search is treated as a code. For "HI" the order is an exact Code match,
			// then the first node with BrandCode "HI", then a Name containing "HI". Other lengths
			// match a Code substring first, then a Name substring.
			if (searchString.Length == 2)
			{
				return orderBrandNodeList.FirstOrDefault(t => t.Code == searchString)
					   ?? orderBrandNodeList.FirstOrDefault(t => t.BrandCode == searchString)
					   ?? orderBrandNodeList.FirstOrDefault(t => t.Name?.Contains(searchString) ?? false);
			}

			return orderBrandNodeList.FirstOrDefault(t => t.Code?.Contains(searchString) ?? false)
			       ?? orderBrandNodeList.FirstOrDefault(t => t.Name?.Contains(searchString) ?? false);
		}

		private void Popup_OnOpened(object sender, EventArgs e)
		{
			// Puts keyboard focus in the search box as soon as the popup opens.
			GetChainFilterTextBox()?.Focus();
		}

		#endregion
	}
}
