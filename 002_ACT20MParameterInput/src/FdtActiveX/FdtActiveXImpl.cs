/*
 * Base Windows Forms user control for an FDT ActiveX UI. The host first calls Init to hand over
 * the DTM, the invoke id and the function call XML, and later calls PrepareToRelease. Init checks
 * and stores these values before calling the OnInitialize hook, so subclasses can rely on Dtm,
 * InvokeId and FunctionCall there. Release runs on the context captured at construction: it calls
 * OnPrepareToRelease, unregisters the control from the DTM and drops the DTM reference.
 */
using Interop.dtmMANAGERSatellite_01;
using Jigfdt.Fdt100;
using System;
using System.Windows.Forms;

namespace ACT20MParameterInput.FdtActiveX
{
    public class FdtActiveXImpl : UserControl, IDtmActiveXControl
    {
        private System.ComponentModel.IContainer _components;

        /// <summary>
        /// Chains to the private constructor so designer initialization runs first. It then
        /// captures a Windows Forms synchronization context for the constructing thread, which
        /// PrepareToRelease uses to marshal teardown.
        /// </summary>
        protected FdtActiveXImpl(string progId) : this()
        {
            ProgId = progId;
            SynchronizationContext = new WindowsFormsSynchronizationContext();
        }

        private FdtActiveXImpl()
        {
            InitializeComponent();
        }


        protected IDtm Dtm { get; private set; }

        
        protected string FunctionCall { get; private set; }

        
        protected string InvokeId { get; private set; }

        
        protected string ProgId { get; private set; }

        
        protected WindowsFormsSynchronizationContext SynchronizationContext { get; private set; }

        
        bool IDtmActiveXControl.Init(string invokeId, string functionCall, IDtm dtm)
        {
            // A null DTM, or a function call that does not reference DTMFunctionCallSchema.xml,
            // returns false with no state stored and no hook called.
            if ((dtm == null) || !functionCall.Contains("x-schema:DTMFunctionCallSchema.xml"))
            {
                return false;
            }

            Dtm = dtm;
            InvokeId = invokeId;
            FunctionCall = functionCall;

            OnInitialize();

            return true;
        }

        
        bool IDtmActiveXControl.PrepareToRelease()
        {
            // Send blocks until the teardown has run on the context's thread, so the host gets
            // true only after unregistration has finished.
            SynchronizationContext.Send(SynchronizedPrepareToRelease, null);
            return true;
        }

        
        protected virtual void OnInitialize()
        {
        }

        
        protected virtual void OnPrepareToRelease()
        {
        }


        private void SynchronizedPrepareToRelease(object state)
        {
            OnPrepareToRelease();

            // Unregistration prefers the private registration interface and falls back to
            // IDTMBaseServices. If the DTM implements neither, only the reference is cleared.
            IPrivateActiveXRegistration privateActiveXRegistration = this.Dtm as IPrivateActiveXRegistration;
            if (privateActiveXRegistration != null)
                privateActiveXRegistration.UnregisterActiveXControl(this.InvokeId, true);
            else
            {
                IDTMBaseServices dTMBaseServices = this.Dtm as IDTMBaseServices;
                if (dTMBaseServices != null)
                    dTMBaseServices.UnregisterActiveXControl(this.InvokeId, true);
            }
            this.Dtm = null;
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (_components != null))
            {
                _components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this._components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }

        #endregion
    }
}
