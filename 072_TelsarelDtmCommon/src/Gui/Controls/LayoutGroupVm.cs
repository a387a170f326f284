using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows.Controls;
using SydaRio.DtmManager.Gui.ViewModel;

namespace Telsarel.Dtm.Common.Gui.Controls
{
	/// <summary>
	/// View model of a group, that corresponds to a node in the parameter tree
	/// </summary>
	[SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix", Justification = "At least not yet...")]
	public class LayoutGroupVm : ObservableCollection<System.ComponentModel.INotifyPropertyChanged>, IParameterGroupVm
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="LayoutGroupVm" /> class.
		/// </summary>
		/// <param name="label">The caption of the group.</param>
		/// <param name="id">The id, which is unique</param>
		/// <param name="templateSelector">The template selector.</param>
		/// <param name="level">Level of nesting of the group.</param>
		public LayoutGroupVm(string label, string id, DataTemplateSelector templateSelector, int level)
		{
			this.Level = level;
			this.TemplateSelector = templateSelector;
			this.Label = label;
			this.Id = id;
		}

		#endregion

		#region Interface ParameterGroupVm

		/// <summary>
		/// Gets the label of the group.
		/// </summary>
		public string Label { get; private set; }

		/// <summary>
		///    Gets the identifier of the group (this should be unique).
		/// </summary>
		public string Id { get; private set; }

		/// <summary>
		///    Gets the level of nesting. The top level has level 0, every further nested level increments this value.
		/// </summary>
		public int Level { get; private set; }

		/// <summary>
		///    Gets the template selector used to load the children template.
		/// </summary>
		public DataTemplateSelector TemplateSelector { get; private set; }

		#endregion

		#region Properties

		/// <summary>
		/// Gets a value indicating whether this instance has a visible label.
		/// </summary>
		public bool HasLabel
		{
			get { return !string.IsNullOrEmpty(this.Label); }
		}

	    /// <summary>
	    /// A group is visible as soon as any nested group or any parameter control inside it is
	    /// visible, so an empty group is hidden.
	    /// </summary>
	    public bool Visible
	    {
	        get
	        {

	            // Nested groups are checked first; the check recurses through their own Visible.
	            var childGroups = this.OfType<IParameterGroupVm>();

	            if (childGroups.Any(vm => vm.Visible)) return true;
	            var parameters = this.OfType<ParameterControlViewModel>();

	            return parameters.Any(model => model.Visible);
	        }
	    }

	    #endregion
      
        #region Eventhandling child items

        /// <summary>
        /// Handles the CollectionChanged event. Attaches and Detaches property changed event handlers of the collection items, when the collection changed
        /// </summary>
        /// <param name="e"></param>
        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
	    {
            // Handlers are detached before new ones are attached, so a replaced item does not keep
            // notifying this group; this must run before the base raises the event.
            this.DetachEventHandlers(e.OldItems);
            this.AttachEventHandlers(e.NewItems);

            base.OnCollectionChanged(e);
	    }

	    /// <summary>
	    /// Only a child's Visible change is forwarded, so the change bubbles up through every
	    /// enclosing group.
	    /// </summary>
	    protected virtual void ChildPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
	    {
	        if (e.PropertyName == "Visible")
	        {
	            OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("Visible"));
	        }
	    }

	    /// <summary>
	    /// Attaches the event handlers.
	    /// </summary>
	    /// <param name="newItems">The items to attach the event handlers to.</param>
	    private void AttachEventHandlers(System.Collections.IList newItems)
        {
            // Add has no old items and Remove has no new items, so either list may be null.
            if (newItems == null) return;
            
            foreach (var item in newItems)
            {
                ((System.ComponentModel.INotifyPropertyChanged)item).PropertyChanged += this.ChildPropertyChanged;
            }
        }

	    /// <summary>
	    /// Detaches the event handlers.
	    /// </summary>
	    /// <param name="oldItems">The items to detach the event handlers from.</param>
	    private void DetachEventHandlers(System.Collections.IList oldItems)
        {
            if (oldItems == null) return;

            foreach (var item in oldItems)
            {
                ((System.ComponentModel.INotifyPropertyChanged)item).PropertyChanged -= this.ChildPropertyChanged;
            }
        }

	    #endregion

	 
	}
}
