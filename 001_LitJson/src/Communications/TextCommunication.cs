using System;
using System.Collections.Generic;

namespace Communications
{
    // A server interface named after its class (as "DebugInterface") that answers in text.
    public abstract class TextCommunication
    {
        public string Interface
        {
            get { return this.GetType().Name; }
        }

        public void Request(string function, Dictionary<string, string> postDatas, Action<string> callback)
        {
            PrivateServer.Request(this.Interface, function, postDatas, callback);
        }
    }
}
