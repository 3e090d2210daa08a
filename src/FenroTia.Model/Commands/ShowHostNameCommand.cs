/*
 * Holds the fixed request text for a host-name query and pulls the value out of its reply:
 * response returns the part after '=' when the stored reply splits into exactly two pieces,
 * otherwise an empty string.
 */
using System;

namespace FenroTia.Model
{
    public class ShowHostNameCommand : ISolarCommand
    {
        private const int NumberOfMessageFields = 2;
        private string _response;
        private string _request = ".show hostname;";
        public String _responseType = ".hostname";

        public string request
        {
            get { return _request; }
        }

        public string response
        {
            get
            {
                // For "x=abc" this gives "abc"; a reply with no '=' or with two of them gives "",
                // and the getter needs a reply to have been set first.
                var responseField = _response.Split('=');
                if (responseField.Length == NumberOfMessageFields)
                {
                    return responseField[1];
                }
                return "";
            }

            set { _response = value; }
        }
    }
}
