/*
 * Keeps parameter values per data set and control-tag values in memory, serves them to a user
 * interface as XML strings, and logs each call the interface makes so tests can inspect it
 * afterwards. Parameter access reads and writes the Values table through the indexer. The
 * layout-driven interface goes through GetItem and SetItem, which share TagValues and ModifiedTags
 * with ViewData. Replies are posted to the current SynchronizationContext, so they reach the
 * registered Control only once the caller's message loop runs. RegisterActiveXControl must
 * therefore come before any request that expects an answer.
 */
using System;
using System.Collections.Generic;
using System.Security;
using ACT20CInterfacesLib;
using Interop.dtmMANAGERSatellite_01;
using Jigfdt.Fdt100;

namespace Act20cParameterUI.Tests
{
    /// <summary>
    /// A DTM as the frame hands it to a user interface: it keeps parameter values (online and
    /// offline data set), answers model requests through the registered control's IUpdateUI, and
    /// records what the user interface asked for.
    /// </summary>
    public class DtmStandIn : IDtm, IDTMBaseServices, IParameterAccess
    {
        /// <summary>
        /// Free-form items for GetItem and SetItem keys that are neither special nor prefixed; an
        /// absent key reads as null.
        /// </summary>
        public readonly Dictionary<string, object> Items = new Dictionary<string, object>();
        /// <summary>
        /// Each request type in call order, with duplicates kept.
        /// </summary>
        public readonly List<ERequestType> Requests = new List<ERequestType>();
        /// <summary>
        /// Each SetParameterEngineeringValue call as (data set, parameter, value), in call order.
        /// </summary>
        public readonly List<Tuple<uint, EParameterIdentifier, string>> Writes = new List<Tuple<uint, EParameterIdentifier, string>>();
        /// <summary>
        /// Invoke ids passed to CloseRequest, in call order.
        /// </summary>
        public readonly List<string> Closed = new List<string>();

        /// <summary>Values of the layout-driven user interface (002), by control tag, and every SetItem call.</summary>
        public readonly Dictionary<string, string> TagValues = new Dictionary<string, string>();
        /// <summary>
        /// Each SetItem call as "key=value", including the SetValue:: writes and the poll keys.
        /// </summary>
        public readonly List<string> ItemWrites = new List<string>();
        /// <summary>
        /// Function-call strings given to InvokeFunctionRequest, in call order.
        /// </summary>
        public readonly List<string> FunctionCalls = new List<string>();
        /// <summary>
        /// Tags written through SetValue::. ViewData reports modified="true" for them, and nothing
        /// here removes a tag, so a tag stays marked even after its original value is written back.
        /// </summary>
        private readonly HashSet<string> ModifiedTags = new HashSet<string>();
        /// <summary>
        /// Parameter values keyed by (data set, parameter); Tuple compares by its items, so equal
        /// pairs reach the same entry.
        /// </summary>
        private readonly Dictionary<Tuple<uint, EParameterIdentifier>, string> Values = new Dictionary<Tuple<uint, EParameterIdentifier>, string>();

        /// <summary>
        /// Substituted into the GetDTMInfo XML without escaping, so change it before the interface
        /// asks for the DTM info.
        /// </summary>
        public string State = "Online";
        public string UserLevel = "Maintenance";
        /// <summary>
        /// Sent as the details of every UpdateModelRequest reply; it is read when the request is
        /// made, not when the reply is delivered.
        /// </summary>
        public string RequestReply = "Success";
        /// <summary>
        /// Counts PublishChangesOfOfflineModelToFrame calls.
        /// </summary>
        public int Published;
        /// <summary>
        /// Set by RegisterActiveXControl. It is null when the registered control lacks IUpdateUI or
        /// after unregistering, and then no replies are delivered.
        /// </summary>
        public IUpdateUI Control;

        /// <summary>The DTM's user-interface texts; the range choices of the input page carry numbers.</summary>
        public readonly Dictionary<string, string> Texts = new Dictionary<string, string>
        {
            { "CURRENTRANGE0TO20ACTIVEVALUE", "1" }, { "CURRENTRANGE4TO20ACTIVEVALUE", "2" }, { "CURRENTRANGE0TO20VALUE", "3" },
            { "CURRENTRANGE4TO20VALUE", "4" }, { "VOLTAGERANGE0TO10VALUE", "5" }, { "VOLTAGERANGE2TO10VALUE", "6" },
            { "VOLTAGERANGE0TO5VALUE", "7" }, { "VOLTAGERANGE1TO5VALUE", "8" }, { "USERDEFINEDRANGEVALUE", "9" },
            { "UI_TEXT_HTML_PAGE_INFORMATION_AREA", "Information.html" },
        };

        /// <summary>
        /// The first index selects the data set, 0 or 1 as Set writes them; a missing entry reads
        /// as null rather than throwing.
        /// </summary>
        public string this[uint online, EParameterIdentifier id]
        {
            get { string v; return Values.TryGetValue(Tuple.Create(online, id), out v) ? v : null; }
            set { Values[Tuple.Create(online, id)] = value; }
        }

        /// <summary>Sets a value in both data sets.</summary>
        public void Set(EParameterIdentifier id, object value)
        {
            // Invariant culture keeps numbers culture-independent, e.g. 4.5 becomes "4.5" even
            // where the decimal separator is a comma. Both data sets get the same string and stay
            // equal until one is written alone.
            this[0, id] = this[1, id] = Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
        }

        public string GetDTMInfo()
        {
            return string.Format("<DtmInfo state=\"{0}\" userLevel=\"{1}\" dtmName=\"ACT20C test\" dataSetState=\"Default\"/>", State, UserLevel);
        }

        public object GetItem(string key)
        {
            // Builds the text table afresh on each call, so edits to Texts show on the next
            // request. Values are XML-escaped, but ids are written as they are.
            if (key == "TextResources")
            {
                var xml = new System.Text.StringBuilder("<TextResources>");
                foreach (var text in Texts)
                    xml.AppendFormat("<Text id=\"{0}\">{1}</Text>", text.Key, SecurityElement.Escape(text.Value));
                return xml.Append("</TextResources>").ToString();
            }

            // DataSet returns every known tag, while GetValue::<tag> returns just that one; an
            // unknown tag yields an empty ViewData element.
            if (key == "DataSet")
                return ViewData(TagValues.Keys);
            if (key.StartsWith("GetValue::"))
                return ViewData(new[] { key.Substring("GetValue::".Length) });

            object value;
            return Items.TryGetValue(key, out value) ? value : null;
        }

        public void SetItem(string key, object value)
        {
            ItemWrites.Add(key + "=" + value);
            if (key.StartsWith("SetValue::"))
            {
                // The tag is everything after the prefix, and the value is converted with the
                // current culture. The tag is then marked modified.
                TagValues[key.Substring("SetValue::".Length)] = Convert.ToString(value);
                ModifiedTags.Add(key.Substring("SetValue::".Length));
            }
            else
                Items[key] = value;

            // The observe (301) and diagnosis (300) polls: the DTM reads the device and sends the values.
            if ((key == "301" || key == "300") && Control != null)
            {
                // Control and the data are copied before posting, so the reply carries the values
                // as they stood at this write. This holds even if the control unregisters or tags
                // change before the message loop runs it.
                var control = Control;
                var viewData = ViewData(TagValues.Keys);
                // Needs a SynchronizationContext on this thread; the UpdateUI call with reason 100
                // arrives only when that context's loop is pumped.
                System.Threading.SynchronizationContext.Current.Post(state => control.UpdateUI(100, viewData), null);
            }
        }

        /// <summary>The control data of these tags as the DTM sends them (reason 100 or item DataSet).</summary>
        public string ViewData(IEnumerable<string> tags)
        {
            var xml = new System.Text.StringBuilder("<ViewData>");
            // Output follows the order of the given tags. Tags without a value are left out rather
            // than sent empty.
            foreach (var tag in tags)
            {
                string value;
                if (TagValues.TryGetValue(tag, out value))
                    xml.AppendFormat("<ControlData tag=\"{0}\" value=\"{1}\" modified=\"{2}\"/>", SecurityElement.Escape(tag), SecurityElement.Escape(value), ModifiedTags.Contains(tag) ? "true" : "false");
            }
            return xml.Append("</ViewData>").ToString();
        }

        public bool InvokeFunctionRequest(string invokeId, string functionCall)
        {
            FunctionCalls.Add(functionCall);
            return true;
        }

        public bool RegisterActiveXControl(string progId, string invokeId, object control, bool lockDataSet)
        {
            // The as-cast yields null for a control without IUpdateUI, which silences every later
            // reply; the call still reports success.
            Control = control as IUpdateUI;
            return true;
        }

        public void UnregisterActiveXControl(string invokeId, bool unlockDataSet)
        {
            Control = null;
        }

        public void CloseRequest(string invokeId)
        {
            Closed.Add(invokeId);
        }

        public string GetParameterDescription(uint online, EViewId viewId, EParameterIdentifier parameterId)
        {
            // The tag is the enum name, and an unset parameter is sent with an empty value.
            return string.Format("<ControlData tag=\"{0}\" value=\"{1}\"/>", parameterId, SecurityElement.Escape(this[online, parameterId] ?? string.Empty));
        }

        public void SetParameterEngineeringValue(uint online, EViewId viewId, EParameterIdentifier parameterId, ref string value)
        {
            // Stores into the chosen data set only, so the other set keeps its value. Every call
            // is logged, even a repeat of the same value.
            this[online, parameterId] = value;
            Writes.Add(Tuple.Create(online, parameterId, value));
        }

        /// <summary>
        /// Answers as a DTM does once its device replied: later, on the user interface's thread, with
        /// reason = request and details = RequestReply.
        /// </summary>
        public void UpdateModelRequest(ERequestType requestType)
        {
            Requests.Add(requestType);
            // Both are captured now: a control registered after this call gets no reply, and a
            // later change to RequestReply does not alter this one.
            var control = Control;
            var reply = RequestReply;
            System.Threading.SynchronizationContext.Current.Post(state =>
            {
                // The captured control may have been null at call time, and then the posted action
                // sends nothing.
                if (control != null)
                    control.UpdateUI((int)requestType, reply);
            }, null);
        }

        public void PublishChangesOfOfflineModelToFrame()
        {
            Published++;
        }
    }
}
