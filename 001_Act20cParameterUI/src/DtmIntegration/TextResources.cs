using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
using Interop.dtmMANAGERSatellite_01;
using Jigfdt.Fdt100;
using SydaRio.DtmManager.DtmUi.ViewModel;

namespace Act20cParameterUI.DtmIntegration
{
    /// <summary>
    /// The user-interface texts of the DTM. They are read once from the DTM's item "TextResources",
    /// an XML list &lt;TextResources&gt;&lt;Text id="51"&gt;OK&lt;/Text&gt;...&lt;/TextResources&gt;; ids may be
    /// numbers or names. A text the DTM does not hold is shown as its id.
    /// </summary>
    internal class TextResources
    {
        public const string ItemKeyTextResources = "TextResources";

        private readonly Dictionary<string, string> Texts = new Dictionary<string, string>();

        public TextResources(IDtm dtm, LogService logService)
        {
            var baseServices = dtm as IDTMBaseServices;
            if (baseServices == null)
            {
                return;
            }

            try
            {
                var xml = baseServices.GetItem(ItemKeyTextResources) as string;
                if (!string.IsNullOrEmpty(xml))
                {
                    var document = new XmlDocument { XmlResolver = null };
                    document.LoadXml(xml);
                    foreach (XmlElement text in document.SelectNodes("/TextResources/Text"))
                    {
                        Texts[text.GetAttribute("id")] = text.InnerText;
                    }
                }
            }
            catch (Exception e)
            {
                if (logService != null)
                {
                    logService.LogMessage(LogLevel.Error, "TextResources", e.ToString());
                }
            }
        }

        public string TranslateText(int id)
        {
            return TranslateText(id.ToString(CultureInfo.InvariantCulture));
        }

        public string TranslateText(string id)
        {
            string text;
            return Texts.TryGetValue(id, out text) ? text : id;
        }
    }
}
