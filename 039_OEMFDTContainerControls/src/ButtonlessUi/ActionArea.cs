/*
 * Builds one button for each action that a DTM user interface offers and routes each click back to
 * that interface. Initialize stores the two action sources, subscribes to their change events and
 * builds the buttons once. Every later change event rebuilds the whole set through UpdateButtons,
 * which first switches to the control's thread. Each button's click calls the matching invoke
 * method with the action id captured when the button was built.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Cynorix.Dtm.Functions;
using Cynorix.Dtm.Ui;

namespace OEMFDTContainer.Controls.ButtonlessUi
{
    /// <summary>
    /// The action area of a buttonless DTM user interface: one button per application-specific action
    /// from the left, one per standard action from the right. A click invokes the action at the user
    /// interface; the buttons are rebuilt whenever either action set changes.
    /// </summary>
    public class ActionArea : UserControl
    {
        #region Fields
        IStandardActions _standardActions;
        IApplicationSpecificActions _customActions;
        #endregion

        #region Public Methods

        public void Initialize(IStandardActions standardActions, IApplicationSpecificActions customActions)
        {
            _standardActions = standardActions;
            _customActions = customActions;
            if (_standardActions != null)
            {
                // Calling Initialize again adds further handlers without removing the earlier
                // ones. After that, each change rebuilds the buttons once per call.
                _standardActions.StandardActionItemSetChanged += items => UpdateButtons();
            }
            if (_customActions != null)
            {
                _customActions.ApplicationSpecificActionItemSetChanged += items => UpdateButtons();
            }
            UpdateButtons();
        }
        #endregion

        #region Private Methods

        private void UpdateButtons()
        {
            if (InvokeRequired)
            {
                // Invoke blocks until the rebuild has run on the control's thread, because change
                // events can be raised on another thread.
                Invoke(new Action(UpdateButtons));
                return;
            }

            SuspendLayout();
            Controls.Clear();

            int left = UiControlConstants.ActionAreaButtonDistance;
            if (_customActions != null && _customActions.ApplicationSpecificActionItemSet != null)
            {
                foreach (ApplicationSpecificActionItem item in _customActions.ApplicationSpecificActionItemSet)
                {
                    // Copying the id into a local variable on each iteration gives every click
                    // lambda its own value.
                    int actionId = item.ActionId;
                    Button button = AddButton(item.Label, item.Enabled, () => _customActions.InvokeApplicationSpecificAction(actionId));
                    button.Left = left;
                    left += UiControlConstants.ActionAreaButtonWidth + UiControlConstants.ActionAreaButtonDistance;
                }
            }

            // For example, with a width of 500, a distance of 8 and a button width of 75, right
            // starts at 492. The last action's button gets Left 417, right becomes 409, and the
            // action before it gets Left 334. Iterating in reverse puts the last action at the far
            // right.
            int right = Width - UiControlConstants.ActionAreaButtonDistance;
            if (_standardActions != null && _standardActions.ActionItemSet != null)
            {
                foreach (StandardActionItem item in _standardActions.ActionItemSet.AsEnumerable().Reverse())
                {
                    StandardActionId actionId = item.ActionId;
                    // The name of the enum value is used as the button text.
                    Button button = AddButton(actionId.ToString(), item.Enabled, () => _standardActions.InvokeStandardAction(actionId));
                    right -= UiControlConstants.ActionAreaButtonWidth;
                    button.Left = right;
                    // Anchoring to the right keeps these buttons at their distance from the right
                    // edge when the control is resized. The left-side buttons keep the default
                    // top-left anchor.
                    button.Anchor = AnchorStyles.Top | AnchorStyles.Right;
                    right -= UiControlConstants.ActionAreaButtonDistance;
                }
            }

            ResumeLayout();
        }

        private Button AddButton(string text, bool enabled, Action invoke)
        {
            var button = new Button
                             {
                                 Text = text,
                                 Enabled = enabled,
                                 Top = (Height - UiControlConstants.ActionAreaButtonHeight) / 2,
                                 Width = UiControlConstants.ActionAreaButtonWidth,
                                 Height = UiControlConstants.ActionAreaButtonHeight
                             };
            button.Click += (sender, e) => invoke();
            Controls.Add(button);
            return button;
        }
        #endregion
    }
}
