/*
 * Builds a readable, multi-line message from a communication error. GetErrorMessage adds an
 * instance line only when a label is present, always adds the error info line, and then adds
 * optional code and description lines. GetDetailedErrorInfo maps the error enum to a localized
 * text.
 */
using System;
using System.Text;

using Cynorix.Communication;

using SydaRio.DtmManager.Resources;

namespace SydaRio.DtmManager.Utils {

  /// <summary>
  /// An utility class to create error messages from a comminucation error.
  /// </summary>
  public static class CommunicationErrorMessageCreator {

    #region Functions

    /// <summary>
    /// Gets the errors message for a given communication error.
    /// </summary>
    /// <param name="communicationError">The communication error.</param>
    /// <returns>The overall description for the error.</returns>
    public static string GetErrorMessage(CommunicationError communicationError) {
      // Only the error object itself is checked; each of its text fields may be null or empty and
      // is then skipped.
      if (communicationError == null) {
        throw new ArgumentNullException("communicationError");
      }

      StringBuilder errorMessageSb = new StringBuilder();
      // The instance line ends with a line break, so the error info line below always starts on
      // its own line.
      if (!string.IsNullOrEmpty(communicationError.DtmSystemGuiLabel)) {
        errorMessageSb.Append(TextResources.CommError_DtmInstance + communicationError.DtmSystemGuiLabel);
        errorMessageSb.AppendLine();
      }

      // This line is always present, even when every optional field is empty.
      errorMessageSb.Append(TextResources.CommError_ErrorInfo + GetDetailedErrorInfo(communicationError.Error));
      // Line breaks are added before each optional line, so the message never ends with a trailing
      // break. For example, label "X", Timeout, no code and description "D" give three lines:
      // instance X, the timeout text, and description D.
      if (!string.IsNullOrEmpty(communicationError.ErrorCode)) {
        errorMessageSb.AppendLine();
        errorMessageSb.Append(TextResources.CommError_ErrorCode + communicationError.ErrorCode);
      }
      if (!string.IsNullOrEmpty(communicationError.ErrorDescriptor)) {
        errorMessageSb.AppendLine();
        errorMessageSb.Append(TextResources.CommError_ErrorDescription + communicationError.ErrorDescriptor);
      }
      return errorMessageSb.ToString();
    }

    /// <summary>
    /// Each listed value maps to one text resource; any value not named here falls through to the
    /// not-supported-feature text.
    /// </summary>
    private static string GetDetailedErrorInfo(CommunicationErrors error) {
      string detailedInfo;
      if (error == CommunicationErrors.Abort) {
        detailedInfo = TextResources.CommErrors_Abort;
      } else if (error == CommunicationErrors.Busy) {
        detailedInfo = TextResources.CommErrors_Busy;
      } else if (error == CommunicationErrors.InvalidRef) {
        detailedInfo = TextResources.CommErrors_InvalidCommunicationReference;
      } else if (error == CommunicationErrors.NoConnections) {
        detailedInfo = TextResources.ComErrors_NoConnections;
      } else if (error == CommunicationErrors.NoParallelServices) {
        detailedInfo = TextResources.CommErrors_NoParallelServices;
      } else if (error == CommunicationErrors.NoPendingRequests) {
        detailedInfo = TextResources.CommErrors_NoPendingRequest;
      } else if (error == CommunicationErrors.Other) {
        detailedInfo = TextResources.CommErrors_UnknownError;
      } else if (error == CommunicationErrors.Timeout) {
        detailedInfo = TextResources.CommErrors_Timeout;
      } else if (error == CommunicationErrors.DtmSpecificError) {
        detailedInfo = TextResources.CommErrors_DtmSpecific;
      } else if (error == CommunicationErrors.Canceled) {
        detailedInfo = TextResources.CommErrors_Canceled;
      } else {
        detailedInfo = TextResources.CommErrors_NotSupportedFeature;
      }
      return detailedInfo;
    }

    #endregion
  }
}
