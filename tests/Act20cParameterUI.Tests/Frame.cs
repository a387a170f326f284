using System;
using System.Linq;
using System.Windows.Forms;
using Jigfdt.Fdt100;

namespace Act20cParameterUI.Tests
{
    /// <summary>Hosts a DTM user interface the way an FDT frame does: form, Init, show, release.</summary>
    public sealed class Frame : IDisposable
    {
        public readonly Form Form = new Form { Width = 1000, Height = 800 };
        public readonly Control View;

        public Frame(Control view, IDtm dtm, string functionId)
        {
            View = view;
            View.Dock = DockStyle.Fill;
            Form.Controls.Add(View);
            Form.Show();
            string call = "<FDT xmlns=\"x-schema:DTMFunctionCallSchema.xml\" xmlns:func=\"x-schema:DTMFunctionsSchema.xml\">"
                + "<FDTFunctionCall func:functionId=\"" + functionId + "\"/></FDT>";
            Initialized = ((IDtmActiveXControl)View).Init("invoke-1", call, dtm);
            Application.DoEvents();
        }

        public bool Initialized { get; private set; }

        public T Find<T>(string name) where T : Control
        {
            return View.Controls.Find(name, true).OfType<T>().First();
        }

        public void Dispose()
        {
            ((IDtmActiveXControl)View).PrepareToRelease();
            Form.Close();
            Form.Dispose();
        }
    }
}
