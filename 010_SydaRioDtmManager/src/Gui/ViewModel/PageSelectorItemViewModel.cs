/*
 * Holds one entry of a page tree: a label, an optional page type and page view model, child
 * entries, and expansion and selection flags. Changes to the label and the flags go through
 * SetProperty with names from PropertyNames. PageSelectorViewModel watches those names to track
 * selection across the whole tree.
 */
using System;
using System.Collections.ObjectModel;

using SydaRio.DtmManager.Globalization;


namespace SydaRio.DtmManager.Gui.ViewModel
{
    public class PageSelectorItemViewModel : ViewModelElement
    {
        private GuiResourceToken _label;
        private bool _isExpanded;
        private bool _isSelected;

        /// <summary>
        /// PageSelectorViewModel matches incoming PropertyChanged names against IsSelected here, so
        /// renaming a constant changes which notifications it reacts to.
        /// </summary>
        internal static class PropertyNames
        {
            public const string Label = "Label";
            public const string PageControlType = "PageControlType";
            public const string PageViewModel = "PageViewModel";
            public const string IsSelected = "IsSelected";
            public const string IsExpanded = "IsExpanded";
        }

        public PageSelectorItemViewModel(GuiResourceToken label, Type pageControlType, PageViewModel pageViewModel)
        {
            _label = label;
            this.PageControlType = pageControlType;
            this.PageViewModel = pageViewModel;
            // Nodes is created here and its setter is private, so code walking the tree can rely
            // on it being non-null for entries built through these constructors.
            this.Nodes = new ObservableCollection<PageSelectorItemViewModel>();
        }

        /// <summary>
        /// Builds an entry with no page behind it. The selector skips entries whose PageViewModel
        /// is null when it gathers page state, but it still visits their children.
        /// </summary>
        public PageSelectorItemViewModel(GuiResourceToken label)
            : this(label, null, null)
        {
        }

        public GuiResourceToken Label
        {
            set
            {
                this.SetProperty(ref _label, value, PropertyNames.Label);
            }

            get
            {
                return _label;
            }
        }

        public bool IsExpanded
        {
            set
            {
                this.SetProperty(ref _isExpanded, value, PropertyNames.IsExpanded);
            }

            get
            {
                return _isExpanded;
            }
        }

        public bool IsSelected
        {
            set
            {
                this.SetProperty(ref _isSelected, value, PropertyNames.IsSelected);
            }

            get
            {
                return _isSelected;
            }
        }

        public ObservableCollection<PageSelectorItemViewModel> Nodes {get; private set;}

        public Type PageControlType {get; private set;}

        public PageViewModel PageViewModel {get; private set;}
    }
}
