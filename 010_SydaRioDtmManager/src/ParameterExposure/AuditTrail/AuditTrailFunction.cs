namespace SydaRio.DtmManager.ParameterExposure.AuditTrail
{
    /// <summary>
    /// Class used to decouple the function name from Fdt's FunctionName 
    /// </summary>
    public class AuditTrailFunction
    {
        /// <summary>
        /// Internal, so only this assembly can create instances.
        /// </summary>
        internal AuditTrailFunction(int functionId, bool isOnlineNotification)
        {
            this.FunctionId = functionId;
            this.IsOnlineNotification = isOnlineNotification;
        }

        public int FunctionId { get; set; }

        public bool IsOnlineNotification { get; set; }
    }
}
