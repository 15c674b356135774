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
            // delegate of the same target and method, which matches and unsubscribes the one
            // added.
            EventCenter.ResponseEvent += new EventCenter.ForwardResponseHandler(OnResponse);    //EventCenter.ResponseEvent
        }

        private static CmdDebug currentCmd;

        private static CIO currentIO;


        ~cProtocol()
        {
            // A new delegate with the same target and method compares equal, so this removes the
            // handler added in the constructor.
            EventCenter.ResponseEvent -= new EventCenter.ForwardResponseHandler(OnResponse);
        }


        private void OnResponse(CIO io, CmdDebug p)
        {
        }

    }
}
