/*
 * Builds a WebClient whose proxy follows application settings. A non-empty Ptype selects an
 * explicit proxy host and port, and any other value selects the system default proxy. Credentials
 * come from the Username, Password1 and Domain keys when any of them is set, and otherwise from
 * the logged-on user's defaults. The remote calls in Ftp get their clients here.
 */
using System.Net;
using RalvanorGlobals;
using System;

namespace Ralvanor.DataAccesLayer
{
    public class ExtendedWebclient
    {
        public static WebClient getWebClient()
        {
            WebClient wc = new WebClient();

            String ptype = System.Configuration.ConfigurationManager.AppSettings["Ptype"];
            String proxy = System.Configuration.ConfigurationManager.AppSettings["Proxy"];
            String port = System.Configuration.ConfigurationManager.AppSettings["Port"];
            String username = System.Configuration.ConfigurationManager.AppSettings["Username"];
            String password = System.Configuration.ConfigurationManager.AppSettings["Password1"];
            String domain = System.Configuration.ConfigurationManager.AppSettings["Domain"];
            bool UpdateProxy = false;

            // Only whether Ptype is empty is tested, and its value is not otherwise used. Port
            // must then parse as an integer; for example, "8080" gives 8080, while a non-numeric
            // value makes Convert throw.
            if (ptype != null && ptype != "")
            {
                wc.Proxy = new WebProxy(proxy, Convert.ToInt32(port));
                System.Net.NetworkCredential credentials = new System.Net.NetworkCredential();

                if (username != null && username != "")
                {
                    credentials.UserName = username;
                    UpdateProxy = true;
                }

                if (password != null && password != "")
                {
                    credentials.Password = password;
                    UpdateProxy = true;
                }

                if (domain != null && domain != "")
                {
                    credentials.Domain = domain;
                    UpdateProxy = true;
                }

                // One non-empty setting is enough to switch to explicit credentials, and the unset
                // parts keep their defaults.
                if (UpdateProxy)
                {
                    wc.Proxy.Credentials = credentials;
                }
                else
                {
                    wc.Proxy.Credentials = CredentialCache.DefaultCredentials;
                }
            }
            else
            {
                IWebProxy defaultWebProxy = WebRequest.DefaultWebProxy;
                defaultWebProxy.Credentials = CredentialCache.DefaultCredentials;

                wc.Proxy = defaultWebProxy;
            }

            return wc;
        }

    }
}
