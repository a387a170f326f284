using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms;
using SydaRio.DtmManager.DtmUi.ViewModel;
using SydaRio.DtmManager.DtmUi.WinFormsControls;

namespace Act20cParameterUI.Controls
{
	[System.CodeDom.Compiler.GeneratedCode("Visual Studio", "9.0.0.0")]
	public class FdtCustomComboBoxControl : FdtParameterControl, IDtmUiArea<ComboBoxControlViewModel>
	{
		private int controlWidth;
		private int labelWidth;
		private ReadOnlyCollection<ChoiceViewModel> choices;
		private System.ComponentModel.IContainer _components;
		private ComboBox _comboBox;

		public FdtCustomComboBoxControl()
		{
			InitializeComponent();
			this._comboBox.SelectedIndexChanged += new EventHandler(HandleComboBoxSelectedIndexChanged);
		}

		public ComboBoxControlViewModel ViewModelElement { get; private set; }

		protected ComboBox ComboBoxControl
		{
			get
			{
				return this._comboBox;
			}
		}

		public int LabelWidth
		{
			get
			{
				return this.labelWidth;
			}
			set
			{
				this.labelWidth = value;
				this.ResizeControls();
			}
		}

		public int ControlWidth
		{
			get
			{
				return this.controlWidth;
			}
			set
			{
				this.controlWidth = value;
				this.ResizeControls();
			}
		}

		public void AttachViewModelElement(ComboBoxControlViewModel viewModelElement)
		{
			if (viewModelElement == null)
				throw new ArgumentNullException("viewModelElement");

			this.ReleaseViewModelElement();

			this.ViewModelElement = viewModelElement;
			this.UpdateProperty(null);

			this.ViewModelElement.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(HandleViewModelElementPropertyChanged);
			base.StateIconControl.AttachViewModelElement(viewModelElement);

			this.controlWidth = this.ViewModelElement.ControlWidth;
			this.ResizeControls();
		}

		public void ReleaseViewModelElement()
		{
			if (this.ViewModelElement != null)
			{
				base.StateIconControl.ReleaseViewModelElement();
				this.ViewModelElement.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(HandleViewModelElementPropertyChanged);
				this.ViewModelElement = null;
			}
		}

		protected void OnComboBoxParameterControlPropertyChanged(string propertyName)
		{
			bool all = string.IsNullOrEmpty(propertyName);

			if (all || (propertyName == "Choices"))
			{
				this.SetChoices(this.ViewModelElement.Choices);
				this.SetValue(this.ViewModelElement.Value);
			}
			if (all || (propertyName == "Enabled") || (propertyName == "ReadOnly"))
			{
				this._comboBox.Enabled = this.ViewModelElement.Enabled && !this.ViewModelElement.ReadOnly;
				this.TabStop = this._comboBox.Enabled;
			}
			if (all || (propertyName == "Value"))
			{
				this.SetValue(this.ViewModelElement.Value);
			}
		}

		private void DispatchValue()
		{
			string value = this.GetValue();

			if (this.ViewModelElement.Value != value)
			{
				this.ViewModelElement.ApplyValueFromString(value);
			}
		}

		private string GetValue()
		{
			string value = string.Empty;

			if (this._comboBox.SelectedItem != null)
			{
				var item = (ComboBoxItem)this._comboBox.SelectedItem;

				if (item != null)
				{
					value = item.ChoiceViewModel.Tag;
				}
			}
			return value;
		}

		private void SetValue(string value)
		{
			object selectObject = null;

			foreach (object o in this._comboBox.Items)
			{
				var item = o as ComboBoxItem;

				if ((item != null) && (item.ChoiceViewModel.Tag == value))
				{
					selectObject = o;
					break;
				}
			}
			this._comboBox.SelectedItem = selectObject;
		}

		private void HandleComboBoxSelectedIndexChanged(object sender, EventArgs e)
		{
			this.DispatchValue();
		}

		private void HandleViewModelElementPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			this.UpdateProperty(e.PropertyName);
		}

		private void ResizeControls()
		{
			Label labelCtrl  = base.LabelControl;
			Label unitCtrl   = base.UnitControl;
			ParameterStateIcon iconCtrl   = base.StateIconControl;
			var height       = 0;

			labelCtrl.Location = Point.Empty;
			labelCtrl.Size     = this.CalculateLabelSize(this.labelWidth > 0 ? this.labelWidth : 160, 24);
			height             = labelCtrl.Height;

			iconCtrl.Left      = labelCtrl.Right;
			iconCtrl.Top       = 0;
			iconCtrl.Size      = new Size(16, 16);
			height             = height > iconCtrl.Height ? height : iconCtrl.Height;

			this._comboBox.Left    = iconCtrl.Right + 10;
			this._comboBox.Top     = 0;
			int controlWidth;
			controlWidth        = (this.controlWidth != 0) ? this.controlWidth : 150;
			this._comboBox.Size    = new Size(controlWidth, 24);			
			height                 = height > this._comboBox.Height ? height : this._comboBox.Height;

			unitCtrl.Left      = this._comboBox.Right + 10;
			unitCtrl.Top       = 0;
			unitCtrl.Size      = new Size(30, 24);
			height             = height > unitCtrl.Height ? height : unitCtrl.Height;

            this.Size          = new Size(unitCtrl.Right, height);
		}

		private void SetChoices(System.Collections.Generic.IList<ChoiceViewModel> choices)
		{
			this.choices = null;

			if (choices != null)
			{
				this.choices = new ReadOnlyCollection<ChoiceViewModel>(choices);
			}

			this._comboBox.Items.Clear();

			if (this.choices != null)
			{
				foreach (ChoiceViewModel choice in this.choices)
				{
					var item = new ComboBoxItem(choice);

					this._comboBox.Items.Add(item);
				}
			}
		}

		private void UpdateProperty(string propertyName)
		{
			this.OnControlPropertyChanged(this.ViewModelElement, propertyName);
			this.OnParameterControlPropertyChanged(this.ViewModelElement, propertyName);
			this.OnComboBoxParameterControlPropertyChanged(propertyName);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (this._components != null))
			{
				this._components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this._comboBox = new ComboBox();
			this.SuspendLayout();
			this._comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			this._comboBox.FormattingEnabled = true;
			this._comboBox.Location = new Point(186, 0);
			this._comboBox.Name = "_comboBox";
			this._comboBox.Size = new Size(150, 21);
			this._comboBox.TabIndex = 0;
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this._comboBox);
			this.Name = "FdtComboBoxControl";
			this.Controls.SetChildIndex(this._comboBox, 0);
			this.ResumeLayout(false);
		}

		private class ComboBoxItem
		{
			public ComboBoxItem(ChoiceViewModel choiceViewModel)
			{
				this.ChoiceViewModel = choiceViewModel;
			}

			public ChoiceViewModel ChoiceViewModel
			{
				get;
				private set;
			}

			public override string ToString()
			{
				return this.ChoiceViewModel.Caption;
			}
		}
	}
}
