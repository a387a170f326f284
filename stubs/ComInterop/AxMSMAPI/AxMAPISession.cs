// Stands in for the MAPI session ActiveX control wrapper (AxMSMAPI.AxMAPISession). Simple MAPI exists
// only on Windows with a mail client, so signing on fails here and the caller's mail path reports failure.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace AxMSMAPI
{
    public class AxMAPISession : Control, ISupportInitialize
    {
        public AxHost.State OcxState { get; set; }

        public new bool RightToLeft { get; set; }

        public int SessionID { get; private set; }

        public void SignOn()
        {
            throw new PlatformNotSupportedException("Simple MAPI is not available on this system.");
        }

        public void SignOff()
        {
            SessionID = 0;
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
