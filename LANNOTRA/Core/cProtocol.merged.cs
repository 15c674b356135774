// cProtocol: the members that only cProtocol.cs, protocol.cs held,
// merged here because those files repeat the rest of the class and stay out of the build.
using System;

namespace LANNOTRA
{
    public partial class cProtocol
    {

        public cProtocol()                              //constructure
        {
            // The handler is added on construction and removed in the finalizer with a new
            // delegate of the same method, which matches and unsubscribes one that was added.
            EventCenter.ResponseEvent += new EventCenter.ForwardResponseHandler(OnResponse);    //EventCenter.ResponseEvent
        }

        private static CmdDebug currentCmd;

        private static CIO currentIO;


        ~cProtocol()
        {
            // A new delegate of the same static method compares equal, so this removes one of the
            // handlers that the constructor added.
            EventCenter.ResponseEvent -= new EventCenter.ForwardResponseHandler(OnResponse);
        }


        // Static, so that the static event holds no instance and the finalizer can run.
        private static void OnResponse(CIO io, CmdDebug p)
        {
        }

    }
}
