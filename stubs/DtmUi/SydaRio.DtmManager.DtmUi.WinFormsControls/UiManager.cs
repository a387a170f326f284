// Stands in for the DTM-UI kit (SydaRio.DtmManager.DtmUi.WinFormsControls): keeps the control and view templates of one DTM user interface
// (registered per host control) and creates the WinForms part for a view model.
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using SydaRio.DtmManager.DtmUi.ViewModel;

namespace SydaRio.DtmManager.DtmUi.WinFormsControls
{
    public class UiManager : IDisposable
    {
        private static readonly Dictionary<Control, UiManager> Managers = new Dictionary<Control, UiManager>();
        private readonly Dictionary<Type, IUiTemplate> _controlTemplates = new Dictionary<Type, IUiTemplate>();
        private readonly Dictionary<Type, IUiTemplate> _viewTemplates = new Dictionary<Type, IUiTemplate>();

        public UiManager(Control hostControl, ViewModel.HelpProvider helpProvider, LogService logService, string resourcePath)
        {
            HostControl = hostControl;
            HelpProvider = helpProvider;
            LogService = logService;
            ResourcePath = resourcePath;
            lock (Managers)
            {
                Managers[hostControl] = this;
            }
        }

        public Control HostControl { get; private set; }

        public ViewModel.HelpProvider HelpProvider { get; private set; }

        public LogService LogService { get; private set; }

        public string ResourcePath { get; private set; }

        public void RegisterControlTemplate<TViewModel, TControl>(WinFormsControlTemplate<TViewModel, TControl> template)
            where TControl : Control, IDtmUiArea<TViewModel>, new()
        {
            _controlTemplates[typeof(TViewModel)] = template;
        }

        public void RegisterApplicationViewTemplate<TViewModel, TView>(WinFormsApplicationViewTemplate<TViewModel, TView> template)
            where TView : Control, IDtmUiArea<TViewModel>, new()
        {
            _viewTemplates[typeof(TViewModel)] = template;
        }

        /// <summary>The control for a control view model, or null when no template fits its type or a base type.</summary>
        public Control CreateControl(ControlViewModel viewModel)
        {
            return Create(_controlTemplates, viewModel);
        }

        /// <summary>The view for an application view model, or null when no template fits.</summary>
        public Control CreateApplicationView(ApplicationViewBaseViewModel viewModel)
        {
            return Create(_viewTemplates, viewModel);
        }

        /// <summary>The manager registered for the control or one of its parents.</summary>
        public static UiManager FindFor(Control control)
        {
            lock (Managers)
            {
                for (Control c = control; c != null; c = c.Parent)
                {
                    UiManager manager;
                    if (Managers.TryGetValue(c, out manager))
                        return manager;
                }
            }
            return null;
        }

        private Control Create(Dictionary<Type, IUiTemplate> templates, object viewModel)
        {
            for (Type type = viewModel.GetType(); type != null; type = type.BaseType)
            {
                IUiTemplate template;
                if (templates.TryGetValue(type, out template))
                {
                    try
                    {
                        return template.Create(viewModel);
                    }
                    catch (Exception e)
                    {
                        LogService?.LogMessage(LogLevel.Error, "UiManager.Create", e.ToString());
                        return null;
                    }
                }
            }
            return null;
        }

        public void Dispose()
        {
            lock (Managers)
            {
                Managers.Remove(HostControl);
            }
            _controlTemplates.Clear();
            _viewTemplates.Clear();
        }
    }
}
