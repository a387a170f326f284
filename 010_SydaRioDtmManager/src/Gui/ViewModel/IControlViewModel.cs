/*
 * Choices for when a control's value is synchronized: default, on each edit, or when editing
 * finishes.
 */
using System.Windows;
using Fdt;
using SydaRio.DtmManager.Globalization;

namespace SydaRio.DtmManager.Gui.ViewModel
{
    public enum SynchronizationStrategy
    {
        Default,
        SynchronizeOnEdited,
        SynchronizeOnEditFinished
    }
}
