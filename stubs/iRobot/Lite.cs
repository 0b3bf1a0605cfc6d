/*
 * Stand-in for the iRobot Lite service and its proxy (Microsoft Robotics,
 * Microsoft.Robotics.Services.IRobot.Lite.Proxy), which no registry serves: the DSS service of
 * contract http://schemas.microsoft.com/robotics/2007/02/irobotlite.html that takes subscriptions
 * and, through the Device, posts the sensor updates to the subscribers' ports.
 */
using IRobotStandIn;
using Microsoft.Ccr.Core;
using Microsoft.Dss.Core.Attributes;
using Microsoft.Dss.ServiceModel.Dssp;
using Microsoft.Dss.ServiceModel.DsspServiceBase;
using Microsoft.Robotics.Services.IRobot.SensorUpdates.Proxy;

namespace Microsoft.Robotics.Services.IRobot.Lite.Proxy
{
    /// <summary>
    /// Asks for the sensor updates on NotificationPort; answered on ResponsePort.
    /// </summary>
    public class Subscribe
    {
        public Subscribe()
        {
            ResponsePort = new DsspResponsePort<SubscribeResponseType>();
        }

        public IRobotLiteOperations NotificationPort { get; set; }

        public DsspResponsePort<SubscribeResponseType> ResponsePort { get; private set; }
    }

    /// <summary>
    /// Main port of the Lite service, and the port on which a subscriber receives the updates.
    /// </summary>
    public class IRobotLiteOperations : PortSet<Subscribe, UpdateBumpsCliffsAndWalls, UpdatePower, UpdateMode>
    {
        public DsspResponsePort<SubscribeResponseType> Subscribe(IRobotLiteOperations notificationPort)
        {
            Subscribe subscribe = new Subscribe { NotificationPort = notificationPort };
            Post(subscribe);
            return subscribe.ResponsePort;
        }
    }

    [Contract("http://schemas.microsoft.com/robotics/2007/02/irobotlite.html")]
    public class IRobotLiteService : DsspServiceBase
    {
        [ServicePort("/irobotlite")]
        private IRobotLiteOperations _mainPort = new IRobotLiteOperations();

        public IRobotLiteService(DsspServiceCreationPort creationPort)
            : base(creationPort)
        {
        }

        protected override void Start()
        {
            base.Start();
            Activate(Arbiter.Receive<Subscribe>(true, _mainPort, SubscribeHandler));
        }

        private static void SubscribeHandler(Subscribe subscribe)
        {
            Device.Subscribe(subscribe.NotificationPort);
            subscribe.ResponsePort.Post(new SubscribeResponseType());
        }
    }
}
