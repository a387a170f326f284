/*
 * Base user control for a DTM user interface that is hosted through IDtmActiveXControl. The host
 * calls Init. Init checks the DTM and the function-call XML, stores the DTM, the invoke id and the
 * function call, reads the functionId attribute of the FDTFunctionCall element, and then runs the
 * OnInitialize hook for subclasses. PrepareToRelease runs the OnPrepareToRelease hook and then
 * clears the DTM reference, both on the thread whose synchronization context was captured at
 * construction. Subclasses must use the protected constructor, which takes a ProgId.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Jigfdt.Fdt100;
using SydaRio.DtmManager.DtmUi.WinFormsControls;

namespace Act20cParameterUI.FdtActiveX
{
    public class FdtActiveXImpl : UserControl, IDtmActiveXControl

    {
        /// <summary>
        /// Chains to the private constructor, so the designer layout is built before ProgId and the
        /// context are set.
        /// </summary>
        protected FdtActiveXImpl(string progId):this()
        {
            ProgId = progId;
            // Creating the context here ties it to the thread that constructs the control;
            // PrepareToRelease later marshals onto that thread.
            SynchronizationContext = new WindowsFormsSynchronizationContext();
        }
        //Added private ctor, to avoid default ctor, since IDTMBaseServices needs DLLPATH info
        private FdtActiveXImpl()
        {
            // Needed for Windows Forms Designer support
            InitializeComponent();
        }

        protected IDtm Dtm
        {
            get;
            private set;
        }

        protected string FunctionCall
        {
            get;
            private set;
        }

        protected string InvokeId
        {
            get;
            private set;
        }
        protected string ProgId
        {
            get;
            private set;
        }
        protected WindowsFormsSynchronizationContext SynchronizationContext
        {
            get;
            private set;
        }

        #region Implementation of IDtmActiveXControl
        // IDtmActiveXControl
        public bool Init(string invokeId, string functionCall, IDtm dtm)
        {
            // A null DTM, or a call that does not name the function-call schema, returns false
            // before any property changes.
            if (dtm == null || !functionCall.Contains("x-schema:DTMFunctionCallSchema.xml"))
                return false;

            // These are stored before parsing. If LoadXml throws, Dtm, InvokeId and FunctionCall
            // are already set, but FunctionId is not updated.
            Dtm = dtm;
            InvokeId = invokeId;
            FunctionCall = functionCall;

            var xmlDocument = new XmlDocument();
            // With no resolver, no external DTD or entity is fetched while the XML loads.
            xmlDocument.XmlResolver = null;

            // Of these prefixes, only "x" is used by the XPath below; the attribute lookup passes
            // the namespace URI directly.
            var xmlManager = new XmlNamespaceManager(xmlDocument.NameTable);
            xmlManager.AddNamespace("func", "x-schema:DTMFunctionsSchema.xml");
            xmlManager.AddNamespace("x", "x-schema:DTMFunctionCallSchema.xml");
            xmlManager.AddNamespace("appId", "x-schema:FDTApplicationIdSchema.xml");
            xmlManager.AddNamespace("ops", "x-schema:FDTOperationPhaseSchema.xml");
            // Malformed XML makes LoadXml throw an XmlException, and nothing here catches it, so
            // it leaves Init.
            xmlDocument.LoadXml(FunctionCall);

            // get function id from function call
            if (xmlDocument.DocumentElement != null)
            {
                // The absolute path matches only an FDTFunctionCall element directly under a root
                // FDT element, both in the function-call schema namespace.
                var xmlFunctionCallNode = xmlDocument.DocumentElement.SelectSingleNode("/x:FDT/x:FDTFunctionCall",
                                                                                       xmlManager);
                if (xmlFunctionCallNode != null && xmlFunctionCallNode.Attributes != null)
                {
                    // The lookup is by local name and namespace, so any prefix bound to the
                    // functions schema is accepted for this attribute.
                    XmlAttribute attr = xmlFunctionCallNode.Attributes["functionId", "x-schema:DTMFunctionsSchema.xml"];
                    // When the attribute is absent, FunctionId keeps its earlier value, which is
                    // null on the first call.
                    if (attr != null)
                        FunctionId = attr.Value;
                }
            }

            // Runs after every field is set, whether or not a function id was found.
            OnInitialize();

            return true;
        }

        public bool PrepareToRelease()
        {
            // Send blocks until the callback has finished on the context's thread, so the hook has
            // completed when true is returned.
            SynchronizationContext.Send(SynchronizedPrepareToRelease, null);

            return true;
        }

        #endregion

        protected virtual void OnInitialize()
        {
        }

        protected virtual void OnPrepareToRelease()
        {
        }

        private void SynchronizedPrepareToRelease(object state)
        {
            OnPrepareToRelease();

            // Cleared after the hook, so overrides can still reach Dtm while they release
            // resources.
            Dtm = null;
        }

        protected string FunctionId
        {
            get;
            private set;
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // FdtActiveXImpl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.MinimumSize = new System.Drawing.Size(400, 300);
            this.Name = "FdtActiveXImpl";
            this.Size = new System.Drawing.Size(400, 300);
            this.ResumeLayout(false);
        }
    }
}
