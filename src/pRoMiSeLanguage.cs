using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace pRoMiSeLanguage
{
    public class Language_Data
    {
        public string Lang { get; set; }
    }

    public class pRoMiSeLanguage
    {
        /// <summary>
        /// Reads the language file at xmlPath and returns, in file order, the texts of this page and
        /// language. -1 for sectionID or itemID matches any.
        /// </summary>
        public static List<Language_Data> ListLangInfo(int pageID, int sectionID, int itemID, int langID, string xmlPath)
        {
            List<Language_Data> _lg = new List<Language_Data>();
            XmlDocument _doc = new XmlDocument();
            // A stream, not a URI, so that the host can map the page's backslash path.
            using (FileStream _fs = File.OpenRead(xmlPath))
            {
                _doc.Load(_fs);
            }

            foreach (XmlElement _el in _doc.DocumentElement.GetElementsByTagName("Text"))
            {
                if (matches(_el, "PageID", pageID) && matches(_el, "SectionID", sectionID)
                    && matches(_el, "ItemID", itemID) && matches(_el, "LangID", langID))
                {
                    Language_Data _data = new Language_Data();
                    _data.Lang = _el.InnerText;
                    _lg.Add(_data);
                }
            }
            return _lg;
        }

        private static bool matches(XmlElement element, string key, int value)
        {
            return value == -1 || element.GetAttribute(key) == value.ToString();
        }
    }
}
