// Stand-in for the NCMB (mobile backend) SDK's NCMBException. This is a stand-in, not the SDK:
// it is the error the stand-in data store answers with when its file cannot be read.
using System;

namespace NCMB
{
    public class NCMBException : Exception
    {
        public NCMBException(string message, Exception inner) : base(message, inner) { }
    }
}
