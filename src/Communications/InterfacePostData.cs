/*
 * Request payload of kind "interface" that names a server interface, the function to call on it,
 * and its string parameters, which may be null.
 */
using System.Collections.Generic;

namespace Communications
{
    public class InterfacePostData : ServicePostData
    {
        public string Interface;
        public string Function;
        public Dictionary<string, string> Params;

        public InterfacePostData(string iface, string function, Dictionary<string, string> postDatas)
            : base("interface")
        {
            this.Interface = iface;
            this.Function = function;
            this.Params = postDatas;
        }
    }
}
