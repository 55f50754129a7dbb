using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;
using System.Text.RegularExpressions;
using System.Globalization;
using System.Diagnostics;
using System.Reflection;

namespace PrideRia.Services
{
    /// <summary>
    /// XML settings store. Keys are backslash paths under the root element TopNode.
    /// </summary>
    public class DataStore : IDisposable
    {
        private XmlDocument xmlDoc;
        private string nsFileName;
        private bool disposed = false;


        public DataStore()
        {
        }
        /// <summary>
        /// Creates a new settings store on an existing document
        /// </summary>
        /// <param name="doc">Reference to document</param>
        public DataStore(XmlDocument doc)
        {
            this.xmlDoc = doc;
        }

        /// <summary>
        /// Create a new settings document that is attached to the filename
        /// </summary>
        /// <param name="fileName">Filename to use</param>
        public DataStore(string fileName)
        {
            this.nsFileName = fileName;
            Attach();
        }

        //
        // Filehandling
        //

        /// <summary>
        /// Detaches from any file. The settings document is saved before detaching.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Dispose
        /// </summary>
        /// <param name="disposing">If false used on destruction</param>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    //Do dispose
                    Detach();
                }

                disposed = true;
            }
        }

        /// <summary>
        /// Attach to the file.
        /// </summary>
        /// <param name="fileName">Filename to attach to</param>
        /// <remarks>
        /// If no file is found a new file is created.
        /// If the file is not well formed xml the bad file is renamed and the application is shut down
        /// </remarks>
        public void Attach(string fileName)
        {
            if (xmlDoc != null)
            {
                Detach();
            }
            this.nsFileName = fileName;
            Attach();
        }

        /// <summary>
        /// Attach to the file.
        /// </summary>
        /// <remarks>
        /// If no file is found a new file is created.
        /// If the file is not well formed xml the bad file is renamed and the application is shut down
        /// </remarks>
        public void Attach()
        {
            if (nsFileName == null)
            {
                throw new InvalidOperationException(Resources2.StringResource001());
            }
            if (!File.Exists(nsFileName))
            {
                // A missing file is replaced by a fresh document, so the second existence check
                // normally passes.
                CreateNew(nsFileName);
            }
            if (File.Exists(nsFileName))
            {
                if (xmlDoc != null)
                {
                    Detach();
                }
                //Open the file
                xmlDoc = new XmlDocument();
                // With no resolver, external entities and DTDs are not fetched while loading.
                xmlDoc.XmlResolver = null;
                try
                {
                    xmlDoc.Load(nsFileName);
                }
                catch (Exception exc)
                {
                    Trace.TraceError("Failed to read file '" + nsFileName + "': " + exc.Message + "\r\nCreating new file and moving current aside.");
                    ErrorHandler.HandleError(Error.E_CORRUPT_FILE, nsFileName);

                    // A second move throws if a .bad file already exists. Shutdown follows; xmlDoc
                    // stays empty but non-null.
                    File.Move(nsFileName, nsFileName + ".bad");
                    AppLifecycle.Shutdown();
                }
            }
            else
            {
                throw new FileNotFoundException(Resources2.StringResource002());
            }
        }

        /// <summary>
        /// Detach the current file.
        /// </summary>
        /// <remarks>
        /// The file is saved before detaching
        /// </remarks>
        public void Detach()
        {
            Save();
            xmlDoc = null;
        }

        /// <summary>
        /// if the file is attached it's saved.
        /// </summary>
        public void Save()
        {
            if (xmlDoc != null && nsFileName != null)
            {
                // Save does nothing for stores built on an XmlDocument without a file name.
                xmlDoc.Save(nsFileName);
            }
        }

        //
        // Settings Document access functions
        //

        /// <summary>
        /// Checks if the key is present in the document
        /// </summary>
        /// <param name="key">Key to check for</param>
        /// <returns>True if the specfied key exist</returns>
        public bool KeyExists(string key)
        {
            key = MakeXMLKey(key);
            XmlNode n = xmlDoc.DocumentElement;
            // Throws NullReferenceException if no document is attached. This applies to every
            // accessor.
            n = n.SelectSingleNode(key);
            return n != null;
        }



        /// <summary>
        /// Set a value in the settings file.
        /// </summary>
        /// <param name="key">Value name</param>
        /// <param name="value">Value</param>
        /// <remarks>
        /// You can specify the key in form &lt;MainCategory&gt;\&lt;SubCategory&gt;...\&lt;Value&gt;
        /// </remarks>
        public void SetValue(string key, string value)
        {
            XmlNode n = xmlDoc.DocumentElement;
            // Path segments are used as XPath and element names unescaped, so each must be a valid
            // XML name; IsValidName checks this. Unlike the getters, this method does not go
            // through MakeXMLKey; it starts from the root element.
            string[] path = key.Split(new char[] { '\\', ':' });
            foreach (string s in path)
            {
                //check if element exists
                XmlNode t = n.SelectSingleNode(s);
                if (t == null)
                {
                    //Create it if it don't exist				
                    XmlElement ele = xmlDoc.CreateElement(s);
                    //Trick to ensure no empty elements
                    ele.InnerText = " ";
                    // New elements get a single-space text and a trailing space node. The file
                    // comments say empty elements break later additions.
                    n = n.AppendChild(ele);
                    //If we don't add a new text the  next element
                    //will not be added in the new document
                    n.ParentNode.AppendChild(xmlDoc.CreateTextNode(" "));
                }
                else
                {
                    //Element already exist
                    n = t;
                }
            }
            n.InnerText = value;
        }

        /// <summary>
        /// Set a value in the settings file.
        /// </summary>
        /// <param name="key">Value name</param>
        /// <param name="value">Value</param>
        /// <remarks>
        /// You can specify the key in form &lt;MainCategory&gt;\&lt;SubCategory&gt;...\&lt;Value&gt;
        /// </remarks>
        public void SetValue(string key, int value)
        {
            XmlNode n = xmlDoc.DocumentElement;
            string[] path = key.Split(new char[] { '\\', ':' });
            foreach (string s in path)
            {
                //check if element exists
                XmlNode t = n.SelectSingleNode(s);
                if (t == null)
                {
                    //Create it if it don't exist				
                    XmlElement ele = xmlDoc.CreateElement(s);
                    //Trick to ensure no empty elements
                    ele.InnerText = " ";
                    n = n.AppendChild(ele);
                    //If we don't add a new text the  next element
                    //will not be added in the new document
                    n.ParentNode.AppendChild(xmlDoc.CreateTextNode(" "));
                }
                else
                {
                    //Element already exist
                    n = t;
                }
            }
            // Invariant culture keeps the stored text independent of the user's locale; 1.5 is
            // written as "1.5".
            n.InnerText = String.Format(CultureInfo.InvariantCulture, "{0}", value);
        }

        /// <summary>
        /// Set a value in the settings file.
        /// </summary>
        /// <param name="key">Value name</param>
        /// <param name="value">Value</param>
        /// <remarks>
        /// You can specify the key in form &lt;MainCategory&gt;\&lt;SubCategory&gt;...\&lt;Value&gt;
        /// </remarks>
        public void SetValue(string key, float value)
        {
            XmlNode n = xmlDoc.DocumentElement;
            string[] path = key.Split(new char[] { '\\', ':' });
            foreach (string s in path)
            {
                //check if element exists
                XmlNode t = n.SelectSingleNode(s);
                if (t == null)
                {
                    //Create it if it don't exist				
                    XmlElement ele = xmlDoc.CreateElement(s);
                    //Trick to ensure no empty elements
                    ele.InnerText = " ";
                    n = n.AppendChild(ele);
                    //If we don't add a new text the  next element
                    //will not be added in the new document
                    n.ParentNode.AppendChild(xmlDoc.CreateTextNode(" "));
                }
                else
                {
                    //Element already exist
                    n = t;
                }
            }
            n.InnerText = String.Format(CultureInfo.InvariantCulture, "{0}", value);
        }

        /// <summary>
        /// Set a value in the settings file.
        /// </summary>
        /// <param name="key">Value name</param>
        /// <param name="value">Value</param>
        /// <remarks>
        /// You can specify the key in form &lt;MainCategory&gt;\&lt;SubCategory&gt;...\&lt;Value&gt;
        /// </remarks>
        public void SetValue(string key, bool value)
        {
            XmlNode n = xmlDoc.DocumentElement;
            string[] path = key.Split(new char[] { '\\', ':' });
            foreach (string s in path)
            {
                //check if element exists
                XmlNode t = n.SelectSingleNode(s);
                if (t == null)
                {
                    //Create it if it don't exist				
                    XmlElement ele = xmlDoc.CreateElement(s);
                    //Trick to ensure no empty elements
                    ele.InnerText = " ";
                    n = n.AppendChild(ele);
                    //If we don't add a new text the  next element
                    //will not be added in the new document
                    n.ParentNode.AppendChild(xmlDoc.CreateTextNode(" "));
                }
                else
                {
                    //Element already exist
                    n = t;
                }
            }
            n.InnerText = string.Format(CultureInfo.InvariantCulture, "{0}", value);
        }

        /// <summary>
        /// Set a value in the settings file.
        /// </summary>
        /// <param name="key">Value name</param>
        /// <param name="value">Value</param>
        /// <remarks>
        /// You can specify the key in form &lt;MainCategory&gt;\&lt;SubCategory&gt;...\&lt;Value&gt;
        /// </remarks>
        public void SetValue(string key, DateTime value)
        {
            XmlNode n = xmlDoc.DocumentElement;
            string[] path = key.Split(new char[] { '\\', ':' });
            foreach (string s in path)
            {
                //check if element exists
                XmlNode t = n.SelectSingleNode(s);
                if (t == null)
                {
                    //Create it if it don't exist				
                    XmlElement ele = xmlDoc.CreateElement(s);
                    //Trick to ensure no empty elements
                    ele.InnerText = " ";
                    n = n.AppendChild(ele);
                    //If we don't add a new text the  next element
                    //will not be added in the new document
                    n.ParentNode.AppendChild(xmlDoc.CreateTextNode(" "));
                }
                else
                {
                    //Element already exist
                    n = t;
                }
            }
            // Sortable format, for example 2000-01-02T03:04:05, with no time zone, so the kind is
            // lost on reading back.
            n.InnerText = value.ToString("s");
        }



        /// <summary>
        /// Get setting
        /// </summary>
        /// <param name="key">Value Name</param>
        /// <param name="defaultValue">Default value is used if the value is not set</param>
        /// <returns></returns>
        public string GetValue(string key, string defaultValue)
        {
            key = MakeXMLKey(key);
            XmlNode n = xmlDoc.DocumentElement;
            n = n.SelectSingleNode(key);
            if (n == null)
            {
                return defaultValue;
            }

            return n.InnerText;
        }
        public short GetValue(string key, short defaultValue)
        {
            key = MakeXMLKey(key);
            XmlNode n = xmlDoc.DocumentElement;
            n = n.SelectSingleNode(key);
            if (n == null)
            {
                return defaultValue;
            }

            // A value outside the short range fails both parses and returns the default.
            return ParseShort(n.InnerText, defaultValue);
        }

        /// <summary>
        /// Get setting
        /// </summary>
        /// <param name="key">Value Name</param>
        /// <param name="defaultValue">Default value is used if the value is not set</param>
        /// <returns></returns>
        public int GetValue(string key, int defaultValue)
        {
            key = MakeXMLKey(key);
            XmlNode n = xmlDoc.DocumentElement;
            n = n.SelectSingleNode(key);
            if (n == null)
            {
                return defaultValue;
            }

            return ParseInt(n.InnerText, defaultValue);
        }

        /// <summary>
        /// Get setting
        /// </summary>
        /// <param name="key">Value Name</param>
        /// <param name="defaultValue">Default value is used if the value is not set</param>
        /// <returns></returns>
        public float GetValue(string key, float defaultValue)
        {
            key = MakeXMLKey(key);
            XmlNode n = xmlDoc.DocumentElement;
            n = n.SelectSingleNode(key);
            if (n == null)
            {
                return defaultValue;
            }

            return ParseFloat(n.InnerText, defaultValue);
        }

        /// <summary>
        /// Get setting
        /// </summary>
        /// <param name="key">Value Name</param>
        /// <param name="defaultValue">Default value is used if the value is not set</param>
        /// <returns></returns>
        public bool GetValue(string key, bool defaultValue)
        {
            key = MakeXMLKey(key);
            XmlNode n = xmlDoc.DocumentElement;
            n = n.SelectSingleNode(key);
            if (n == null)
            {
                return defaultValue;
            }

            return ParseBool(n.InnerText, defaultValue);
        }

        /// <summary>
        /// Get setting
        /// </summary>
        /// <param name="key">Value Name</param>
        /// <param name="defaultValue">Default value is used if the value is not set</param>
        /// <returns></returns>
        public DateTime GetValue(string key, DateTime defaultValue)
        {
            key = MakeXMLKey(key);
            XmlNode n = xmlDoc.DocumentElement;
            n = n.SelectSingleNode(key);
            if (n == null)
            {
                return defaultValue;
            }

            return ParseDateTime(n.InnerText, defaultValue);
        }

        public T GetValue<T>(string key, T defaultValue) where T : struct, System.IConvertible
        {
            try
            {
                if (!typeof(T).IsEnum)
                {
                    throw new ArgumentException("t must be an enumerated type");
                }
                string s = GetValue(key, string.Empty);
                if (String.IsNullOrWhiteSpace(s))
                {
                    return defaultValue;
                }
                T t;
                // Names are matched case-sensitively. A number matches only a defined member, so
                // combined flag values return the default.
                if (Enum.IsDefined(typeof(T), s))
                {
                    if (Enum.TryParse(s, out t))
                    {
                        return t;
                    }
                }
                //val is not a valid text, it may be a valid numeric value
                //ignore the case, other non valid texts won't be handled
                int num;
                if (int.TryParse(s, out num) && Enum.IsDefined(typeof(T), num))
                {
                    return (T)Enum.ToObject(typeof(T), num);
                }
                return defaultValue;
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Delete a value in the document
        /// </summary>
        /// <param name="key">The name must be specified as a path</param>
        /// <remarks>
        /// You can specify the key in form &lt;MainCategory&gt;\&lt;SubCategory&gt;...\&lt;Value&gt; 
        /// </remarks>
        public void DeleteValue(string key)
        {
            key = MakeXMLKey(key);
            XmlNode n = xmlDoc.DocumentElement;
            n = n.SelectSingleNode(key);
            if (n != null)
            {
                n.ParentNode.RemoveChild(n);
            }
        }

        /// <summary>
        /// Get all names in specified path
        /// </summary>
        /// <param name="key">Path to get names from</param>
        /// <returns>List of strings containing the names</returns>
        public List<string> GetList(string key)
        {
            key = MakeXMLKey(key);
            XmlNode n = xmlDoc.DocumentElement;
            n = n.SelectSingleNode(key);

            List<string> names = new List<string>();

            if (n != null)
            {
                XmlNodeList lst = n.ChildNodes;
                foreach (XmlNode ele in lst)
                {
                    if (ele.NodeType == XmlNodeType.Element)
                    {
                        names.Add(ele.Name);
                    }
                }
            }
            return names;
        }

        public List<short> ReadListShort(string key)
        {
            string stringList = GetValue(key, string.Empty);
            string[] stringSplit = stringList.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            List<string> strings = new List<string>();
            strings.AddRange(stringSplit);
            // short.Parse throws on any bad entry; the current culture is used.
            List<short> shorts = strings.ConvertAll(x => short.Parse(x));
            return shorts;
        }

        public void WriteListShort(string key, List<short> lst)
        {
            List<string> strings = lst.ConvertAll(x => x.ToString());
            string[] stringSplit = new string[strings.Count];
            strings.CopyTo(stringSplit);
            SetValue(key, string.Join(";", stringSplit));
        }

        public static bool IsValidName(string name)
        {
            if (name != string.Empty)
            {
                // The match must cover the whole name: a leading letter, then letters, digits, '_'
                // or '-'.
                Match m = Regex.Match(name, @"^[a-zA-Z][a-zA-Z0-9_\-]*");
                if (m.Success && (m.Value.Equals(name)))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Creates a new XMLDoc with specified file path
        /// </summary>
        /// <param name="p">Filename to create</param>
        private void CreateNew(string p)
        {
            XmlDocument d = new XmlDocument();
            d.AppendChild(d.CreateXmlDeclaration("1.0", null, null));
            //Create a comment
            d.AppendChild(d.CreateComment("XmlSettings Version " + Assembly.GetEntryAssembly().GetName().Version.ToString()));
            //Create a root
            XmlElement root = d.CreateElement("TopNode");
            //Trick to ensure no empty elements
            root.InnerText = " ";
            d.AppendChild(root);

            //Save the doc
            d.Save(p);
        }

        /// <summary>
        /// Creates a XPath expression to reach a given key (will always start at the root node)
        /// </summary>
        /// <param name="key">key to make xml key (xmlpath) for</param>
        /// <returns></returns>
        private string MakeXMLKey(string key)
        {
            if (key == string.Empty)
            {
                // An empty key addresses the root itself, so GetList("") lists the top-level
                // names.
                return "/TopNode";
            }
            else
            {
                return "/TopNode/" + key.Replace('\\', '/').Replace(':', '/');
            }
        }


        //
        // Static parsing functions
        //

        /// <summary>
        /// Parse a string to a float
        /// </summary>
        /// <param name="stringValue">String to parse</param>
        /// <param name="defaultValue">Value to return if string is invalid</param>
        /// <returns></returns>
        /// <remarks>
        /// First a parse attempt with CultureInfo.InvariantCulture is tried followed by
        /// CultureInfo.CurrentCulture and finally the provided default is returned.
        /// </remarks>
        public static float ParseFloat(string stringValue, float defaultValue)
        {
            float val;
            if (stringValue == null)
            {
                return defaultValue;
            }
            if (float.TryParse(stringValue, NumberStyles.Float, CultureInfo.InvariantCulture, out val))
            {
                return val;
            }
            // A null provider means the current culture. The second attempt catches locale formats
            // such as "1,5".
            if (float.TryParse(stringValue, NumberStyles.Float, null, out val))
            {
                return val;
            }
            return defaultValue;
        }

        public static short ParseShort(string stringValue, short defaultValue)
        {
            short val;
            if (stringValue == null)
            {
                return defaultValue;
            }
            // NumberStyles.Float allows a decimal point, but TryParse fails for a fractional value
            // like "2.5" when parsing into an integer type.
            if (short.TryParse(stringValue, NumberStyles.Float, CultureInfo.InvariantCulture, out val))
            {
                return val;
            }
            if (short.TryParse(stringValue, NumberStyles.Float, null, out val))
            {
                return val;
            }
            return defaultValue;
        }

        /// <summary>
        /// Parse a string to a int
        /// </summary>
        /// <param name="stringValue">String to parse</param>
        /// <param name="defaultValue">Value to return if string is invalid</param>
        /// <returns></returns>
        /// <remarks>
        /// First a parse attempt with CultureInfo.InvariantCulture is tried followed by
        /// CultureInfo.CurrentCulture and finally the provided default is returned.
        /// </remarks>
        public static int ParseInt(string stringValue, int defaultValue)
        {
            int val;
            if (stringValue == null)
            {
                return defaultValue;
            }
            if (int.TryParse(stringValue, NumberStyles.Float, CultureInfo.InvariantCulture, out val))
            {
                return val;
            }
            if (int.TryParse(stringValue, NumberStyles.Float, null, out val))
            {
                return val;
            }
            return defaultValue;
        }

        /// <summary>
        /// Parse a string to a bool
        /// </summary>
        /// <param name="stringValue">String to parse</param>
        /// <param name="defaultValue">Value to return if string is invalid</param>
        /// <returns></returns>
        public static bool ParseBool(string stringValue, bool defaultValue)
        {
            if (stringValue == null)
            {
                return defaultValue;
            }
            bool val;
            if (bool.TryParse(stringValue, out val))
            {
                return val;
            }
            return defaultValue;
        }

        /// <summary>
        /// Parse a string to a DateTime
        /// </summary>
        /// <param name="stringValue">String to parse</param>
        /// <param name="defaultValue">Value to return if string is invalid</param>
        /// <returns></returns>
        /// <remarks>
        /// Tries parsing using CultureInfo.InvariantCulture followed by
        /// CultureInfo.CurrentCulture and finally it will return the provided default.
        /// </remarks>
        public static DateTime ParseDateTime(string stringValue, DateTime defaultValue)
        {
            DateTime val;
            if (stringValue == null)
            {
                return defaultValue;
            }
            if (DateTime.TryParse(stringValue, CultureInfo.InvariantCulture,
                                  DateTimeStyles.None, out val))
            {
                return val;
            }
            if (DateTime.TryParse(stringValue, null,
                                  DateTimeStyles.None, out val))
            {
                return val;
            }
            return defaultValue;
        }
    }
}
