/*
 * Parses a token response JSON body and keeps its access token and expiry text as read-only
 * strings.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;

namespace lorveZa.Api
{
    class TokenContainer
    {
        public string TokenExpireTime { get; private set; }
        public string Token { get; private set; }

        public TokenContainer(string tokenResponse)
        {
            // Every JSON value must fit a string, and a missing key on the next lines throws
            // KeyNotFoundException.
            var contentDict = JsonConvert.DeserializeObject<Dictionary<string, string>>(tokenResponse);

            Token = contentDict["access_token"];
            TokenExpireTime = contentDict[".expires"];
        }
    }
}
