using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Telsarel.Dtm.Common
{
    /// <summary>
    /// Error data structure within the device data.
    /// </summary>
    public struct ErrorData
    {
        /// <summary>
        /// Does this error been found in device?
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool IsInError { get; set; }

        /// <summary>
        /// Error title
        /// </summary>
        [DataMember(IsRequired = true)]
        public string ErrorHeading { get; set; }

        /// <summary>
        /// Error details
        /// </summary>
        [DataMember(IsRequired = true)]
        public string ErrorDescription { get; set; }

        /// <summary>
        /// Image path which will be shown in the recovery steps as an image 
        /// </summary>
        [DataMember(IsRequired = true)]
        public Uri ErrorImagePath { get; set; }

        /// <summary>
        /// Recovery steps
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<string> RecoverySteps { get; set; }
    }
}
