// Stands in for Xamarin.Essentials.WebAuthenticator and WebAuthenticatorResult: a sign-in
// stand-in that says on the screen which sign-in page a phone would open, and answers as the
// callback would, carrying back the request's "state" value.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class WebAuthenticator
    {
        public static Task<WebAuthenticatorResult> AuthenticateAsync(Uri url, Uri callbackUrl)
        {
            if (url == null)
            {
                throw new ArgumentNullException(nameof(url));
            }

            if (callbackUrl == null)
            {
                throw new ArgumentNullException(nameof(callbackUrl));
            }

            Console.WriteLine("!!! sign-in: " + url.OriginalString);

            // A real sign-in waits for the browser to reach callbackUrl. This stub only
            // null-checks callbackUrl, so the result holds no access_token and AccessToken gives
            // null.
            var properties = new Dictionary<string, string>();
            string state = GetQueryValue(url, "state");
            if (state != null)
            {
                properties["state"] = state;
            }

            return Task.FromResult(new WebAuthenticatorResult(properties));
        }

        private static string GetQueryValue(Uri url, string name)
        {
            string query = url.Query.TrimStart('?');
            foreach (string pair in query.Split('&'))
            {
                int separator = pair.IndexOf('=');
                string key = separator < 0 ? pair : pair.Substring(0, separator);
                if (Unescape(key) == name)
                {
                    return separator < 0 ? string.Empty : Unescape(pair.Substring(separator + 1));
                }
            }

            return null;
        }

        private static string Unescape(string value)
        {
            return Uri.UnescapeDataString(value.Replace('+', ' '));
        }
    }

    public class WebAuthenticatorResult
    {
        public WebAuthenticatorResult(IDictionary<string, string> properties)
        {
            Properties = new Dictionary<string, string>(properties);
        }

        public Dictionary<string, string> Properties { get; set; }

        public string AccessToken
        {
            get { return Get("access_token"); }
        }

        private string Get(string key)
        {
            string value;
            return Properties != null && Properties.TryGetValue(key, out value) ? value : null;
        }
    }
}
