using System;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Runtime.InteropServices;

using OEMFDTContainer.Runtime;
using OEMFDTContainer.Runtime.Callbacks;

namespace OEMFDTContainer.Controls
{
#region class Reporter
    /// <summary>
    /// Reports error by appending into a text file.
    /// </summary>
    [Guid("46723F45-0393-456b-AA52-1A9F94C4B619")]
    [ProgId("OEMFDTContainer.Reporter")]
    [ClassInterface(ClassInterfaceType.None)]
    public class Reporter : ISessionReporter
    {
        /// <summary>
        /// Indicates whether an error report should be displayed.
        /// </summary>
        private readonly bool m_displayErrorReport;
        /// <summary>
        /// The first time an error is reported, it is appended to a new text file,
        /// for all subsequent reports, it is appended to the existing text.
        /// </summary>
        private string m_errorFileName;
        /// <summary>
        /// The version informations for CAE.
        /// </summary>
        private string m_versionInfo;
        
        #region constructor
        /// <summary>
        /// Initializes a new instance of Reporter class.
        /// </summary>
        /// <param name="displayErrorReport">
        /// Whether the problem report view will be show.
        /// </param>
        public Reporter(bool displayErrorReport)
        {
            m_displayErrorReport = displayErrorReport;
        }
        #endregion

        #region Methods overriding base class
        /// <summary>
        /// sends a message to MAPI recipients
        /// </summary>
        /// <param name="errorText">
        /// the text to be included in the error message subject
        /// </param>
        /// <param name="attachments">
        /// a list of attachments to be sent
        /// </param>
        /// <returns>true if the message has been send</returns>
        public bool Send(string errorText, string[] attachments)
        {
            // SetInformations must run first, because the log path comes from there.
            bool isExistingFile = File.Exists(m_errorFileName);
            StreamWriter errorFile = isExistingFile ?
                File.AppendText(m_errorFileName) : File.CreateText(m_errorFileName);
            using (errorFile)
            {
                // A null or empty errorText writes nothing, but the file is still created if
                // absent and still attached.
                if (!string.IsNullOrEmpty(errorText))
                {
                    // A blank line separates this entry from earlier ones; a new file starts
                    // without one.
                    if (isExistingFile)
                    {
                        errorFile.WriteLine();
                    }
                    errorFile.WriteLine(m_versionInfo);
                    errorFile.WriteLine(errorText);
                }
            }

            // The log goes last, e.g. 2 attachments give 3 slots with the log at index 2.
            // attachments must not be null.
            string[] attach = new string[attachments.Length + 1];
            attachments.CopyTo(attach, 0);
            attach[attachments.Length] = m_errorFileName;
            bool retVal;
            using (ErrorReportDialog errorForm = new ErrorReportDialog())
            {
                // With display off, consent is skipped and mail is prepared directly. The form is
                // still created because its MAPI controls do the sending.
                retVal = !m_displayErrorReport || errorForm.ShowDialog().Equals(System.Windows.Forms.DialogResult.OK);
                if (retVal)
                {
                    // This must stay inside the using block, since the MAPI controls are disposed
                    // with the form.
                    retVal = ShowMailClient(errorForm.axMAPISession, errorForm.axMAPIMessage, attach);
                }
            }

            // A false result means the user cancelled or sending failed.
            return retVal;
        }
        /// <summary>
        /// Sets extra informations used to build the report.
        /// </summary>
        /// <param name="versionInfo">Version information of CAE.</param>
        /// <param name="fileInfo">The path of the log file.</param>
        public void SetInformations(string versionInfo, string fileInfo)
        {
            m_errorFileName = fileInfo;
            m_versionInfo = versionInfo;
        }
        #endregion

        /// <summary>
        /// Sends error report by opening the default mail client.
        /// </summary>
        private static bool ShowMailClient(AxMSMAPI.AxMAPISession mapiSession,
            AxMSMAPI.AxMAPIMessages mapiMessage, string[] attachments)
        {
            // Any failure from resources or MAPI ends up as false, with no detail kept.
            try
            {
                ResourceManager resManager = new ResourceManager("OEMFDTContainer.Controls.Resources.Reporter",
                    Assembly.GetExecutingAssembly());
                mapiSession.SignOn();
                mapiMessage.SessionID = mapiSession.SessionID;
                mapiMessage.Compose();
                // can be customized : the mail may differ for test purposes    
                mapiMessage.RecipDisplayName = "[SMTP:" + resManager.GetString("Mail") + "]";
                // This resolves the SMTP display name set just above into a real recipient of the
                // composed message.
                mapiMessage.ResolveName();
                mapiMessage.MsgNoteText = resManager.GetString("MailBody");

                // Only existing files are attached, so attchIndex counts attachments and can lag
                // behind i. If the first of three paths is missing, the other two get 0 and 1.
                int attchIndex = 0;
                for (int i = 0; i < attachments.Length; i++)
                {
                    string attachment = attachments[i];
                    if (File.Exists(attachment))
                    {
                        mapiMessage.AttachmentIndex = attchIndex;
                        mapiMessage.AttachmentPathName = attachment;
                        mapiMessage.AttachmentPosition = attchIndex;
                        ++attchIndex;
                    }
                }

                // Passing true opens the message in the mail client's window, leaving the final
                // send to the user.
                mapiMessage.Send(true);
                mapiSession.SignOff();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
#endregion

}
