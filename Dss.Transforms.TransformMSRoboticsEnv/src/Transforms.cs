/*
 * Registers a pair of DSS transforms between the proxy and service forms of one state type. Each
 * transform ignores its argument and returns one shared static instance of the target type,
 * created when the class is first used.
 */
namespace Dss.Transforms.TransformMSRoboticsEnv {
    using Microsoft.Dss.Core.Transforms;
    using GALVENO.MSRoboticsEnv;
    using GALVENO.MSRoboticsEnv.Proxy;
    
    public class Transforms :  TransformBase {
        
        private static GALVENO.MSRoboticsEnv.Proxy.MSRoboticsEnvState _cachedInstance0 = new GALVENO.MSRoboticsEnv.Proxy.MSRoboticsEnvState();
        private static GALVENO.MSRoboticsEnv.MSRoboticsEnvState _cachedInstance = new GALVENO.MSRoboticsEnv.MSRoboticsEnvState();
        
        /// <summary>
        /// Registration runs once, the first time the class is touched.
        /// </summary>
        static Transforms() {
            Register();
        }
        
        static public void Register() {
            AddProxyTransform(typeof(GALVENO.MSRoboticsEnv.Proxy.MSRoboticsEnvState), new Microsoft.Dss.Core.Attributes.Transform(CI_MSRoboticsEnv_Proxy_MSRoboticsEnvState_TO_CI_MSRoboticsEnv_MSRoboticsEnvState)); 
            AddSourceTransform(typeof(GALVENO.MSRoboticsEnv.MSRoboticsEnvState), new Microsoft.Dss.Core.Attributes.Transform(CI_MSRoboticsEnv_MSRoboticsEnvState_TO_CI_MSRoboticsEnv_Proxy_MSRoboticsEnvState)); 
        }
        
        /// <summary>
        /// Every call returns the same object, so changes made by one caller are seen by the next.
        /// </summary>
        static public object CI_MSRoboticsEnv_Proxy_MSRoboticsEnvState_TO_CI_MSRoboticsEnv_MSRoboticsEnvState(object transformFrom) {
            return _cachedInstance;
        }
        
        static public object CI_MSRoboticsEnv_MSRoboticsEnvState_TO_CI_MSRoboticsEnv_Proxy_MSRoboticsEnvState(object transformFrom) {
            return _cachedInstance0;
        }
    }
}
