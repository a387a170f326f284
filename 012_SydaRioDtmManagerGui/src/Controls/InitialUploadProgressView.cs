/*
 * A templated WPF control with no members of its own, styled by the default style keyed to its
 * type.
 */
using System.Windows;
using System.Windows.Controls;

namespace SydaRio.DtmManager.Gui.Controls
{
    public class InitialUploadProgressView : Control
    {
        static InitialUploadProgressView()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(InitialUploadProgressView), new FrameworkPropertyMetadata(typeof(InitialUploadProgressView)));
        }
    }
}
