namespace Microsoft.Robotics.Services.Simulation.Sensors.SimulatedWebcam.Proxy
{

    using Microsoft.Robotics.Services.WebCam.Proxy;
    
    
    /// <summary>
    /// Operations Port
    /// </summary>
    public class CombinedOperationsPort : Microsoft.Dss.Core.DssCombinedOperationsPort
    {
        
        /// <summary>
        /// Public Variable
        /// </summary>
        public WebCamOperations WebCamOperations;
        
        /// <summary>
        /// CombinedOperationsPort
        /// </summary>
        public CombinedOperationsPort() {
            // 
            // Initialize all sub ports
            // 
            this.WebCamOperations = new WebCamOperations();
            
            // setup common endpoint and contract per sub port
            Microsoft.Dss.Core.DssOperationsPortMetadata[] metadata = new Microsoft.Dss.Core.DssOperationsPortMetadata[1];
            metadata[0] = new Microsoft.Dss.Core.DssOperationsPortMetadata(this.WebCamOperations, Contract.Identifier, "WebCamOperations", "");
            this.Initialize(metadata);
        }
    }
}
