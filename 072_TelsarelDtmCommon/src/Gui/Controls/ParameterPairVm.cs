using System.Linq;
using System.ComponentModel;

using SydaRio.DtmManager.Parameter.Model.Parameters;
using SydaRio.DtmManager.Gui.ViewModel;

namespace Telsarel.Dtm.Common.Gui.Controls
{
    /// <summary>
    /// A VM for a a pair of parameters, where the value of one influences the value of the other.
    /// </summary>
    public class ParameterPairVm : ViewModelElement, IParameterGroupVm
    {
        #region private members
        /// <summary>
        /// Backing field for property <see cref="MainParameter"/>.
        /// </summary>
        private TypedParameterControlViewModel<string> _mainParameter;

        #endregion


        #region construction

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="id">The id of the VM.</param>
        /// <param name="level">The level of the VM.</param>
        public ParameterPairVm(string id, int level)
        {
            this.Level = level;
            this.Id = id;
        }
        #endregion

        #region properties


        /// <inheritdoc />
        public TypedParameterControlViewModel<string> MainParameter {
		    get { return this._mainParameter; }
			set {
                // Only a different instance swaps handlers; the handler is detached from the old
                // parameter before the field changes, so an old parameter never keeps raising
                // Visible on this pair.
                if (this._mainParameter != value) {
                    this.DetachEventHandler();
                    this._mainParameter = value;
                    // Attaching after the field is set ties the handler to the new parameter; a
                    // null value attaches nothing.
                    this.AttachEventHandler();
                }
			}
		}

        /// <inheritdoc />
        public TypedParameterControlViewModel<string> ChildParameter {
		    get;
		    set;
        }

        /// <inheritdoc />
        public bool Visible {
            // Throws a NullReferenceException while MainParameter is unset; there is no fallback
            // value.
            get { return this.MainParameter.Visible; }
        }

        /// <inheritdoc />
        public string Id {
            get;
            private set;
        }

        /// <inheritdoc />
        public int Level {
            get;
            private set;
        }
        #endregion

        #region private methods
        /// <summary>
        /// Attach the event handler for the <see cref="ViewModelElement.PropertyChanged"/> to the main parameter.
        /// </summary>
        private void AttachEventHandler()
        {
           if (this._mainParameter != null) {
                this._mainParameter.PropertyChanged += new PropertyChangedEventHandler(this.MainParameterPropertyChanged);
            }
        }

        /// <summary>
        /// Handle the changing of properties: <see cref="ViewModelElement.PropertyChanged"/>.
        /// </summary>
        /// <param name="sender">The property sender object.</param>
        /// <param name="e">Event args.</param>
        private void MainParameterPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only the main parameter's Visible change is forwarded, as the pair's own Visible;
            // all other property changes are ignored.
            if (e.PropertyName == nameof(this.Visible))
            {
                this.InvokePropertyChanged(nameof(this.Visible));
            }
        }

        /// <summary>
        /// Detach the event handler for the <see cref="ViewModelElement.PropertyChanged"/> event from the main parameter.
        /// </summary>
        private void DetachEventHandler()
        {
            if (this._mainParameter != null) {
                // A new delegate built from the same target and method compares equal, so this
                // removes the handler added in AttachEventHandler.
                this._mainParameter.PropertyChanged -= new PropertyChangedEventHandler(this.MainParameterPropertyChanged);
            }
        }
        #endregion

    }
}
