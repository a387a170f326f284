/*
 * A labelled, levelled group of child view models that bindings can show as a list, using the
 * given template selector. It subscribes to each child's PropertyChanged as children are added and
 * unsubscribes as they are removed, so a change of any child's Visible is raised again as a change
 * of the group's own Visible.
 */
using System.Collections;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows.Controls;
using SydaRio.DtmManager.Gui.ViewModel;

namespace Telsarel.Dtm.Common.Gui.Controls
{
    [SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix",
        Justification = "At least not yet...")]
    public class LayoutGroupVm : ObservableCollection<INotifyPropertyChanged>, IParameterGroupVm
    {
        public LayoutGroupVm(string label, string id, DataTemplateSelector templateSelector, int level)
        {
            Level = level;
            TemplateSelector = templateSelector;
            Label = label;
            Id = id;
        }

        public string Label { get; private set; }

        public string Id { get; private set; }

        public int Level { get; private set; }

        public DataTemplateSelector TemplateSelector { get; private set; }

        public bool HasLabel
        {
            get
            {
                return !string.IsNullOrEmpty(Label);
            }
        }

        /// <summary>
        /// True when at least one child group or parameter control view model is visible; an empty
        /// group, or one whose children are of other types, is hidden.
        /// </summary>
        public bool Visible
        {
            get
            {
                return this.OfType<IParameterGroupVm>().Any(vm => vm.Visible) ||
                    this.OfType<ParameterControlViewModel>().Any(model => model.Visible);
            }
        }

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            // Handlers are moved before the base raises CollectionChanged; OldItems and NewItems
            // are null for actions that carry no items, and the helpers skip null.
            DetachEventHandlers(e.OldItems);
            AttachEventHandlers(e.NewItems);
            base.OnCollectionChanged(e);
        }

        private void AttachEventHandlers(IList newItems)
        {
            if (newItems != null)
            {
                foreach (INotifyPropertyChanged newItem in newItems)
                {
                    newItem.PropertyChanged += ChildPropertyChanged;
                }
            }
        }

        private void ChildPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Re-raising lets nested groups pass a child's visibility change up to every enclosing
            // group.
            if (e.PropertyName == "Visible")
            {
                OnPropertyChanged(new PropertyChangedEventArgs("Visible"));
            }
        }

        private void DetachEventHandlers(IList oldItems)
        {
            if (oldItems != null)
            {
                foreach (INotifyPropertyChanged newItem in oldItems)
                {
                    newItem.PropertyChanged -= ChildPropertyChanged;
                }
            }
        }
    }
}
