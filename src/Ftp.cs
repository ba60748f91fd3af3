/*
 * Asks a remote HTTP service whether the running assembly is current and which parameters a
 * license grants, and resolves a local folder for user files. Each remote call downloads an XML
 * reply through the proxy-aware client and parses it with external resolution turned off. On any
 * error it shows two message boxes and then rethrows. licenseCheck passes the matching element to
 * ftpParametersRead, which fills SapParameters by reflection.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using System.Diagnostics;
using System.Net;
using System.IO;
using RalvanorGlobals;

namespace Ralvanor.DataAccesLayer
{
    public static class Ftp
    {
        private static string url = "http://license.vendor.example/";

        public static string ftpVersion(Assembly assembly)
        {
            try
            {
                FileVersionInfo fileVersion = FileVersionInfo.GetVersionInfo(assembly.Location);
                Version currentVersion = new Version(fileVersion.FileVersion);

                WebClient client = ExtendedWebclient.getWebClient();

                byte[] data = client.DownloadData(url + "Version.aspx");
                MemoryStream stream = new MemoryStream(data);
                stream.Flush();
                stream.Position = 0;

                XmlDocument xmlDocument = new XmlDocument();
                // With a null resolver, DTDs or external entities named in the reply are not
                // fetched.
                xmlDocument.XmlResolver = null;
                xmlDocument.Load(stream);

                XmlNodeList nodes = xmlDocument.DocumentElement.ChildNodes;
                foreach (XmlNode node in nodes)
                {
                    if (node.Name == "Ralvanor")
                    {
                        Version apiVersion = new Version(node.InnerText);
                        if (currentVersion < apiVersion) return "E";
                    }
                    else if (node.Name == "Status")
                    {
                        if (node.InnerText.Contains("False"))
                        {
                            return "K";
                        }
                    }

                }

                return "G";
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
                MessageBox.Show(RalvanorException.ToDetailedString(ex));
                throw;
            }
        }

        public static String getUserFilePath()
        {
            String path = null;

            try
            {
                path = System.Configuration.ConfigurationManager.AppSettings["Path"];
                // A missing or empty Path setting, or any error while reading it, falls back to a
                // folder under the user's desktop whose path ends in a backslash.
                if (path == null || path == "")
                {
                   path =  Environment.GetFolderPath(Environment.SpecialFolder.Desktop) + "\\RalvanorFiles\\"; 
                }
            }
            catch (Exception)
            {
                path = Environment.GetFolderPath(Environment.SpecialFolder.Desktop) + "\\RalvanorFiles\\";
            }

            return path;
        }

        /// <summary>
        /// Returns the parameters of the first Parameter element with a License child equal to the
        /// key, followed by a Date child that lies in the future. If no element matches, an empty
        /// SapParameters is returned.
        /// </summary>
        public static SapParameters licenseCheck(String license)
        {
            try
            {
                bool flag = false;
                WebClient client = ExtendedWebclient.getWebClient();
                SapParameters param = new SapParameters();

                byte[] data = client.DownloadData(url + "Parameters.aspx?license=" + license);
                MemoryStream stream = new MemoryStream(data);
                stream.Flush();
                stream.Position = 0;

                XmlDocument xmlDocument = new XmlDocument();
                xmlDocument.XmlResolver = null;
                xmlDocument.Load(stream);
                XmlNodeList nodes = xmlDocument.DocumentElement.ChildNodes;
                foreach (XmlNode node in nodes)
                {
                    if (node.Name == "Parameter")
                    {
                        foreach (XmlNode license11 in node.ChildNodes)
                        {
                            if (license11.Name == "License" && license11.InnerText == license)
                            {
                                flag = true;
                            }
                            // The Date is parsed with the current culture and must be strictly
                            // later than now.
                            if (flag && license11.Name == "Date" && Convert.ToDateTime(license11.InnerText) > DateTime.Now)
                            {
                                return ftpParametersRead(node);
                            }
                        }
                    }
                }

                return param;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
                MessageBox.Show(RalvanorException.ToDetailedString(ex));
                throw;
            }
        }

        /// <summary>
        /// For each child element, sets the public property whose name equals the element's name to
        /// the element's text, and skips names with no such property. Because a string is passed to
        /// SetValue, the matching properties must be string-typed.
        /// </summary>
        private static SapParameters ftpParametersRead(XmlNode parameters)
        {
            SapParameters line = new SapParameters();

            Type t = line.GetType();
            foreach (XmlNode node in parameters.ChildNodes)
            {

                FieldInfo[] fields = t.GetFields();
                PropertyInfo[] properties = t.GetProperties();
                Dictionary<string, object> values = new Dictionary<string, object>();
                Array.ForEach(fields, field => values.Add(field.Name, field.GetValue(line)));
                Array.ForEach(properties,property=> { if(property.Name == node.Name)property.SetValue(line, node.InnerText); });

            }

            return line;
        }
    }
}
