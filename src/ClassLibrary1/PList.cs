using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using Shared;

namespace ClassLibrary1
{
    /// <summary>
    /// An XML property list (the format of cocos2d sprite sheets) read as a dictionary: each key
    /// maps to a string, a bool (true/false elements) or a nested PList.
    /// </summary>
    public class PList : Dictionary<string, object>
    {
        /// <summary>
        /// Reads the root dict of a file in the app's assets, by its bare name, the same way the
        /// level background is read.
        /// </summary>
        public void Load(string file)
        {
            using (Stream stream = Activity1._instance.Assets.Open(file))
            {
                Parse(XDocument.Load(stream).Root.Element("dict"));
            }
        }

        private void Parse(XElement dict)
        {
            string key = null;
            foreach (XElement element in dict.Elements())
            {
                switch (element.Name.LocalName)
                {
                    case "key":
                        key = element.Value;
                        break;
                    case "dict":
                        PList child = new PList();
                        child.Parse(element);
                        this[key] = child;
                        break;
                    case "true":
                        this[key] = true;
                        break;
                    case "false":
                        this[key] = false;
                        break;
                    default:
                        this[key] = element.Value;
                        break;
                }
            }
        }
    }
}
