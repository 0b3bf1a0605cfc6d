using Microsoft.Dss.Core.Attributes;
using Microsoft.Dss.Core.Transforms;
using SourceGrp = iRobotController;
using ProxyGrp = iRobotController.Proxy;

//
// This file is used to create Generic Transforms for this service between the Proxy Group and SourceGroup; 
//
namespace Dss.Transforms.TransformiRobotController
{
    /// <summary>
    /// @Summary Transforms supplied by TransformiRobotController
    /// </summary>
    public class Transforms : TransformBase
    {
        static ProxyGrp.iRobotControllerState _cachedInstance0 = new ProxyGrp.iRobotControllerState();
        static SourceGrp.iRobotControllerState _cachedInstance = new SourceGrp.iRobotControllerState();

        /// <summary>
        /// Constructor
        /// </summary>
        static Transforms()
        {
            Register();
        }

        /// <summary>
        /// Register
        /// </summary>
        public static void Register()
        {
            //
            // Certain Transforms like string to bool, int, floats etc. are implicit and do not need to be added
            // Go to http://msdn.microsoft.com/en-us/library/ms228366.aspx for a list of implicit
            // Transforms available between consumer and provider types.
            //


            AddProxyTransform(typeof(ProxyGrp.iRobotControllerState), iRobotController_Proxy_iRobotControllerState_TO_iRobotController_iRobotControllerState);  //Proxy To Source Group Transform
            AddSourceTransform(typeof(SourceGrp.iRobotControllerState), iRobotController_iRobotControllerState_TO_iRobotController_Proxy_iRobotControllerState);  //Source Group To Proxy Transform
        }


        /// <summary>
        /// Proxy To Source Group Transform
        /// </summary>
        /// <param name="transformFrom">Proxy object</param>
        /// <returns>iRobotControllerState object</returns>
		public static object iRobotController_Proxy_iRobotControllerState_TO_iRobotController_iRobotControllerState(object transformFrom)
        {
			return _cachedInstance;
		}
        
        /// <summary>
        /// Source Group To Proxy Transform
        /// </summary>
        /// <param name="transformFrom">iRobotControllerState object</param>
        /// <returns>Proxy object</returns>
		public static object iRobotController_iRobotControllerState_TO_iRobotController_Proxy_iRobotControllerState(object transformFrom)
        {
			return _cachedInstance0;
		}                                             
    }
}
