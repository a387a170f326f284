// Stands in for the MAPI messages ActiveX control wrapper (AxMSMAPI.AxMAPIMessages): composes a message
// (recipient, text, attachments) in a session; without Simple MAPI (Windows only) it cannot be sent.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace AxMSMAPI
{
    public class AxMAPIMessages : Control, ISupportInitialize
    {
        private readonly SortedDictionary<int, string> _attachments = new SortedDictionary<int, string>();

        public AxHost.State OcxState { get; set; }

        public new bool RightToLeft { get; set; }

        public int SessionID { get; set; }

        public string RecipDisplayName { get; set; }

        public string MsgNoteText { get; set; }

        public int AttachmentIndex { get; set; }

        public int AttachmentPosition { get; set; }

        public string AttachmentPathName
        {
            get { return _attachments.TryGetValue(AttachmentIndex, out var path) ? path : null; }
            set { _attachments[AttachmentIndex] = value; }
        }

        public void Compose()
        {
            RecipDisplayName = null;
            MsgNoteText = null;
            _attachments.Clear();
        }

        /// <summary>
        /// Only checks the session; the real control resolves the recipient name too.
        /// </summary>
        public void ResolveName()
        {
            if (SessionID == 0)
            {
                throw new InvalidOperationException("No MAPI session.");
            }
        }

        /// <summary>
        /// Always throws, unlike the real control, which sends through Simple MAPI.
        /// </summary>
        public void Send(bool showDialog)
        {
            throw new PlatformNotSupportedException("Simple MAPI is not available on this system.");
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
